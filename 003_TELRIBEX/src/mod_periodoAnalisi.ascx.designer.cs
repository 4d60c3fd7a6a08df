public partial class mod_periodoAnalisi
{
    protected global::System.Web.UI.WebControls.Label lblPeriodo;
    protected global::System.Web.UI.WebControls.DropDownList ddlTipoPeriodo;
    protected global::System.Web.UI.WebControls.TextBox txtInizio;
    protected global::System.Web.UI.WebControls.DropDownList ddlOraInizio;
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected global::System.Web.UI.WebControls.TextBox txtFine;
    protected global::System.Web.UI.WebControls.DropDownList ddlOraFine;
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
    protected global::System.Web.UI.WebControls.Button btnUpdate;
    protected global::System.Web.UI.WebControls.Label lblDurataMin;
    protected global::System.Web.UI.WebControls.TextBox txtDurataMin;
}
