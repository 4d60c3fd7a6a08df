/*
 * User control for choosing an analysis period (start and end date, with hour drop-downs shown
 * only if configured) and a minimum event duration, both kept in session. OnInit loads the stored
 * period and duration, creating defaults on first use, and writes them into the form. A change
 * arrives from the preset drop-down, the date text boxes or the update button; esegueUpdate then
 * rebuilds the period from the form, corrects it, stores it and the duration in session and raises
 * eh_doUpdate for the host page. When realtimeUpdate is false, a change only reveals btnUpdate and
 * the update waits for its click.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LantaRel;

public partial class mod_periodoAnalisi : System.Web.UI.UserControl
{
    /// <summary>
    /// Period being worked on in the current request; it is published to session only through
    /// reportUpdate.
    /// </summary>
    protected intervalloDate _intervallo;

    #region overrides
    /// <summary>
    /// Posted values load after OnInit, so on a postback the user's typed text replaces what is
    /// written into the text boxes here.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        setIntervallo();

        setDurataMin();
    }

    /// <summary>
    /// Read once per session: the first read takes the mostraSelOra setting (false if reading it
    /// throws) and caches it in session, later reads return the cached value.
    /// </summary>
    protected bool mostraSelOra
    {
        get
        {
            // se già inserito in sessione: lasciare...
            bool _res = false;
            if (LantaRel.utils.obj.isInSessionObject("mostraSelOra"))
            {
                _res = LantaRel.utils.obj.BoolSessionObj("mostraSelOra");
            }
            else
            {
                try
                {
                    _res = LantaRel.utils.obj.confReadBool("mostraSelOra");
                }
                catch { }
                LantaRel.utils.obj.setSessionVal("mostraSelOra", _res);
            }
            return _res;
        }
    }
    #endregion

    #region EVENTS handlers
    /// <summary>
    /// Maps the chosen preset to a period via datario; any other value leaves _intervallo as it
    /// was, so nothing happens unless it differs from the stored period.
    /// </summary>
    protected void DddlTipoPeriodo_SelectedIndexChanged(object sender, EventArgs e)
    {
        datario _datario = new datario();

        switch (ddlTipoPeriodo.SelectedValue)
        {
            case "oggi":
                // da inizio giorno corrente a adesso
                _intervallo = _datario.giornata(DateTime.Now);
                break;

            case "ieri":
                // dall'inizio di ieri alla fine di ieri
                _intervallo = _datario.giornata(DateTime.Now.AddDays(-1));
                break;

            case "ultimi 7gg":
                _intervallo = _datario.ultimiGiorni(DateTime.Now, 7);
                break;

            case "questa settimana":
                _intervallo = _datario.questaSett(DateTime.Now);
                break;

            case "ultimi 30gg":
                _intervallo = _datario.ultimiGiorni(DateTime.Now, 30);
                break;

            case "questo mese":
                _intervallo = _datario.questoMese(DateTime.Now);
                break;

            // Means the last 366 days, not a calendar year.
            case "1 anno":
                _intervallo = _datario.ultimiGiorni(DateTime.Now, 366);
                break;

            default:
                break;
        }
        // verifica se ci sono variazioni effettive..
        if (intervalloAnalisi.inizio != _intervallo.inizio ||
            intervalloAnalisi.fine != _intervallo.fine)
        {
            // The preset dates are normalised and written to the form before the update reads them
            // back; the form holds only date and hour, so a preset ending at 14:37 is rebuilt as
            // 14:00.
            verificaCoerenzaDate();

            aggiornaDateMostrate(false);

            if (realtimeUpdate)
            {
                // update valori!
                esegueUpdate();
            }
            else
            {
                btnUpdate.Visible = true;
            }
        }
    }

    /// <summary>
    /// Writes the period to the form and, only when asked, also publishes it to session and raises
    /// eh_doUpdate.
    /// </summary>
    private void aggiornaDateMostrate(bool doReportUpdate)
    {
        scriviDate();

        // update valori!
        if (doReportUpdate)
        {
            reportUpdate();
        }
    }

    private void scriviDate()
    {
        if (!_intervallo.isValid)
        {
            _intervallo = intervalloAnalisi;
        }
        txtInizio.Text = _intervallo.inizio.ToShortDateString();
        // Hours are written as two digits, e.g. 9 becomes "09", and must match a drop-down item
        // value for the selection to be set.
        ddlOraInizio.SelectedValue = _intervallo.inizio.Hour.ToString("00");

        txtFine.Text = _intervallo.fine.ToShortDateString();
        ddlOraFine.SelectedValue = _intervallo.fine.Hour.ToString("00");

        // gestione visible condizionato a settings
        if (mostraSelOra)
        {
            ddlOraInizio.Visible = true;
            ddlOraFine.Visible = true;
        }
        else
        {
            ddlOraInizio.Visible = false;
            ddlOraFine.Visible = false;
        }

    }

    /// <summary>
    /// When reading the stored period throws, a default is created: start defDayFrom days from now
    /// (a setting of -7 reaches a week back) and end one day ahead.
    /// </summary>
    private void setIntervallo()
    {
        intervalloDate intD;
        try
        {
            intD = (intervalloDate)Session["_intervallo"];
        }
        catch
        {
            intD = new intervalloDate();
            // --- DEFAULT!
            intD.inizio = DateTime.Now.AddDays(utils.obj.confReadInt("defDayFrom"));
            intD.fine = DateTime.Now.AddDays(1);
            // serve X evitare errori su scrivi date costringendo a impostare direttamente la sessione...
            Session["_intervallo"] = intD;
            Session["_inizio"] = intD.inizio;
            Session["_fine"] = intD.fine;
        }
        // scriviDate reads the field _intervallo, not intD, and falls back to the session period
        // when the field is not valid.
        scriviDate();
    }

    private void setDurataMin()
    {
        Int32 durataMin;
        try
        {
            // Unboxing a missing or non-integer session entry throws, so the first use stores the
            // default 0.
            durataMin = (Int32)Session["_durataMin"];
        }
        catch
        {
            // --- DEFAULT!
            durataMin = 0;
            Session["_durataMin"] = durataMin;
        }
        txtDurataMin.Text = durataMin.ToString();
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // setup info
        txtInizio.ToolTip = "inizio periodo di riferimento per i dati mostrati";
        txtFine.ToolTip = "fine periodo di riferimento per i dati mostrati";
        lblDurataMin.Text = "Visualizza eventi con durata superiore a";
    }

    /// <summary>
    /// Rebuilds the period from the form as date plus selected hour, e.g. a start date with hour
    /// "08" gives that day at 08:00, then corrects it, saves the minimum duration and publishes the
    /// result.
    /// </summary>
    private void aggiornaPeriodo()
    {
        // setup
        _intervallo = new intervalloDate();

        // calcolo ore...
        int _oraI = Convert.ToInt32(ddlOraInizio.SelectedValue);
        int _oraF = Convert.ToInt32(ddlOraFine.SelectedValue);

        // prelevo info da form (date illeggibili: resta il periodo corrente)
        DateTime _inizio, _fine;
        if (DateTime.TryParse(txtInizio.Text, out _inizio) && DateTime.TryParse(txtFine.Text, out _fine))
        {
            _intervallo.inizio = _inizio.AddHours(_oraI);
            _intervallo.fine = _fine.AddHours(_oraF);
        }
        else
        {
            _intervallo = intervalloAnalisi;
        }

        // check validity!
        verificaCoerenzaDate();

        // prelevo Durata Minima (non numerica: resta quella corrente)
        int _durataMin;
        if (!int.TryParse(txtDurataMin.Text, out _durataMin))
        {
            // setDurataMin stored a value at init, so the previous duration is available to
            // restore the box.
            _durataMin = (int)Session["_durataMin"];
            txtDurataMin.Text = _durataMin.ToString();
        }

        // update!
        Session["_durataMin"] = _durataMin;

        // comunico update period
        reportUpdate();
    }

    /// <summary>
    /// When start is not before end, end is moved back to now if it lies in the future and start is
    /// put one day before it; e.g. both set to tomorrow become yesterday-now to now.
    /// </summary>
    private void verificaCoerenzaDate()
    {
        if (_intervallo.inizio >= _intervallo.fine)
        {
            if (_intervallo.fine > DateTime.Now)
            {
                _intervallo.fine = DateTime.Now;
            }
            //settiamo inizio a fine-1gg
            _intervallo.inizio = _intervallo.fine.AddDays(-1);
        }
        // The form is rewritten so the corrected dates are what is shown and later read back.
        aggiornaDateMostrate(false);

    }

    protected void txtInizio_TextChanged(object sender, EventArgs e)
    {
        salvaModifica();
    }

    protected void txtFine_TextChanged(object sender, EventArgs e)
    {
        salvaModifica();
    }

    /// <summary>
    /// Typing a date resets the preset drop-down to its first item, so it no longer names a preset
    /// period.
    /// </summary>
    private void salvaModifica()
    {
        setPeriodoFree();
        if (realtimeUpdate)
        {
            // update valori!
            esegueUpdate();
        }
        else
        {
            btnUpdate.Visible = true;
        }
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        esegueUpdate();
    }

    /// <summary>
    /// Hiding the button after the update marks that no change is pending.
    /// </summary>
    private void esegueUpdate()
    {
        aggiornaPeriodo();
        btnUpdate.Visible = false;
    }

    /// <summary>
    /// Storing through intervalloAnalisi also saves _inizio and _fine; with no subscriber to
    /// eh_doUpdate only the session changes.
    /// </summary>
    protected void reportUpdate()
    {
        // comunico update period
        intervalloAnalisi = _intervallo;
        // chiamo ev. delegato..
        if (eh_doUpdate != null)
        {
            eh_doUpdate(this, new EventArgs());
        }
    }

    /// <summary>
    /// Session is the only store of the period across requests; the getter returns whatever is held
    /// under _intervallo.
    /// </summary>
    public intervalloDate intervalloAnalisi
    {
        get
        {
            return (intervalloDate)Session["_intervallo"];
        }
        set
        {
            Session["_intervallo"] = value;
            Session["_inizio"] = value.inizio;
            Session["_fine"] = value.fine;
        }
    }
    public event EventHandler eh_doUpdate;
    /// <summary>
    /// Lets the host page redraw the stored dates and optionally publish them and raise
    /// eh_doUpdate, without reading the form.
    /// </summary>
    public void doUpdate(bool doReportUpdate)
    {
        aggiornaDateMostrate(doReportUpdate);
    }

    public void setPeriodoFree()
    {
        ddlTipoPeriodo.SelectedIndex = 0;
    }

    /// <summary>
    /// flag realtime update
    /// </summary>
    public Boolean realtimeUpdate
    {
        // Stored in session under periodoRtUpd; when true, each change updates at once instead of
        // showing btnUpdate.
        get
        {
            return utils.obj.BoolSessionObj("periodoRtUpd");
        }
        set
        {
            utils.obj.setSessionVal("periodoRtUpd", value);
        }
    }
}
