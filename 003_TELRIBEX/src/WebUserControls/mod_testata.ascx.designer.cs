namespace TELRIBEX.WebUserControls
{
    public partial class mod_testata
    {
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.LinkButton btnUpdate;
        protected global::System.Web.UI.WebControls.Label lblDataOra;
        protected global::System.Web.UI.WebControls.Image ibHome;
        protected global::System.Web.UI.WebControls.Label lblTitolo;
        protected global::System.Web.UI.WebControls.Menu Menu1;
        protected global::System.Web.UI.WebControls.SiteMapDataSource SiteMapDS;
    }
}
