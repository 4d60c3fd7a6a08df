namespace MELVIVAN.WebUserControls
{
    public partial class mod_filtroRicerca
    {
        protected global::System.Web.UI.WebControls.Label LabelblPageSize;
        protected global::System.Web.UI.WebControls.DropDownList ddlPageSize;
        protected global::System.Web.UI.WebControls.Label lblTotRec;
        protected global::System.Web.UI.UpdateProgress updtRicerca;
        protected global::mod_periodoAnalisi mod_periodoAnalisi1;
        protected global::System.Web.UI.WebControls.CheckBox chkCommessa;
        protected global::MELVIVAN.WebUserControls.mod_textAutocomplete tacCommesse;
        protected global::System.Web.UI.WebControls.CheckBox chkFase;
        protected global::MELVIVAN.WebUserControls.mod_textAutocomplete tacFasi;
        protected global::System.Web.UI.WebControls.CheckBox chkFonte;
        protected global::MELVIVAN.WebUserControls.mod_textAutocomplete tacFonti;
        protected global::System.Web.UI.WebControls.CheckBox chkInOut;
        protected global::System.Web.UI.WebControls.RadioButtonList rblInOut;
        protected global::System.Web.UI.WebControls.CheckBox chkRedattore;
        protected global::MELVIVAN.WebUserControls.mod_textAutocomplete tacRedattore;
        protected global::System.Web.UI.WebControls.Label lblCerca;
        protected global::System.Web.UI.WebControls.TextBox txtSearchAll;
        protected global::AjaxControlToolkit.AutoCompleteExtender txtSearchAllAce;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
    }
}
