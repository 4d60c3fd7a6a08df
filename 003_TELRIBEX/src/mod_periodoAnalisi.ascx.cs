/*
 * Lets the user pick an analysis period, either by preset or by typing dates and hours, plus a
 * minimum event duration. _intervallo holds the period being worked on during the request, while
 * intervalloAnalisi is the applied period, kept in session with its bounds also stored under
 * _inizio and _fine. Changes are applied at once when realtimeUpdate is set; otherwise btnUpdate
 * is shown. Applying a change validates the period, stores it together with _durataMin and raises
 * eh_doUpdate.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LantaRel;

public partial class mod_periodoAnalisi : System.Web.UI.UserControl
{
    protected intervalloDate _intervallo;
    public event EventHandler eh_doUpdate;

    /// <summary>
    /// Session values are written into the controls during Init, before the load handlers and
    /// change events run.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        setIntervallo();
        setDurataMin();
    }

    protected bool mostraSelOra
    {
        get
        {
            bool mso = false; //non mostra selettore ora
            if (utils.obj.isInSessionObject("mostraSelOra")) //useful in debug mode adding key in ws...
            {
                mso = utils.obj.BoolSessionObj("mostraSelOra");
            }
            else
            {
                // Otherwise the configuration value is used, or false if reading it throws, and it
                // is cached in session so later reads skip the configuration.
                try
                {
                    mso = utils.obj.confReadBool("mostraSelOra");
                }
                catch { }
                utils.obj.setSessionVal("mostraSelOra", mso);
            }
            return mso;
        }
    }

    /// <summary>
    /// '1 anno' counts back 366 days. A value with no case leaves _intervallo unchanged. A period
    /// is checked, shown, and then applied or left pending behind btnUpdate only if it differs from
    /// the applied one.
    /// </summary>
    protected void DddlTipoPeriodo_SelectedIndexChanged(object sender, EventArgs e)
    {
        datario dt = new datario();
        switch (ddlTipoPeriodo.SelectedValue)
        {
            case "oggi":
                _intervallo = dt.giornata(DateTime.Now);
                break;
            case "ieri":
                _intervallo = dt.giornata(DateTime.Now.AddDays(-1));
                break;
            case "ultimi 7gg":
                _intervallo = dt.ultimiGiorni(DateTime.Now, 7);
                break;
            case "questa settimana":
                _intervallo = dt.questaSett(DateTime.Now);
                break;
            case "ultimi 30gg":
                _intervallo = dt.ultimiGiorni(DateTime.Now, 30);
                break;
            case "questo mese":
                _intervallo = dt.questoMese(DateTime.Now);
                break;
            case "1 anno":
                _intervallo = dt.ultimiGiorni(DateTime.Now, 366);
                break;
            default:
                break;
        }
        if (intervalloAnalisi.inizio != _intervallo.inizio || intervalloAnalisi.fine != _intervallo.fine)
        {
            verificaCoerenzaDate();
            aggiornaDateMostrate(false);
            if (realtimeUpdate)
            {
                esegueUpdate();
            }
            else
            {
                btnUpdate.Visible = true;
            }
        }
    }

    private void aggiornaDateMostrate(bool doReportUpdate)
    {
        scriviDate();
        if (doReportUpdate)
        {
            reportUpdate();
        }
    }

    private void scriviDate()
    {
        // An invalid working period falls back to the applied one before it is displayed.
        if (!_intervallo.isValid)
        {
            _intervallo = intervalloAnalisi;
        }
        txtInizio.Text = _intervallo.inizio.ToShortDateString();
        // Hours are written as two digits, so 9 becomes '09', and these strings must match the
        // values in the hour lists.
        ddlOraInizio.SelectedValue = _intervallo.inizio.Hour.ToString("00");
        txtFine.Text = _intervallo.fine.ToShortDateString();
        ddlOraFine.SelectedValue = _intervallo.fine.Hour.ToString("00");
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

    private void setIntervallo()
    {
        intervalloDate intD;
        // If the session cast throws, a default period is built and stored: with defDayFrom -7 it
        // starts seven days ago at the current time and ends at the same time tomorrow.
        try 
        {
            intD = (intervalloDate)Session["_intervallo"];
        }
        catch
        {
            intD = new intervalloDate();
            DateTime now = DateTime.Now;
            intD.inizio = now.AddDays(utils.obj.confReadInt("defDayFrom"));
            intD.fine = DateTime.Now.AddDays(1);
            Session["_intervallo"] = intD;
            Session["_inizio"] = intD.inizio;
            Session["_fine"] = intD.fine;
        }
        scriviDate();
    }

    private void setDurataMin()
    {
        int durataMin;
        // A missing key gives null, and unboxing null to int throws, so the first visit stores 0.
        try
        {
            durataMin = (int)Session["_durataMin"];
        }
        catch
        {
            durataMin = 0; //0 mostra tutto
            Session["_durataMin"] = durataMin;
        }
        txtDurataMin.Text = durataMin.ToString();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        txtInizio.ToolTip = "inizio periodo di riferimento per i dati mostrati";
        txtFine.ToolTip = "fine periodo di riferimento per i dati mostrati";
        lblDurataMin.Text = "Visualizza eventi con durata superiore a";
    }

    private void aggiornaPeriodo()
    {
        _intervallo = new intervalloDate();
        // The hour lists add whole hours to the parsed dates: a date typed with hour '14' gives
        // 14:00 on that day. Parsing uses the current culture, the same culture ToShortDateString
        // used to write the text.
        int oraInizio = Convert.ToInt32(ddlOraInizio.SelectedValue);
        int oraFine = Convert.ToInt32(ddlOraFine.SelectedValue);
        DateTime inizio, fine;
        if (DateTime.TryParse(txtInizio.Text, out inizio) && DateTime.TryParse(txtFine.Text, out fine))
        {
            _intervallo.inizio = inizio.AddHours(oraInizio);
            _intervallo.fine = fine.AddHours(oraFine);
        }
        else
        {
            _intervallo = intervalloAnalisi; //date illeggibili: resta il periodo corrente
        }
        verificaCoerenzaDate();

        int durataMin;
        if (!int.TryParse(txtDurataMin.Text, out durataMin))
        {
            durataMin = (int)Session["_durataMin"]; //non numerica: resta quella corrente
            txtDurataMin.Text = durataMin.ToString();
        }
        Session["_durataMin"] = durataMin; //save new valur
        // _intervallo is committed and subscribers are notified only after both the period and the
        // duration are settled.
        reportUpdate();
    }
 
    private void verificaCoerenzaDate()
    {
        // A start that is not before the end is repaired: the end is capped at now and the start
        // is set one day before the end. A start on the 10th with a past end on the 5th becomes
        // the 4th to the 5th, at the same times.
        if (_intervallo.inizio >= _intervallo.fine)
        {
            if (_intervallo.fine > DateTime.Now)
                {
                    _intervallo.fine = DateTime.Now;
                }
                _intervallo.inizio = _intervallo.fine.AddDays(-1);
        }
        // Redisplays so that any repair shows in the boxes.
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

    private void salvaModifica()
    {
        // Typed dates move the preset list back to its first entry.
        setPeriodoFree();
        if (realtimeUpdate)
        {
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

    private void esegueUpdate()
    {
        aggiornaPeriodo();
        // The button is hidden once the pending change has been applied.
        btnUpdate.Visible = false;
    }
    
    protected void reportUpdate()
    {
        // Commits first, so subscribers that read intervalloAnalisi inside the event see the new
        // period.
        intervalloAnalisi = _intervallo;
        if (eh_doUpdate != null)
        {
            eh_doUpdate.Invoke(this, new EventArgs());
        }
    }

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

    /// <summary>
    /// Redisplays the working period; when the argument is true it also commits the period and
    /// raises eh_doUpdate.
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
    /// Kept in session key periodoRtUpd, so the choice holds across postbacks.
    /// </summary>
    public bool realtimeUpdate
    {
        get
        { 
           return LantaRel.utils.obj.BoolSessionObj("periodoRtUpd"); 
        }
        set
        {
            LantaRel.utils.obj.setSessionVal("periodoRtUpd", value);
        }
    }

}
