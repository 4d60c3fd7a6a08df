namespace TELRIBEX.WebUserControls
{
    public partial class mod_admin
    {
        protected global::System.Web.UI.WebControls.HyperLink hlFasi;
        protected global::System.Web.UI.WebControls.HyperLink hlTags;
    }
}
