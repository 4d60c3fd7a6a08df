/*
 * Document search page with the filter and the document list in separate UpdatePanels. Filter
 * events drive the list: a search request reloads it, and a page-resize request reapplies the page
 * size. Both then refresh only the documents panel.
 */
using System;

namespace TELRIBEX
{
    public class GestioneDocumenti : System.Web.UI.Page
    {
        protected System.Web.UI.UpdatePanel updPnlRicerca;
        protected TELRIBEX.WebUserControls.mod_filtroRicerca mod_filtroRicerca1;
        protected System.Web.UI.UpdatePanel updPnlDocumenti;
        protected TELRIBEX.WebUserControls.mod_archivioDocumenti mod_archivioDocumenti1;

        /// <summary>
        /// The session value "srcPageSize" wins when it is above zero. Zero, a negative value or an
        /// exception falls back to the config value. For example, session 0 and config 25 give 25,
        /// so the starting 10 is always overwritten.
        /// </summary>
        protected int pageSize
        {
            get
            {
                int pgSize = 10;
                try
                {
                    pgSize = LantaRel.utils.obj.IntSessionObj("srcPageSize");
                    if (pgSize <= 0)
                    {
                        pgSize = LantaRel.utils.obj.confReadInt("srcPageSize");
                    }
                }
                catch
                {
                    pgSize = LantaRel.utils.obj.confReadInt("srcPageSize");
                }
                return pgSize;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Set only on the first request. Later changes come through the page-resize event.
                mod_archivioDocumenti1.pageSize =  pageSize;
            }
            // Event subscriptions do not survive a postback, so they are attached again on every
            // load.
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
