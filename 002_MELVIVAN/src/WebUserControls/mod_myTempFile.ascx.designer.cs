namespace MELVIVAN.WebUserControls
{
    public partial class mod_myTempFile
    {
        protected global::System.Web.UI.WebControls.GridView grView;
        protected global::System.Web.UI.WebControls.ObjectDataSource ods;
    }
}
