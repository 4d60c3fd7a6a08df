namespace MELVIVAN.WebUserControls
{
    public partial class mod_anagTags
    {
        protected global::System.Web.UI.WebControls.GridView grView;

        protected global::System.Web.UI.WebControls.ObjectDataSource ods;
    }
}
