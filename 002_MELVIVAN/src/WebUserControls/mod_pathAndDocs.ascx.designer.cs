namespace MELVIVAN.WebUserControls
{
    public partial class mod_pathAndDocs
    {
        protected global::System.Web.UI.WebControls.Label lblPath;
        protected global::System.Web.UI.WebControls.Panel pnlPath;
        protected global::System.Web.UI.WebControls.Label lblFullPath;
        protected global::System.Web.UI.WebControls.Panel pnlGenDocs;
        protected global::System.Web.UI.WebControls.Button btnStaccaProto;
        protected global::System.Web.UI.WebControls.Button btnGenLettera;
        protected global::System.Web.UI.WebControls.Button btnGenFax;
        protected global::System.Web.UI.WebControls.Button btnGenMail;
        protected global::System.Web.UI.UpdateProgress updtRicerca;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
