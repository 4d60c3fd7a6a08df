namespace MELVIVAN
{
    public partial class demoUpload
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
