namespace CYVEVO.WebMasterPages
{
    public partial class AjaxSimpleFull
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected global::System.Web.UI.UpdatePanel updPanelTop;
        protected global::MELVIVAN.WebUserControls.mod_testata mod_testata1;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected global::System.Web.UI.UpdatePanel upLineClock;
        protected global::MELVIVAN.WebUserControls.mod_menuBottomFullpage mod_menuBottomFullpage1;
    }
}
