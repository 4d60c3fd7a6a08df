using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using NLog;

namespace MELVIVAN.WebUserControls
{
    using TELRIBEX;
    public partial class mod_archivioDocumenti : System.Web.UI.UserControl
    {
        /// <summary>
        /// Logger NLog
        /// </summary>
        protected NLog.Logger lg = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// EventHandler CHIAMATO alla richiesta di EDIT
        /// </summary>
        public event EventHandler eh_reqEdit;



        protected void Page_Load(object sender, EventArgs e)
        {
            // showRed is computed only on the first load and kept in session for postbacks.
            if (!Page.IsPostBack)
            {
                // mostro/nascondo pannello izialmente...
                showHideEditRecord(false);
                // check/set visibilita RED
                bool showRed = WebShipUtils.mng.userCanSeeRed;
                // memorizzo in sessione...
                LantaRel.utils.obj.setSessionVal("showRed", showRed);
            }
            // chiedo target temp
            mod_singleFileUpload1.tempArea = WebShipUtils.mng.UserTempPath;
            // Subscribed on every request, not just the first load, because the page and its
            // handlers are rebuilt on each request. Without this, uploads on postback would not
            // reach this control.
            mod_singleFileUpload1.eh_fileUploaded += new EventHandler(mod_singleFileUpload1_eh_fileUploaded);
        }

        /// <summary>
        /// Restituisce path icona in base al nome file...
        /// </summary>
        /// <param name="nome"></param>
        /// <returns></returns>
        public string imgFromName(object nome)
        {
            // Kept when nome is null or has no dot: LastIndexOf returns -1, Substring throws, and
            // the catch leaves "undef.png".
            string file = "undef.png";
            string ext = "";
            int posExtDot = -1;
            try
            {
                ext = nome.ToString();
                // Example: "Report.PDF" gives ".PDF"; stripping the dot and lowering the case
                // gives "pdf", which maps to "pdf.png". Only the part after the last dot counts,
                // so "a.tar.gz" maps as "gz".
                posExtDot = ext.LastIndexOf(".");
                // preservo punto estens
                ext = ext.Substring(posExtDot, ext.Length - posExtDot).Replace(".", "").ToLower();
                switch (ext)
                {
                    case "jpg":
                    case "png":
                    case "tif":
                    case "gif":
                        ext = "image";
                        break;

                    case "txt":
                    case "doc":
                    case "rtf":
                    case "docx":
                    case "odt":
                    case "xls":
                    case "xlsx":
                    case "ods":
                    case "ppt":
                    case "pptx":
                    case "odx":
                        ext = "office";
                        break;

                    case "zip":
                    case "rar":
                    case "7zip":
                    case "gz":
                    case "tgz":
                        ext = "compress";
                        break;

                    case "avi":
                    case "divx":
                    case "xvid":
                        ext = "video";
                        break;

                    case "eml":
                    case "msg":
                        ext = "email";
                        break;

                    case "exe":
                    case "msi":
                        ext = "program";
                        break;

                    case "pdf":
                    case "eps":
                        ext = "pdf";
                        break;

                    // Unlisted extensions get "unknown.png", which differs from "undef.png" used
                    // for names without a dot.
                    default:
                        ext = "unknown";
                        break;

                }
                file = string.Format("{0}.png", ext);
            }
            catch
            { }
            // Returns an app-relative path with backslashes, such as "~\images\pdf.png".
            return string.Format("~\\images\\{0}", file);
        }

        /// <summary>
        /// Formatta la stringa con gli argomenti indicati e riduce le doppie / a una sola
        /// </summary>
        /// <param name="stringFormat"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public string accoda(object stringFormat, object[] args)
        {
            return string.Format(stringFormat.ToString(), args).Replace("//", "/");
        }

        /// <summary>
        /// Restituisce path corretto per redirect da web REMOTO a server locale
        /// </summary>
        /// <param name="fullPath"></param>
        /// <param name="httpMode"></param>
        /// <returns></returns>
        public string filePath(object fullPath, object httpMode)
        {
            // When httpMode is true, fullPath is returned unchanged. When false, Server.MapPath
            // turns it into a physical server path. A null httpMode converts to false.
            string answ = "";
            // decodifico modalità...
            if (Convert.ToBoolean(httpMode))
            {
                answ = fullPath.ToString();
            }
            else
            {
                answ = Server.MapPath(fullPath.ToString());
            }
            return answ;
        }

        /// <summary>
        /// setta qtà record da visualizzare nella gridview
        /// </summary>
        public int pageSize
        {
            set
            {
                grView.PageSize = value;
            }
        }

        /// <summary>
        /// Esegue il riaggiornamento dal DB della gridview in oggetto
        /// </summary>
        public void doUpdate()
        {
            try
            {
                // Bind errors are logged and swallowed, so callers never see them.
                grView.DataBind();
            }
            catch (Exception exc)
            {
                lg.ErrorException("errore aggiornamento elenco documenti", exc);
            }
        }

        /// <summary>
        /// Mosra stringa accorciata
        /// </summary>
        /// <param name="_strOrig"></param>
        /// <param name="_maxChar"></param>
        /// <param name="_lastChar"></param>
        /// <returns></returns>
        public string shortMe(object _strOrig, object _maxChar, object _lastChar)
        {
            // Texts no longer than maxChar are returned unchanged.
            string answ = _strOrig.ToString();
            int maxChar = Convert.ToInt32(_maxChar);
            int lastChar = Convert.ToInt32(_lastChar);
            // se supera maxChar accorcio: prendo i primi caratteri + "..." + ultimi lastChar
            if (answ.Length > maxChar)
            {
                // Example: a 16-character text with maxChar 10 and lastChar 3 becomes the first 7
                // characters + "..." + the last 3, 13 characters in all. Requires lastChar <=
                // maxChar.
                answ = answ.Substring(0, maxChar - lastChar) + "..." + answ.Substring(answ.Length - lastChar);
            }
            return answ;
        }

        #region gestione eventi legati a CASUAS moduli

        /// <summary>
        /// The file is moved to the user's temp area using idxFileEdit, which was set when the row
        /// entered edit mode, before updateFile stores the new path. ods_Updated then moves it from
        /// temp to its final place, so the two moves must stay paired.
        /// </summary>
        protected void ods_Updating(object sender, ObjectDataSourceMethodEventArgs e)
        {
            // recupero parametri...
            e.InputParameters["userId"] = LantaRel.utils.obj.currUserAD;
            // spezzo la commessa...
            string jCommessa = e.InputParameters["Commessa"].ToString();
            // Commessa arrives as "number-year" and is split at the first '-': "123-45" gives
            // "123" and "45". Without a '-', IndexOf returns -1 and Substring throws.
            e.InputParameters["NumeroCommessa"] = jCommessa.Substring(0, jCommessa.IndexOf("-"));
            e.InputParameters["AnnoCommessa"] = jCommessa.Substring(jCommessa.IndexOf("-") + 1);
            // elimino parametro "giuntura"..
            e.InputParameters.Remove("Commessa");

            // Commessa was removed above because ObjectDataSource matches the update method by
            // parameter names; the two split fields replace it.
            string fase = e.InputParameters["Fase"].ToString();
            string fonte = e.InputParameters["Fonte"].ToString();
            string inOut = e.InputParameters["InOut"].ToString();
            string oggetto = e.InputParameters["Oggetto"].ToString();
            bool isRed = Convert.ToBoolean(e.InputParameters["isRed"]);
            int idxFile = -1;
            try
            {
                // Stays -1 when Original_idxFile is missing or not numeric.
                idxFile = Convert.ToInt32(e.InputParameters["Original_idxFile"]);
            }
            catch
            { }

            // creo classe DOCs...
            docMetaDataSet docMeta = WebShipUtils.mng.docMetaFromIdxFile(idxFile);
            docMeta.commessa = jCommessa;
            docMeta.fase = fase;
            docMeta.fonte = fonte;
            docMeta.InOut = inOut;
            docMeta.oggetto = oggetto;
            docMeta.isRed = isRed;

            // creo path finale in base a parametri, controllando se RED
            string percorso = WebShipUtils.path(docMeta);
            // RED documents are placed under archiveDirRed and all others under archiveDir, both
            // read from configuration, followed by the tail built by WebShipUtils.path.
            if (isRed)
            {
                percorso = string.Format("{0}{1}", LantaRel.utils.obj.confReadString("archiveDirRed"), percorso);
            }
            else
            {
                percorso = string.Format("{0}{1}", LantaRel.utils.obj.confReadString("archiveDir"), percorso);
            }

            // muovo il file da percorso attuale all'area temporanea utente
            LantaRel.fileMover.obj.muoviFile(
                WebShipUtils.pathFromIdxFile(WebShipUtils.mng.idxFileEdit), 
                WebShipUtils.mng.UserTempPath, 
                WebShipUtils.nomeFileFullFromIdxFile(WebShipUtils.mng.idxFileEdit), 
                WebShipUtils.nomeFileFromIdxFile(WebShipUtils.mng.idxFileEdit), 
                true);

            // update file
            LantaRel.utils.obj.taDoc.updateFile(idxFile, LantaRel.utils.obj.currUserAD, WebShipUtils.nomeFileFromIdxFile(idxFile), percorso);
        }

        protected void grView_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // setta selezionato la riga di edit...
            grView.SelectedIndex = e.NewEditIndex;

            // nascondo pannellino a dx del form
            pnlRTUpdate.CssClass = "rltUpdate";

            // recupero path completo e nome file
            WebShipUtils.mng.idxFileEdit = Convert.ToInt32(grView.SelectedDataKey["idxFile"]);

            // mostro pannello upload temp...
            showHideEditRecord(true);
        }

        /// <summary>
        /// Leaves edit mode: clears the selection and disables the upload and tag editing.
        /// </summary>
        protected void grView_RowUpdated(object sender, GridViewUpdatedEventArgs e)
        {
            // setta deselezionato la riga di edit...
            grView.SelectedIndex = -1;

            // nascondo pannellino a dx del form
            pnlRTUpdate.CssClass = "rltDisabled";

            // nascondo pannello upload temp...
            showHideEditRecord(false);
        }

        /// <summary>
        /// Same reset as after an update, so a cancelled edit leaves no row selected.
        /// </summary>
        protected void grView_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // setta deselezionato la riga di edit...
            grView.SelectedIndex = -1;

            // nascondo pannellino a dx del form
            pnlRTUpdate.CssClass = "rltDisabled";

            // nascondo pannello upload temp...
            showHideEditRecord(false);
        }

        private void showHideEditRecord(bool show)
        {
            // mostro/nascondo pannellino upload file...
            mod_singleFileUpload1.btnEnabled = show;
            // mostro/nascondo gegiglio selezione tags...
            cblTags.Visible = show;
            // sel TAG x record corrente...
            if (show)
            {
                docMetaDataSet rSel = WebShipUtils.mng.docMetaFromIdxFile(WebShipUtils.mng.idxFileEdit);
                // The list is bound before items are marked; binding afterwards would discard the
                // marks. Tags that are not in the list are skipped.
                cblTags.DataBind();
                if (rSel.tags.Count > 0)
                {
                    foreach (string tag in rSel.tags)
                    {
                        ListItem item = cblTags.Items.FindByValue(tag);
                        if (item != null)
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only reachable while a row is being edited, since the upload button is enabled only by
        /// showHideEditRecord(true). EditIndex is copied to SelectedIndex so that SelectedDataKey
        /// reads that row.
        /// </summary>
        void mod_singleFileUpload1_eh_fileUploaded(object sender, EventArgs e)
        {
            // setta selezionato la riga di edit...
            grView.SelectedIndex = grView.EditIndex;
            // recupero path completo e nome file
            WebShipUtils.mng.idxFileEdit = Convert.ToInt32(grView.SelectedDataKey["idxFile"]);
            // aggiorno file DB temporaneo
            string newFile = mod_singleFileUpload1.newFileName;
            // Only the new file name is passed; the record is identified by idxFileEdit, set just
            // above.
            WebShipUtils.mng.aggiornaFileArchiviato(newFile);
            // rebind
            grView.DataBind();
        }

        /// <summary>
        /// Replaces the document's tags: all links for idxFileEdit are deleted, then each checked
        /// item is inserted again. Item values must be integer tag ids.
        /// </summary>
        protected void cblTags_SelectedIndexChanged(object sender, EventArgs e)
        {
            // elimino vecchi TAG
            LantaRel.utils.obj.taTags2Doc.deleteByIdxFile(WebShipUtils.mng.idxFileEdit);
            // aggiungo quelli attuali...
            foreach (ListItem elem in cblTags.Items)
            {
                if (elem.Selected)
                {
                    // inserisco TAG selezionato
                    try
                    {
                        // Each insert fails on its own, so one bad value does not stop the
                        // remaining tags.
                        LantaRel.utils.obj.taTags2Doc.Insert(WebShipUtils.mng.idxFileEdit, Convert.ToInt32(elem.Value));
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Esegue controllo in base a utente corrente e proprietà file (RED/ORD) per mostrare/nascondere button modifica record
        /// </summary>
        /// <param name="_idxFile"></param>
        /// <returns></returns>
        public bool showEditButton(object _idxFile)
        {
            bool answ = false;
            int idxFile = 0;
            try
            {
                idxFile = Convert.ToInt32(_idxFile);
            }
            catch
            { }
            // A non-numeric or non-positive id gives false.
            if (idxFile > 0)
            {
                // se il redattore del file risulta il solo utente corrente posso fare edit
                if (WebShipUtils.redattoreFromIdxFile(idxFile) == LantaRel.utils.obj.currUserNomeCognome)
                {
                    answ = true;
                }
                else
                {
                    // verifico se file RED o ORD...
                    if (WebShipUtils.isRedFromIdxFile(idxFile))
                    {
                        answ = WebShipUtils.mng.userIsPowerUserRed;
                    }
                    else
                    {
                        answ = WebShipUtils.mng.userIsPowerUser;
                    }
                }
            }
            return answ;
        }

        /// <summary>
        /// Formatta un numero protocollo come "numero-anno" direttamente dalla coppia di parametri...
        /// </summary>
        /// <param name="numero"></param>
        /// <param name="anno"></param>
        /// <returns></returns>
        public string nrProtoAnno(object numero, object anno)
        {
            // Inverse of the split in ods_Updating: "123" and "45" give "123-45".
            return string.Format("{0}-{1}", numero, anno);
        }

        protected void imgSvuota_Click(object sender, EventArgs e)
        {
            ImageButton control = (ImageButton)sender;
            int idxFile = 0;
            try
            {
                // CommandArgument must hold the row's idxFile. If it is not numeric, idxFile stays
                // 0 and is still passed on.
                idxFile = Convert.ToInt32(control.CommandArgument);
            }
            catch
            { }

            // elimino...
            WebShipUtils.mng.deleteRecordAndFile(idxFile);

            // nascondo pannellino a dx del form
            pnlRTUpdate.CssClass = "rltDisabled";

            // nascondo pannello upload temp...
            showHideEditRecord(false);

            // setta deselezionato la riga di edit...
            grView.EditIndex = -1;
            // EditIndex and SelectedIndex are cleared before DataBind so the grid does not reopen
            // the removed row.
            grView.SelectedIndex = -1;
            grView.DataBind();
        }

        /// <summary>
        /// Runs after the update is stored and moves the file from the user's temp area to the path
        /// given for idxFileEdit. The two name arguments are swapped compared with the move in
        /// ods_Updating.
        /// </summary>
        protected void ods_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            // muovo il file da percorso temp a percorso idxFile
             LantaRel.fileMover.obj.muoviFile(
                WebShipUtils.mng.UserTempPath, 
                WebShipUtils.pathFromIdxFile(WebShipUtils.mng.idxFileEdit), 
                WebShipUtils.nomeFileFromIdxFile(WebShipUtils.mng.idxFileEdit), 
                WebShipUtils.nomeFileFullFromIdxFile(WebShipUtils.mng.idxFileEdit), 
                true);
        }

        #endregion
    }
}
