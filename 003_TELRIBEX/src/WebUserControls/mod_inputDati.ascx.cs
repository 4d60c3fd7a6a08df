/*
 * Collects a document's archiving metadata from the form into a docMetaDataSet and can also write
 * one back into the controls. The metadata covers protocol request, in/out, commessa, fase, fonte,
 * subject, the two dates, the red flag and the tags. Almost every user action ends in
 * updateVisual, which calls saveMetaData. That stores a fresh snapshot in
 * WebShipUtils.mng.currMetaData and raises eh_newData, so other controls read the latest form
 * state from there. Named metadata templates are saved, loaded and deleted per current user
 * through WebShipUtils.mng. Whether the template panel is open is kept in session.
 */
namespace TELRIBEX.WebUserControls
{
    using LantaRel;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;

    public partial class mod_inputDati : System.Web.UI.UserControl
    {
        /// <summary>
        /// Raised by saveMetaData only after currMetaData has been replaced, so a handler can read
        /// the new values from WebShipUtils.mng.
        /// </summary>
        public event EventHandler eh_newData;

        /// <summary>
        /// Backed by the session key "showTMD", so the open or closed state of the template panel
        /// survives postbacks.
        /// </summary>
        public bool showTMD
        {
            get
            {
                return utils.obj.BoolSessionObj("showTMD");
            }
            set
            {
                utils.obj.setSessionVal("showTMD", value);
            }
        }

        /// <summary>
        /// Each read builds a new object from the controls. Values that fail to parse fall back
        /// instead of throwing: the protocol flag becomes false and either date becomes
        /// DateTime.Now.
        /// </summary>
        public docMetaDataSet metaDatiDoc
        {
            get
            {
                docMetaDataSet data = new docMetaDataSet();
                try
                {
                    // Convert.ToBoolean accepts "True" or "False" in any case. An empty or other
                    // selection throws and lands in the catch.
                    data.reqProto = Convert.ToBoolean(this.rblProto.SelectedValue);
                }
                catch
                {
                    data.reqProto = false;
                }
                data.InOut = this.rblInOut.SelectedValue;
                // commessa comes from the autocomplete's valore, while fase and fonte come from
                // its label. All four texts pass through utils.cleanPathName before the path is
                // built from them.
                data.commessa = utils.cleanPathName(this.tacCommesse.valore);
                data.fase = utils.cleanPathName(this.tacFasi.label);
                data.fonte = utils.cleanPathName(this.tacFonti.label);
                data.oggetto = utils.cleanPathName(this.txtOggetto.Text);
                try
                {
                    // Parsing follows the server's current culture. Text that is not a date yields
                    // the current date and time rather than an error.
                    data.dataDoc = Convert.ToDateTime(this.txtDataDoc.Text);
                }
                catch
                {
                    data.dataDoc = DateTime.Now;
                }
                try
                {
                    data.dataRic = Convert.ToDateTime(this.txtDataRic.Text);
                }
                catch
                {
                    data.dataRic = DateTime.Now;
                }
                data.isRed = this.chkIsRed.Checked;
                // The path must be computed after every other field is set, since it is derived
                // from the object itself.
                data.path = WebShipUtils.path(data);
                // Only checked items are collected. With nothing checked the list is empty, not
                // null.
                List<string> tags = new List<string>();
                foreach (ListItem item in this.cblTags.Items)
                {
                    if (item.Selected)
                    {
                        tags.Add(item.Value);
                    }
                }
                data.tags = tags;
                return data;
            }
            set
            {
                docMetaDataSet data = value;
                // bool.ToString gives "True" or "False", and rblProto must contain an item with
                // that value. Otherwise the SelectedValue setter throws
                // ArgumentOutOfRangeException.
                this.rblProto.SelectedValue = data.reqProto.ToString();
                this.rblInOut.SelectedValue = data.InOut;
                // Both valore and label get the same commessa text, because only one string is
                // stored in the metadata.
                this.tacCommesse.valore = data.commessa;
                this.tacCommesse.label = data.commessa;
                this.tacFasi.label = data.fase;
                this.tacFonti.label = data.fonte;
                this.txtOggetto.Text = data.oggetto;
                // Only the short date is shown, so any time part of the stored dates is dropped
                // when the form is read back.
                this.txtDataDoc.Text = data.dataDoc.ToShortDateString();
                this.txtDataRic.Text = data.dataRic.ToShortDateString();
                this.chkIsRed.Checked = data.isRed;
                // The list is bound before matching so FindByValue sees the items and earlier
                // selections are cleared. Tags no longer in the list are skipped.
                this.cblTags.DataBind();
                // data.tags must not be null, because Count is read directly.
                if (data.tags.Count > 0)
                {
                    foreach (string tag in data.tags)
                    {
                        ListItem item = this.cblTags.Items.FindByValue(tag);
                        if (item != null)
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
        }

        protected void cblTags_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.updateVisual();
        }

        protected void chkIsRed_CheckedChanged(object sender, EventArgs e)
        {
            this.updateVisual();
        }

        protected void img_Click(object sender, ImageClickEventArgs e)
        {
            // Flips the session flag and then lets updateVisual apply it to the panel.
            this.showTMD = !this.showTMD;
            this.updateVisual();
        }

        protected void imgDeleteTemplate_Click(object sender, ImageClickEventArgs e)
        {
            // The deleted template is the one currently selected in the dropdown. The list is
            // rebound so it disappears at once.
            this.txtNomeTMD.Text = "";
            WebShipUtils.mng.eliminaTemplateMedatati(utils.obj.currUserId, this.dlElencoTemplate.SelectedValue);
            this.dlElencoTemplate.DataBind();
            this.updateVisual();
        }

        protected void imgLoad_Click(object sender, ImageClickEventArgs e)
        {
            // The name box takes the loaded template's name, so saving again with the same name
            // replaces that template (see imgNewTMD_Click).
            this.txtNomeTMD.Text = this.dlElencoTemplate.SelectedValue;
            docMetaDataSet data = WebShipUtils.mng.recuperaTemplateMedatati(utils.obj.currUserId, this.dlElencoTemplate.SelectedValue);
            // Both dates are reset to now so a loaded template never carries over the dates it was
            // saved with.
            data.dataDoc = DateTime.Now;
            data.dataRic = DateTime.Now;
            // The setter fills the controls, and updateVisual then pushes them into currMetaData.
            this.metaDatiDoc = data;
            this.updateVisual();
        }
        protected void imgNewTMD_Click(object sender, ImageClickEventArgs e)
        {
            string nomeTMD = this.txtNomeTMD.Text.Trim();
            // A blank or whitespace-only name saves nothing, but the list is still rebound.
            if (nomeTMD != "")
            {
                // If the name matches the selected template, the old one is deleted first so the
                // save replaces it. For example, with "Fatture" selected and typed, it is deleted
                // then saved again. Any other name adds a new template.
                if (this.dlElencoTemplate.SelectedValue == nomeTMD)
                {
                    WebShipUtils.mng.eliminaTemplateMedatati(utils.obj.currUserId, this.dlElencoTemplate.SelectedValue);
                }
                WebShipUtils.mng.salvaTemplateMedatati(utils.obj.currUserId, nomeTMD, this.metaDatiDoc);
            }
            this.dlElencoTemplate.DataBind();
        }

        protected void imgNoLink_Click(object sender, ImageClickEventArgs e)
        {
            // Builds the commessa "0000-" followed by the current four-digit year. mod_pathAndDocs
            // looks for "0000" in commessa to pick the _noPrj document templates.
            string NoLnkComm = string.Format("0000-{0}", DateTime.Now.Year);
            this.tacCommesse.valore = NoLnkComm;
            this.tacCommesse.label = NoLnkComm;
            this.updateVisual();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first request only, the control hides the template panel, selects the first
            // protocol option and sets both dates to today. It then pushes that initial state into
            // currMetaData.
            if (!base.Page.IsPostBack)
            {
                this.showTMD = false;
                this.rblProto.SelectedIndex = 0;
                this.setDate();
                this.updateVisual();
            }
            // Event subscriptions are not kept across requests, so the three handlers are attached
            // again on every load, postbacks included.
            this.tacCommesse.eh_valSelezionato += new EventHandler(this.tacCommesse_eh_valSelezionato);
            this.tacFasi.eh_valSelezionato += new EventHandler(this.tacFasi_eh_valSelezionato);
            this.tacFonti.eh_valSelezionato += new EventHandler(this.tacFonti_eh_valSelezionato);
            // Runs on every load, even when the label is hidden, so the shown number is refreshed
            // on each request.
            this.mostraProssimoProto();
        }

        protected void rblInOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.updateVisual();
        }

        protected void rblProto_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.updateVisual();
        }

        private void saveMetaData()
        {
            WebShipUtils.mng.currMetaData = this.metaDatiDoc;
            if (this.eh_newData != null)
            {
                this.eh_newData(this, new EventArgs());
            }
        }

        /// <summary>
        /// nextProto and Anno come from the first row of taCalcProto, with GetData called once for
        /// each. Any failure, such as an empty result, keeps 0 and the current year, which shows as
        /// "0-" plus the year.
        /// </summary>
        private void mostraProssimoProto()
        {
            int prot = 0;
            int anno = DateTime.Now.Year;
            try
            {
                prot = utils.obj.taCalcProto.GetData()[0].nextProto;
                anno = utils.obj.taCalcProto.GetData()[0].Anno;
            }
            catch
            {
            }
            this.lblNumProto.Text = string.Format("{0}-{1}", prot, anno);
        }

        private void setDate()
        {
            this.txtDataDoc.Text = DateTime.Now.ToShortDateString();
            this.txtDataRic.Text = DateTime.Now.ToShortDateString();
        }

        /// <summary>
        /// The label is shown only when the protocol selection parses as true. A selection that
        /// does not parse counts as false.
        /// </summary>
        private void showProto()
        {
            bool req = false;
            try
            {
                req = Convert.ToBoolean(this.rblProto.SelectedValue);
            }
            catch
            {
            }
            this.lblNumProto.Visible = req;
            if (req)
            {
                this.mostraProssimoProto();
            }
        }

        /// <summary>
        /// Each autocomplete selection moves focus to the next field: commessa to fase, fase to
        /// fonte, and fonte to the subject box.
        /// </summary>
        private void tacCommesse_eh_valSelezionato(object sender, EventArgs e)
        {
            this.updateVisual();
            this.tacFasi.setFocus();
        }

        private void tacFasi_eh_valSelezionato(object sender, EventArgs e)
        {
            this.updateVisual();
            this.tacFonti.setFocus();
        }

        private void tacFonti_eh_valSelezionato(object sender, EventArgs e)
        {
            this.updateVisual();
            this.txtOggetto.Focus();
        }

        /// <summary>
        /// saveMetaData runs before metaPresent is read, so the template save button and name box
        /// are set after currMetaData has been replaced.
        /// </summary>
        public void updateVisual()
        {
            this.pnlTemplateMetaDati.Visible = this.showTMD;
            this.showProto();
            this.saveMetaData();
            if (WebShipUtils.mng.metaPresent)
            {
                this.imgNewTMD.ImageUrl = "~/images/addTMD_m.png";
            }
            else
            {
                this.imgNewTMD.ImageUrl = "~/images/addDisTMD_m.png";
            }
            this.imgNewTMD.Enabled = WebShipUtils.mng.metaPresent;
            this.txtNomeTMD.Visible = WebShipUtils.mng.metaPresent;
        }

        /// <summary>
        /// After the document date changes, focus moves to the receipt date. After that it moves to
        /// the tags list, so the dates are filled in order.
        /// </summary>
        protected void txtDataDoc_TextChanged(object sender, EventArgs e)
        {
            this.saveMetaData();
            this.updateVisual();
            this.txtDataRic.Focus();
        }

        protected void txtDataRic_TextChanged(object sender, EventArgs e)
        {
            this.saveMetaData();
            this.updateVisual();
            this.cblTags.Focus();
        }

        protected void txtOggetto_TextChanged(object sender, EventArgs e)
        {
            this.updateVisual();
            this.txtDataDoc.Focus();
        }
    }
}
