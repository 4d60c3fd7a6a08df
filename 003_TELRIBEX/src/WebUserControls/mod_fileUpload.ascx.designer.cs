namespace TELRIBEX.WebUserControls
{
    public partial class mod_fileUpload
    {
        protected global::AjaxControlToolkit.AjaxFileUpload fileUpload;
    }
}
