namespace TELRIBEX.WebUserControls
{
    public partial class mod_menu
    {
        protected global::System.Web.UI.WebControls.Image logoPRIVALIN;
        protected global::System.Web.UI.WebControls.Label lblMyTemp;
        protected global::System.Web.UI.WebControls.ImageButton btnClienti;
        protected global::System.Web.UI.WebControls.Label lblArchivio;
        protected global::System.Web.UI.WebControls.ImageButton btnOfferte;
        protected global::System.Web.UI.WebControls.Label lblIstruzioni;
        protected global::System.Web.UI.WebControls.HyperLink hlHelp;
        protected global::System.Web.UI.WebControls.Label lblAdmin;
        protected global::System.Web.UI.WebControls.ImageButton btnAdmin;
    }
}
