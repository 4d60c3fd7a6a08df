/*
 * Drives the search filter bar: checkboxes switch optional filters on and off, their values are
 * written to session keys, a record count for the current filters is shown, and listeners are told
 * when to reload. Every filter change flows through updateVisual, which saves the filters with
 * saveFiltInSession, recounts with displayResults and then, depending on the instantUpdate setting
 * and the search text, raises eh_reqSearch through raiseUpdate. Both events carry empty arguments,
 * so a listener has to read the filters and page size back from session. The count also needs the
 * _inizio and _fine period values to be in session already.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LantaRel;
using AjaxControlToolkit;

namespace TELRIBEX.WebUserControls
{
    public partial class mod_filtroRicerca : System.Web.UI.UserControl
    {
        /// <summary>
        /// Logger is created for the control but nothing in it writes to it.
        /// </summary>
        protected NLog.Logger lg = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// PageSize recuperato da sessione e parametri standard
        /// </summary>
        protected int pageSize
        {
            get
            {
                int answ = 10;
                try
                {
                    // The session value comes first; a result of 0 or less falls back to the
                    // configured srcPageSize, so an unset session size of 0 yields the
                    // configuration value.
                    answ = utils.obj.IntSessionObj("srcPageSize");
                    if (answ <= 0)
                    {
                        answ = utils.obj.confReadInt("srcPageSize");
                    }
                }
                catch
                {
                    // Any failure reading the session takes the same fallback; a failure reading
                    // the configuration here is not caught and leaves the getter.
                    answ = utils.obj.confReadInt("srcPageSize");
                }
                return answ;
            }
        }

        /// <summary>
        /// Richiesta di aggiornamento dei contenuti
        /// </summary>
        public event EventHandler eh_reqSearch;
        /// <summary>
        /// Richiesta di aggiornare le righe visibili (cambio pagesize)
        /// </summary>
        public event EventHandler eh_pageResize;

        #region eventi locali
        /// <summary>
        /// Handlers are attached on every request, postbacks included, because the control
        /// instances are rebuilt each time and keep no subscriptions.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // eventi locali
            tacCommesse.eh_valSelezionato += new EventHandler(tacCommesse_eh_valSelezionato);
            tacFasi.eh_valSelezionato += new EventHandler(tacFasi_eh_valSelezionato);
            tacFonti.eh_valSelezionato += new EventHandler(tacFonti_eh_valSelezionato);
            tacRedattore.eh_valSelezionato += new EventHandler(tacRedattore_eh_valSelezionato);
            mod_periodoAnalisi1.eh_doUpdate += new EventHandler(mod_periodoAnalisi1_eh_doUpdate);
            // First load only: the redattore filter starts switched on, with the current user's
            // name as both value and label, and the page-size list is set to the resolved size.
            if (!Page.IsPostBack)
            {
                chkRedattore.Checked = true;
                tacRedattore.valore = utils.obj.currUserNomeCognome;
                tacRedattore.label = utils.obj.currUserNomeCognome;
                tacRedattore.Visible = true;
                // update pageSize
                ddlPageSize.SelectedValue = pageSize.ToString();
                // eseguo update valori di filtro, ricerca ed esecuzione
                saveFiltInSession();
                // Must follow saveFiltInSession, since the count reads the src filter keys from
                // session rather than from the controls.
                displayResults();
            }
            // logica di visualizzazione button = opposto del valore di parametro..
            btnUpdate.Visible = !utils.obj.confReadBool("instantUpdate");
            // se visibile focus
            if (btnUpdate.Visible && btnUpdate.Enabled)
            {
                // The button is hidden when instantUpdate is true, since changes then reload at
                // once; it takes the focus only while shown and enabled.
                btnUpdate.Focus();
            }
        }

        /// <summary>
        /// Each autocomplete selection and each period change from mod_periodoAnalisi1 ends in
        /// updateVisual, so session, count and search request stay in step.
        /// </summary>
        void tacRedattore_eh_valSelezionato(object sender, EventArgs e)
        {
            updateVisual();
        }

        void mod_periodoAnalisi1_eh_doUpdate(object sender, EventArgs e)
        {
            updateVisual();
        }

        void tacFonti_eh_valSelezionato(object sender, EventArgs e)
        {
            updateVisual();
        }

        void tacFasi_eh_valSelezionato(object sender, EventArgs e)
        {
            updateVisual();
        }

        void tacCommesse_eh_valSelezionato(object sender, EventArgs e)
        {
            updateVisual();
        }
        #endregion

        protected void rblInOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This direct write is overwritten by saveFiltInSession within updateVisual, which
            // keeps srcInOut only while chkInOut is checked and empties it otherwise.
            utils.obj.setSessionVal("srcInOut", rblInOut.SelectedValue);
            updateVisual();
        }

        /// <summary>
        /// funzione generica di aggiornamento della visualizzazione
        /// </summary>
        private void updateVisual()
        {
            // riabilito il button di update
            btnUpdate.Enabled = true;
            // effettuo il reperimento dati
            saveFiltInSession();
            // btnUpdate is re-enabled before saving, so a change that does not reload at once can
            // still be applied by hand.
            displayResults();
            // ora seleziono se invocare evento raise secondo parametri
            if (utils.obj.confReadBool("instantUpdate") || txtSearchAll.Text.Trim() == "")
            {
                // Reloads immediately when instantUpdate is set or the search box is blank; e.g.
                // with instantUpdate false and the text 'abc', only the count changes and the
                // enabled button waits for a click.
                raiseUpdate();
            }
        }

        /// <summary>
        /// funzione che effettua la visualizzazione dei parametri
        /// </summary>
        private void displayResults()
        {
            // The period bounds come from session strings, so the count depends on _inizio and
            // _fine having been stored as parseable dates; a bad string throws here.
            DateTime dtIn = Convert.ToDateTime(utils.obj.StringSessionObj("_inizio"));
            DateTime dtOut = Convert.ToDateTime(utils.obj.StringSessionObj("_fine"));
            // param per piu semplice lettura
            string pComm = utils.emptyToStar(utils.obj.StringSessionObj("srcCommessa"));
            string pFase = utils.emptyToStar(utils.obj.StringSessionObj("srcFase"));
            string pFont = utils.emptyToStar(utils.obj.StringSessionObj("srcFonte"));
            string pInOut = utils.emptyToStar(utils.obj.StringSessionObj("srcInOut"));
            string pRed = utils.emptyToStar(utils.obj.StringSessionObj("srcRedattore"));
            // Unlike the other filters, the free text is taken straight from the text box rather
            // than from session; each value passes through utils.emptyToStar before the count
            // query.
            string pTSearch = utils.emptyToStar(txtSearchAll.Text.Trim());
            // visualizzo in label
            lblTotRec.Text = utils.obj.taDoc.getBySearch_Count_only(
                    dtIn,
                    dtOut,
                    WebShipUtils.mng.userCanSeeRed,
                    pComm,
                    pFase,
                    pFont,
                    pInOut,
                    pRed,
                    pTSearch
                ).ToString();
        }

        protected void txtSearchAll_TextChanged(object sender, EventArgs e)
        {
            updateVisual();
        }

        protected void chkCommessa_CheckedChanged(object sender, EventArgs e)
        {
            if (chkCommessa.Checked)
            {
                // The autocomplete's contextKey is the session start and end strings joined by
                // '#', the layout that the ByDoc autocomplete methods split at the first '#' into
                // a date range.
                tacCommesse.contextKey = string.Format("{0}#{1}",
                    utils.obj.StringSessionObj("_inizio"),
                    utils.obj.StringSessionObj("_fine")
                    );
                chkCommessa.Text = "Elim. Comm.";
                tacCommesse.setFocus();
            }
            else
            {
                chkCommessa.Text = "Filtra Commessa";
            }
            // Hiding the box does not clear its value; saveFiltInSession drops srcCommessa
            // whenever the checkbox is off.
            tacCommesse.Visible = chkCommessa.Checked;
            updateVisual();
        }
        protected void chkFase_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFase.Checked)
            {
                // Same start#end period key as for commesse, refreshed each time the filter is
                // switched on.
                tacFasi.contextKey = string.Format("{0}#{1}",
                    utils.obj.StringSessionObj("_inizio"),
                    utils.obj.StringSessionObj("_fine")
                    );
                chkFase.Text = "Elim. Fase";
                tacFasi.setFocus();
            }
            else
            {
                chkFase.Text = "Filtra Fase";
            }
            tacFasi.Visible = chkFase.Checked;
            updateVisual();
        }
        protected void chkFonte_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFonte.Checked)
            {
                // Fonte suggestions get the same period key; the caption switches between the
                // Elim. and Filtra texts.
                tacFonti.contextKey = string.Format("{0}#{1}",
                    utils.obj.StringSessionObj("_inizio"),
                    utils.obj.StringSessionObj("_fine")
                    );
                chkFonte.Text = "Elim. Da/A";
                tacFonti.setFocus();
            }
            else
            {
                chkFonte.Text = "Filtra Da/A";
            }
            tacFonti.Visible = chkFonte.Checked;
            updateVisual();
        }
        protected void chkInOut_CheckedChanged(object sender, EventArgs e)
        {
            // In/Out has no autocomplete and no period key; the checkbox only shows or hides the
            // radio list, whose value saveFiltInSession saves.
            if (chkInOut.Checked)
            {
                chkInOut.Text = "Elim. In/Out";
            }
            else
            {
                chkInOut.Text = "Filtra In/Out";
            }
            rblInOut.Visible = chkInOut.Checked;
            updateVisual();
        }

        protected void chkRedattore_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRedattore.Checked)
            {
                tacRedattore.contextKey = string.Format("{0}#{1}",
                    utils.obj.StringSessionObj("_inizio"),
                    utils.obj.StringSessionObj("_fine")
                    );
                chkRedattore.Text = "Elim. Redattore";
                tacRedattore.setFocus();
            }
            else
            {
                chkRedattore.Text = "Filtra Redattore";
            }
            tacRedattore.Visible = chkRedattore.Checked;
            updateVisual();
        }

        /// <summary>
        /// Stores the new size and notifies listeners without saving filters or recounting, since
        /// only the number of visible rows changes.
        /// </summary>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // effettuo il setupdato in sessione...
            utils.obj.setSessionVal("srcPageSize", ddlPageSize.SelectedValue);
            // faccio update della griglia...
            if (eh_pageResize != null)
            {
                // The arguments are empty; listeners find the size in session under srcPageSize,
                // where pageSize also reads it.
                eh_pageResize(this, new EventArgs());
            }
        }

        /// <summary>
        /// Writes each filter to session only when its checkbox is ticked and empties the key
        /// otherwise, so an unticked filter never narrows the search even if its box still holds a
        /// value; the search text is always written, even when blank.
        /// </summary>
        private void saveFiltInSession()
        {
            //recupero il testo di ricerca da salvare
            utils.obj.setSessionVal("srcSearchAll", txtSearchAll.Text.Trim());
            //recupero il valore della commessa da salvare
            if (chkCommessa.Checked)
            {
                utils.obj.setSessionVal("srcCommessa", tacCommesse.valore);
            }
            else
            {
                utils.obj.emptySessionVal("srcCommessa");
            }
            //recupero il valore della fase da salvare
            if (chkFase.Checked)
            {
                utils.obj.setSessionVal("srcFase", tacFasi.valore);
            }
            else
            {
                utils.obj.emptySessionVal("srcFase");
            }
            //recupero il valore della fonte da salvare
            if (chkFonte.Checked)
            {
                utils.obj.setSessionVal("srcFonte", tacFonti.valore);
            }
            else
            {
                utils.obj.emptySessionVal("srcFonte");
            }
            //recupero il valore In/Out da salvare
            if (chkInOut.Checked)
            {
                utils.obj.setSessionVal("srcInOut", rblInOut.SelectedValue);
            }
            else
            {
                utils.obj.emptySessionVal("srcInOut");
            }
            //recupero il valore del redattore da salvare
            if (chkRedattore.Checked)
            {
                utils.obj.setSessionVal("srcRedattore", tacRedattore.valore);
            }
            else
            {
                utils.obj.emptySessionVal("srcRedattore");
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            raiseUpdate();
        }

        private void raiseUpdate()
        {
            // Saves first so eh_reqSearch listeners read the current filters; the button is then
            // disabled until the next change re-enables it in updateVisual.
            saveFiltInSession();
            btnUpdate.Enabled = false;
            // eseguo update griglia
            if (eh_reqSearch != null)
            {
                eh_reqSearch(this, new EventArgs());
            }
        }
    }
}
