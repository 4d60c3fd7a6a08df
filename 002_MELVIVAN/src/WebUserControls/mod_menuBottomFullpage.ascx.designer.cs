namespace MELVIVAN.WebUserControls
{
    public partial class mod_menuBottomFullpage
    {
        protected global::System.Web.UI.WebControls.Label lblDateTime;
        protected global::System.Web.UI.WebControls.Label lblApp;
        protected global::System.Web.UI.WebControls.Label lblrev;
        protected global::System.Web.UI.WebControls.Label lblCopyRight;
        protected global::System.Web.UI.Timer Timer1;
    }
}
