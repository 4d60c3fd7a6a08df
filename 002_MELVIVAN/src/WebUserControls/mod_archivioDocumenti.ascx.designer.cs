namespace MELVIVAN.WebUserControls
{
    public partial class mod_archivioDocumenti
    {
        protected global::System.Web.UI.WebControls.Panel pnlRTUpdate;

        protected mod_singleFileUpload mod_singleFileUpload1;

        protected global::System.Web.UI.WebControls.CheckBoxList cblTags;

        protected global::System.Web.UI.WebControls.ObjectDataSource odsTags;

        protected global::System.Web.UI.WebControls.GridView grView;

        protected global::System.Web.UI.WebControls.ObjectDataSource ods;
    }
}
