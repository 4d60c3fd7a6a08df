namespace TELRIBEX
{
    public partial class testMast
    {
        protected global::TELRIBEX.WebUserControls.mod_textAutocomplete mod_textAutocomplete3;
        protected global::System.Web.UI.WebControls.TextBox txtSel;
        protected global::System.Web.UI.WebControls.Button btnOk;
    }
}
