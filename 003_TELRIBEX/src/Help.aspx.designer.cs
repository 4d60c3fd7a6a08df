namespace TELRIBEX
{
    public partial class Help
    {
        protected global::System.Web.UI.WebControls.HyperLink hlHelp;
    }
}
