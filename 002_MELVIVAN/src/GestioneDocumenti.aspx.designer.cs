namespace MELVIVAN
{
    public partial class GestioneDocumenti
    {
        protected global::System.Web.UI.UpdatePanel updPnlRicerca;
        protected global::MELVIVAN.WebUserControls.mod_filtroRicerca mod_filtroRicerca1;
        protected global::System.Web.UI.UpdatePanel updPnlDocumenti;
        protected global::MELVIVAN.WebUserControls.mod_archivioDocumenti mod_archivioDocumenti1;
    }
}
