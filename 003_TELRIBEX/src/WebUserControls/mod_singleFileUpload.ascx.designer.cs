namespace TELRIBEX.WebUserControls
{
    public partial class mod_singleFileUpload
    {
        protected global::System.Web.UI.WebControls.Button btnShowSostFile;
        protected global::System.Web.UI.WebControls.Panel pnlSostFile;
        protected global::System.Web.UI.WebControls.Label lblTitolo;
        protected global::AjaxControlToolkit.AsyncFileUpload fileUplAsync;
        protected global::System.Web.UI.WebControls.Image myThrobber;
        protected global::System.Web.UI.WebControls.Button CancelButton;
        protected global::AjaxControlToolkit.ModalPopupExtender MPE;
    }
}
