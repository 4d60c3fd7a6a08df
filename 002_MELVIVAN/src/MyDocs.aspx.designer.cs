namespace MELVIVAN
{
    public partial class MyDocs
    {
        protected global::System.Web.UI.WebControls.LinkButton lnkUpload;
        protected global::System.Web.UI.WebControls.LinkButton lnkGestione;
        protected global::System.Web.UI.WebControls.Panel pnlFileUpload;
        protected global::MELVIVAN.WebUserControls.mod_fileUpload mod_fileUpload1;
        protected global::System.Web.UI.WebControls.Panel pnlInputDati;
        protected global::MELVIVAN.WebUserControls.mod_inputDati mod_inputDati1;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::MELVIVAN.WebUserControls.mod_pathAndDocs mod_pathAndDocs1;
        protected global::MELVIVAN.WebUserControls.mod_myTempFile mod_myTempFile1;
    }
}
