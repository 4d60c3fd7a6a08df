/*
 * Hosts the search filter and document archive controls. The archive's page size comes from the
 * session, or from configuration when the session holds none. It is applied on first load and
 * again on each resize request; a search request refreshes the archive and its update panel.
 */
using System;
using System.Web;
using System.Web.UI;

using LantaRel;

namespace MELVIVAN
{
    public partial class GestioneDocumenti : System.Web.UI.Page
    {
        /// <summary>
        /// Dimensione pagina da sessione; se assente o non positiva quella configurata ("srcPageSize").
        /// </summary>
        protected int pageSize
        {
            get
            {
                int pgSize = utils.obj.IntSessionObj("srcPageSize");
                return pgSize > 0 ? pgSize : utils.obj.confReadInt("srcPageSize");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                mod_archivioDocumenti1.pageSize = pageSize;
            }
            // Handlers are attached on every request, postbacks included, because event
            // subscriptions are not kept between requests.
            mod_filtroRicerca1.eh_reqSearch += new EventHandler(mod_filtroRicerca1_eh_reqSearch);
            mod_filtroRicerca1.eh_pageResize += new EventHandler(mod_filtroRicerca1_eh_pageResize);
        }

        private void mod_filtroRicerca1_eh_pageResize(object sender, EventArgs e)
        {
            mod_archivioDocumenti1.pageSize = pageSize;
            updPnlDocumenti.Update();
        }

        private void mod_filtroRicerca1_eh_reqSearch(object sender, EventArgs e)
        {
            mod_archivioDocumenti1.doUpdate();
            updPnlDocumenti.Update();
        }
    }
}
