namespace MELVIVAN.WebUserControls
{
    public partial class mod_testataProt
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl _RadioButtons;

        protected global::System.Web.UI.WebControls.CheckBox chkDoProtocol;

        protected global::System.Web.UI.WebControls.TextBox txtDataProt;

        protected global::AjaxControlToolkit.CalendarExtender ceDataProt;

        protected global::System.Web.UI.WebControls.Label lblNumProt;
    }
}
