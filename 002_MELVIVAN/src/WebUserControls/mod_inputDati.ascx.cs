/*
 * Metadata entry form for one document: protocol choice, in/out, commessa, fase, fonte, subject,
 * two dates, tags and a flag, plus named templates per user. Almost every change goes through
 * updateVisual. It rebuilds a docMetaDataSet from the controls through metaDatiDoc, stores it in
 * WebShipUtils.mng.currMetaData and raises eh_newData. After each autocomplete pick or text
 * change, focus moves on to the next field. Session key showTMD controls whether the template
 * panel is shown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using AjaxControlToolkit;
using LantaRel;
using NLog;

namespace MELVIVAN.WebUserControls
{
    using TELRIBEX;
    public partial class mod_inputDati : System.Web.UI.UserControl
    {
        /// <summary>
        /// Kept in session rather than in view state, so the toggle survives postbacks and is
        /// shared by every instance in the same session.
        /// </summary>
        public bool showTMD {
            get { return utils.obj.BoolSessionObj("showTMD"); }
            set { utils.obj.setSessionVal("showTMD", value); }
        }       

        /// <summary>
        /// Raised by saveMetaData each time currMetaData has been replaced.
        /// </summary>
        public event EventHandler eh_newData;

        /// <summary>
        /// On first load the template panel is hidden, the first protocol option is selected and
        /// today's dates are filled in before the first publish. Handlers are reattached on every
        /// request, and the next protocol number is recomputed each time, even while its label is
        /// hidden.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                showTMD = false;

                rblProto.SelectedIndex = 0;
                setDate();
                updateVisual();
            }
            tacCommesse.eh_valSelezionato += new EventHandler(tacCommesse_eh_valSelezionato);
            tacFasi.eh_valSelezionato += new EventHandler(tacFasi_eh_valSelezionato);
            tacFonti.eh_valSelezionato += new EventHandler(tacFonti_eh_valSelezionato);
            mostraProssimoProto();

        }

        private void setDate()
        {
            // Both boxes use the current culture's short date format, the same format the
            // metaDatiDoc setter writes back.
            txtDataDoc.Text = DateTime.Now.ToShortDateString();
            txtDataRic.Text = DateTime.Now.ToShortDateString();
        }

        void tacFonti_eh_valSelezionato(object sender, EventArgs e)
        {
            updateVisual();
            txtOggetto.Focus();
        }

        void tacFasi_eh_valSelezionato(object sender, EventArgs e)
        {
            updateVisual();
            tacFonti.setFocus();
        }

        /// <summary>
        /// Picking a commessa moves focus to fase, fase moves it to fonte, and fonte moves it to
        /// the subject box, so the fields are filled in form order.
        /// </summary>
        void tacCommesse_eh_valSelezionato(object sender, EventArgs e)
        {
            updateVisual();
            tacFasi.setFocus();
        }

                
        /// <summary>
        /// showProto refreshes the protocol label and saveMetaData publishes the form. metaPresent
        /// is read only after that. When it is false, the save-template button shows the disabled
        /// image and cannot be clicked, and the name box is hidden.
        /// </summary>
        public void updateVisual()
        {
            pnlTemplateMetaDati.Visible = showTMD;
            showProto();
            saveMetaData();

            if (WebShipUtils.mng.metaPresent)
            {
                imgNewTMD.ImageUrl = "~/images/addTMD_m.png";
            }
            else
            {
                imgNewTMD.ImageUrl = "~/images/addDisTMD_m.png";
            }
            imgNewTMD.Enabled = WebShipUtils.mng.metaPresent;
            txtNomeTMD.Visible = WebShipUtils.mng.metaPresent;
        }

       
        protected void rblProto_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateVisual();
        }

        /// <summary>
        /// A protocol value that does not convert to a boolean, including an empty selection,
        /// counts as not requested and hides the number.
        /// </summary>
        private void showProto()
        {
            bool protoReq = false;
            try
            {
                protoReq = Convert.ToBoolean(rblProto.SelectedValue);
            }
            catch { }
            lblNumProto.Visible = protoReq;
            if (protoReq)
            {
                mostraProssimoProto();
            }
        }

        /// <summary>
        /// Shows the next protocol number as number-year, from the first row of taCalcProto. If the
        /// query throws or returns no rows, it shows 0 with the current year.
        /// </summary>
        private void mostraProssimoProto()
        {
            int nextProto = 0;
            int anno = DateTime.Now.Year;
            try
            {
                nextProto = utils.obj.taCalcProto.GetData()[0].nextProto;
                anno = utils.obj.taCalcProto.GetData()[0].Anno;
            }
            catch { }
            lblNumProto.Text = String.Format("{0}-{1}", nextProto, anno);
        }

        protected void rblInOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateVisual();
        }

        protected void txtOggetto_TextChanged(object sender, EventArgs e)
        {
            updateVisual();
            txtDataDoc.Focus();
        }

        /// <summary>
        /// Builds a new set on every read. Commessa comes from the autocomplete's value, while fase
        /// and fonte come from their labels; all of these and the subject pass through
        /// cleanPathName. Dates that cannot be parsed fall back to now. path is computed after the
        /// other fields are set because WebShipUtils.path receives the set itself. Tags are the
        /// values of the ticked items, in list order.
        /// </summary>
        public docMetaDataSet metaDatiDoc
        {
            get
            {
                docMetaDataSet answ = new docMetaDataSet();
                try
                {
                    answ.reqProto = Convert.ToBoolean(rblProto.SelectedValue);
                }
                catch
                {
                    answ.reqProto = false;
                }
                answ.InOut = rblInOut.SelectedValue;
                answ.commessa = utils.cleanPathName(tacCommesse.valore, true);
                answ.fase = utils.cleanPathName(tacFasi.label, true);
                answ.fonte = utils.cleanPathName(tacFonti.label, true);
                answ.oggetto = utils.cleanPathName(txtOggetto.Text, true);
                try
                {
                    answ.dataDoc = Convert.ToDateTime(txtDataDoc.Text);
                }
                catch
                {
                    answ.dataDoc = DateTime.Now;
                }
                try
                {
                    answ.dataRic = Convert.ToDateTime(txtDataRic.Text);
                }
                catch
                {
                    answ.dataRic = DateTime.Now;
                }
                answ.isRed = chkIsRed.Checked;
                answ.path = WebShipUtils.path(answ);

                List<String> liTags = new List<String>();
                foreach (ListItem itm in cblTags.Items)
                {
                    if (itm.Selected)
                    {
                        liTags.Add(itm.Value);
                    }
                }
                answ.tags = liTags;

                return answ;
            }
            // Reverse of the getter: commessa fills both value and label, while fase and fonte
            // fill only their labels. value.tags must not be null because its Count is read.
            set
            {
                rblProto.SelectedValue = value.reqProto.ToString();
                rblInOut.SelectedValue = value.InOut;
                tacCommesse.valore = value.commessa;
                tacCommesse.label = value.commessa;
                tacFasi.label = value.fase;
                tacFonti.label = value.fonte;
                txtOggetto.Text = value.oggetto;
                txtDataDoc.Text = value.dataDoc.ToShortDateString();
                txtDataRic.Text = value.dataRic.ToShortDateString();
                chkIsRed.Checked = value.isRed;
                // The list is bound before selecting, so the stored tags exist as items and earlier
                // ticks are cleared; a tag that is no longer listed is skipped.
                cblTags.DataBind();
                if (value.tags.Count > 0)
                {
                    foreach (String itm in value.tags)
                    {
                        ListItem item = cblTags.Items.FindByValue(itm);
                        if (item != null)
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces currMetaData with a fresh snapshot of the form and notifies subscribers.
        /// </summary>
        private void saveMetaData()
        {
            WebShipUtils.mng.currMetaData = metaDatiDoc;
            if (eh_newData != null)
            {
                eh_newData(this, new EventArgs());
            }
        }

        /// <summary>
        /// saveMetaData runs here and again inside updateVisual, so eh_newData fires twice for a
        /// date change.
        /// </summary>
        protected void txtDataDoc_TextChanged(object sender, EventArgs e)
        {
            saveMetaData();
            updateVisual();
            txtDataRic.Focus();
        }

        protected void chkIsRed_CheckedChanged(object sender, EventArgs e)
        {
            updateVisual();
        }

        protected void cblTags_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateVisual();
        }

        /// <summary>
        /// Flips the session flag; updateVisual then applies it to the panel.
        /// </summary>
        protected void img_Click(object sender, ImageClickEventArgs e)
        {
            showTMD = !showTMD;
            updateVisual();
        }

        /// <summary>
        /// Saves the form as a template for the current user under the typed name. If that name is
        /// the one selected in the list, the stored template is deleted first, so the save replaces
        /// it. An empty name saves nothing, but the list is rebound either way.
        /// </summary>
        protected void imgNewTMD_Click(object sender, ImageClickEventArgs e)
        {
            String nomeTMD = txtNomeTMD.Text.Trim();
            if (nomeTMD != "")
            {
                if (dlElencoTemplate.SelectedValue == nomeTMD)
                {
                    WebShipUtils.mng.eliminaTemplateMedatati(utils.obj.currUserId, dlElencoTemplate.SelectedValue);
                }
                WebShipUtils.mng.salvaTemplateMedatati(utils.obj.currUserId, nomeTMD, metaDatiDoc);
            }
            dlElencoTemplate.DataBind();
        }

        /// <summary>
        /// Copies the selected name into the name box, so a later save overwrites the same
        /// template. Both dates are reset to now, so a loaded template never brings back its stored
        /// dates.
        /// </summary>
        protected void imgLoad_Click(object sender, ImageClickEventArgs e)
        {
            txtNomeTMD.Text = dlElencoTemplate.SelectedValue;
            docMetaDataSet cmt = WebShipUtils.mng.recuperaTemplateMedatati(utils.obj.currUserId, dlElencoTemplate.SelectedValue);
            cmt.dataDoc = DateTime.Now;
            cmt.dataRic = DateTime.Now;
            this.metaDatiDoc = cmt;            
            updateVisual();
        }

        /// <summary>
        /// Deletes the selected template, clears the name box, rebinds the list and publishes the
        /// form again.
        /// </summary>
        protected void imgDeleteTemplate_Click(object sender, ImageClickEventArgs e)
        {
            txtNomeTMD.Text = "";
            WebShipUtils.mng.eliminaTemplateMedatati(utils.obj.currUserId, dlElencoTemplate.SelectedValue);
            dlElencoTemplate.DataBind();
            updateVisual();
        }

        protected void txtDataRic_TextChanged(object sender, EventArgs e)
        {
            saveMetaData();
            updateVisual();
            cblTags.Focus();
        }

        /// <summary>
        /// Sets commessa to 0000, a hyphen and the current year; mod_pathAndDocs checks commessa
        /// for 0000 when it chooses the letter and fax templates.
        /// </summary>
        protected void imgNoLink_Click(object sender, ImageClickEventArgs e)
        {
            string commessa = String.Format("0000-{0}", DateTime.Now.Year);
            tacCommesse.valore = commessa;
            tacCommesse.label = commessa;
            updateVisual();
        }


    }
}
