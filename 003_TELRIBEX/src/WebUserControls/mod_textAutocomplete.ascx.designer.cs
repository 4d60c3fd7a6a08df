namespace TELRIBEX.WebUserControls
{
    public partial class mod_textAutocomplete
    {
        protected global::System.Web.UI.WebControls.TextBox hiddenFieldID;
        protected global::System.Web.UI.WebControls.TextBox txtValue;
        protected global::AjaxControlToolkit.AutoCompleteExtender txtValueAce;
        protected global::System.Web.UI.WebControls.Button btnPost;
    }
}
