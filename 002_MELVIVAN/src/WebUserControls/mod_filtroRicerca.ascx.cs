/*
 * Search filter panel. A checkbox switches each optional filter on or off: commessa, fase, fonte,
 * in/out and redattore. Any change writes the active filters to session, refreshes the count of
 * matching documents in lblTotRec and may raise eh_reqSearch. Session is the shared state between
 * the steps: saveFiltInSession writes the src* keys, and displayResults reads them back together
 * with the _inizio and _fine period values, so the save must come before the count. Page size is
 * kept separately in session key srcPageSize and is announced through eh_pageResize.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LantaRel;
using NLog;

namespace MELVIVAN.WebUserControls
{
    using TELRIBEX;
    public partial class mod_filtroRicerca : System.Web.UI.UserControl
    {
        /// <summary>
        /// The logger is created but nothing in this control writes to it.
        /// </summary>
        protected NLog.Logger lg = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Reads the page size from session key srcPageSize. If the value is zero or less, or the
        /// session read throws, the configured srcPageSize is used instead; for example, a session
        /// value of 0 gives the configuration value. An exception from the configuration read
        /// inside the catch is not handled here.
        /// </summary>
        protected int pageSize
        {
            get
            {
                int answ = 10;
                try
                {
                    answ = utils.obj.IntSessionObj("srcPageSize");
                    if (answ <= 0)
                    {
                        answ = utils.obj.confReadInt("srcPageSize");
                    }

                }
                catch
                {
                    answ = utils.obj.confReadInt("srcPageSize");
                }
                return answ;
            }
           
        }

        /// <summary>
        /// Raised only by raiseUpdate, after the filters have been saved, so at that moment every
        /// src* session key matches the checkboxes.
        /// </summary>
        public event EventHandler eh_reqSearch;
        /// <summary>
        /// Raised after the newly chosen size has been stored under srcPageSize.
        /// </summary>
        public event EventHandler eh_pageResize;

        /// <summary>
        /// Handlers for the child controls are attached on every request because event
        /// subscriptions are not kept across postbacks; only the first load presets the filters.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            tacCommesse.eh_valSelezionato += new EventHandler(tacCommesse_eh_valSelezionato);
            tacFasi.eh_valSelezionato += new EventHandler(tacFasi_eh_valSelezionato);
            tacFonti.eh_valSelezionato += new EventHandler(tacFonti_eh_valSelezionato);
            tacRedattore.eh_valSelezionato += new EventHandler(tacRedattore_eh_valSelezionato);

            mod_periodoAnalisi1.eh_doUpdate += new EventHandler(mod_periodoAnalisi1_eh_doUpdate);

            // On first load the redattore filter is switched on with the current user's name as
            // both value and label, so the first count is already limited to that redattore.
            if (!IsPostBack)
            {
                chkRedattore.Checked = true;
                tacRedattore.valore = utils.obj.currUserNomeCognome;
                tacRedattore.label = utils.obj.currUserNomeCognome;
                tacRedattore.Visible = true;

                ddlPageSize.SelectedValue = pageSize.ToString();
                
                // Save before counting, because displayResults reads the filters back from session
                // rather than from the controls.
                saveFiltInSession();
                displayResults();
                
            }
            // When instantUpdate is on, every change already raises the search, so the button is
            // hidden. Otherwise it takes focus while it is enabled, that is, while updateVisual
            // has left changes that raiseUpdate has not yet sent.
            btnUpdate.Visible = !utils.obj.confReadBool("instantUpdate");
            if (btnUpdate.Visible && btnUpdate.Enabled)
            {
                btnUpdate.Focus();
            }
        }

        /// <summary>
        /// Selections in the autocomplete controls and the period control all go through
        /// updateVisual, the same path the checkboxes use.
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

        /// <summary>
        /// The choice is stored directly, then updateVisual saves all filters again and recounts.
        /// </summary>
        protected void rblInOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            utils.obj.setSessionVal("srcInOut", rblInOut.SelectedValue);
            updateVisual();
        }

        /// <summary>
        /// Enables the update button to mark pending changes, stores the filters and refreshes the
        /// count. The search is raised at once when instantUpdate is on or when the free-text box
        /// is empty. With text present and instantUpdate off, it waits for btnUpdate.
        /// </summary>
        private void updateVisual()
        {
            btnUpdate.Enabled = true;
            saveFiltInSession();
            displayResults();
            if (utils.obj.confReadBool("instantUpdate") || txtSearchAll.Text.Trim() == "")
            {
                raiseUpdate();
            }
        }

        /// <summary>
        /// Builds the count query from session values, except for the free text, which comes
        /// straight from the text box. An inactive filter has an empty session value, and each
        /// value passes through emptyToStar before the query. Convert.ToDateTime throws if a stored
        /// period value is not a parseable date.
        /// </summary>
        private void displayResults()
        {
            
            DateTime dataInizio = Convert.ToDateTime(utils.obj.StringSessionObj("_inizio"));
            DateTime dataFine = Convert.ToDateTime(utils.obj.StringSessionObj("_fine"));
            string commessa = utils.emptyToStar(utils.obj.StringSessionObj("srcCommessa"));
            string fase = utils.emptyToStar(utils.obj.StringSessionObj("srcFase"));
            string fonte = utils.emptyToStar(utils.obj.StringSessionObj("srcFonte"));
            string inOut = utils.emptyToStar(utils.obj.StringSessionObj("srcInOut"));
            string redattore = utils.emptyToStar(utils.obj.StringSessionObj("srcRedattore"));
            string query = utils.emptyToStar(txtSearchAll.Text.Trim());

            lblTotRec.Text = utils.obj.taDoc.getBySearch_Count_only(dataInizio, dataFine, 
                                                                WebShipUtils.mng.userCanSeeRed,
                                                                commessa, fase, fonte, inOut,
                                                                redattore, query).ToString();
        }

        protected void txtSearchAll_TextChanged(object sender, EventArgs e)
        {
            updateVisual();
        }

        /// <summary>
        /// When switched on, the autocomplete gets the current period as its contextKey: the start
        /// and end session values joined by '#'. The caption shrinks to the underlined letter, and
        /// the input appears and takes focus. The fase and fonte handlers follow the same pattern.
        /// </summary>
        protected void chkCommessa_CheckedChanged(object sender, EventArgs e)
        {
            if (chkCommessa.Checked)
            {
                tacCommesse.contextKey = String.Format("{0}#{1}",
                                                           utils.obj.StringSessionObj("_inizio"),
                                                           utils.obj.StringSessionObj("_fine"));
                chkCommessa.Text = "<u>C</u>";
                tacCommesse.setFocus();
            }
            else
            {
                chkCommessa.Text = "Filtra <u>C</u>ommessa";
            }
            tacCommesse.Visible = chkCommessa.Checked;
            updateVisual();
        }

        protected void chkFase_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFase.Checked)
            {
                tacFasi.contextKey = String.Format("{0}#{1}",
                                                           utils.obj.StringSessionObj("_inizio"),
                                                           utils.obj.StringSessionObj("_fine"));
                chkFase.Text = "<u>A</u>";
                tacFasi.setFocus();
            }
            else
            {
                chkFase.Text = "Filtra F<u>a</u>se";
            }
            tacFasi.Visible = chkFase.Checked;
            updateVisual();
        }

        protected void chkFonte_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFonte.Checked)
            {
                tacFonti.contextKey = String.Format("{0}#{1}",
                                                           utils.obj.StringSessionObj("_inizio"),
                                                           utils.obj.StringSessionObj("_fine"));
                chkFonte.Text = "<u>T</u>";
                tacFonti.setFocus();
            }
            else
            {
                chkFonte.Text = "Fil<u>t</u>ra Da/A";
            }
            tacFonti.Visible = chkFonte.Checked;
            updateVisual();
        }

        /// <summary>
        /// No contextKey here, because the in/out filter is a radio list that is only shown or
        /// hidden.
        /// </summary>
        protected void chkInOut_CheckedChanged(object sender, EventArgs e)
        {
            if (chkInOut.Checked)
            {
                chkInOut.Text = "<u>I</u>";
            }
            else
            {
                chkInOut.Text = "Filtra <u>I</u>n/Out";
            }
            rblInOut.Visible = chkInOut.Checked;
            updateVisual();
        }

        /// <summary>
        /// Same pattern as commessa, except that the caption keeps the full word while active.
        /// </summary>
        protected void chkRedattore_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRedattore.Checked)
            {
                tacRedattore.contextKey = String.Format("{0}#{1}",
                                                           utils.obj.StringSessionObj("_inizio"),
                                                           utils.obj.StringSessionObj("_fine"));
                chkRedattore.Text = "<u>R</u>edattore";
                tacRedattore.setFocus();
            }
            else
            {
                chkRedattore.Text = "Filtra <u>R</u>edattore";
            }
            tacRedattore.Visible = chkRedattore.Checked;
            updateVisual();
        }

        /// <summary>
        /// Only stores the size and notifies. The filters and the count are not touched.
        /// </summary>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            utils.obj.setSessionVal("srcPageSize", ddlPageSize.SelectedValue);
            if (eh_pageResize != null)
            {
                eh_pageResize(this, new EventArgs());
            }
        }

        /// <summary>
        /// Every filter key is rewritten on each call. An active filter stores its control's value
        /// and an inactive one empties its key, so an unchecked filter never leaves an old value
        /// behind. srcSearchAll is stored as well, although displayResults reads the text box
        /// directly.
        /// </summary>
        private void saveFiltInSession()
        {
            utils.obj.setSessionVal("srcSearchAll", txtSearchAll.Text.Trim());
            if (chkCommessa.Checked)
            {
                utils.obj.setSessionVal("srcCommessa", tacCommesse.valore);
            }
            else
            {
                utils.obj.emptySessionVal("srcCommessa");
            }
            if (chkFase.Checked)
            {
                utils.obj.setSessionVal("srcFase", tacFasi.valore);
            }
            else
            {
                utils.obj.emptySessionVal("srcFase");
            }
            if (chkFonte.Checked)
            {
                utils.obj.setSessionVal("srcFonte", tacFonti.valore);
            }
            else
            {
                utils.obj.emptySessionVal("srcFonte");
            }
            if (chkInOut.Checked)
            {
                utils.obj.setSessionVal("srcInOut", rblInOut.SelectedValue);
            }
            else
            {
                utils.obj.emptySessionVal("srcInOut");
            }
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

        /// <summary>
        /// Saves again, then disables the button so it shows no pending changes until the next
        /// updateVisual, then notifies any subscriber.
        /// </summary>
        private void raiseUpdate()
        {
            saveFiltInSession();
            btnUpdate.Enabled = false;
            if (eh_reqSearch != null)
            {
                eh_reqSearch(this, new EventArgs());
            }
        }

    }
}
