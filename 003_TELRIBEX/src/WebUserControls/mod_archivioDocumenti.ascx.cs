/*
 * Lists archived documents in grView and lets users edit a row's metadata, tags and file. Editing
 * a row stores its idxFile in WebShipUtils.mng.idxFileEdit, and the tag list, the single-file
 * upload and the update handlers then read that value, so grView_RowEditing must run before any of
 * them. An update splits the commessa into number and year and rebuilds the archive path from the
 * edited metadata. It then moves the file into the user's temp area and updates the record, and
 * ods_Updated moves the file on to its new place. The other public members return display strings
 * or flags from object arguments.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using NLog;
using System.Data.Common;
using LantaRel;

namespace TELRIBEX.WebUserControls
{
    public partial class mod_archivioDocumenti : System.Web.UI.UserControl
    {

        protected Logger lg = LogManager.GetCurrentClassLogger();

        public event EventHandler eh_reqEdit;

        protected void Page_Load(object sender, EventArgs e)
        {
            // On first load the tag editor starts hidden, and whether the user may see red
            // documents is cached in session key showRed.
            if (!Page.IsPostBack)
            {
                showHideEditRecord(false);
                bool showRed = WebShipUtils.mng.userCanSeeRed;
                utils.obj.setSessionVal("showRed", showRed);
            }
            // The temp area and the upload handler are set on every request, because the child
            // control is rebuilt each time.
            mod_singleFileUpload1.tempArea = WebShipUtils.mng.UserTempPath;
            mod_singleFileUpload1.eh_fileUploaded += new EventHandler(mod_singleFileUpload1_eh_fileUploaded);
        }

        public string imgFromName(object nome)
        {
            string imgName = "undef.png";
            string ext = "";
            int pos = -1;
            try
            {
                ext = nome.ToString();
                pos = ext.LastIndexOf(".");
                ext = ext.Substring(pos, ext.Length - pos).Replace(".", "").ToLower();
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
                    default:
                        ext = "unknown";
                        break;
                }
                imgName = string.Format("{0}.png", ext);
            }
            catch
            {
               //nulla
            }
            return string.Format("~\\images\\{0}", imgName);
        }

        /// <summary>
        /// Formats with the given arguments, then collapses each '//' to '/': the format 'docs/{0}'
        /// with '/a.pdf' gives 'docs//a.pdf', which becomes 'docs/a.pdf'.
        /// </summary>
        public string accoda(object stringFormat, object[] args)
        {
            return string.Format(stringFormat.ToString(), args).Replace("//", "/");
        }

        public int pageSize
        {
            set
            {
                grView.PageSize = value;
            }
        }

        /// <summary>
        /// When httpMode converts to true the path is returned unchanged; otherwise it is taken as
        /// a virtual path and mapped to a physical path on the server.
        /// </summary>
        public string filePath(object fullPath, object httpMode)
        {
            string fileName = "";
            if (Convert.ToBoolean(httpMode))
            {
                fileName = fullPath.ToString();
            }
            else
            {
                fileName = Server.MapPath(fullPath.ToString());
            }
            return fileName;
        }

        /// <summary>
        /// Rebinding makes grView query its data source again; a failure is logged and not
        /// rethrown, so the page still renders.
        /// </summary>
        public void doUpdate()
        {
            try
            {
                grView.DataBind();
            }
            catch (Exception exc)
            {
                lg.ErrorException("errore aggiornamento elenco documenti", exc);
            }
        }

        /// <summary>
        /// Keeps the first max minus last characters, then '...', then the final 'last' characters:
        /// 'abcdefghij' with max 6 and last 2 gives 'abcd...ij'. The result is three characters
        /// longer than max, and last must not exceed max or Substring throws.
        /// </summary>
        public string shortMe(object _strOrig, object _maxChar, object _lastChar)
        {
            string ret = _strOrig.ToString();
            int max = Convert.ToInt32(_maxChar);
            int last = Convert.ToInt32(_lastChar);
            if (ret.Length > max)
            {
                ret = string.Format("{0}...{1}", ret.Substring(0, max - last), ret.Substring(ret.Length - last));
            }

            return ret;

        }

        protected void ods_Updating(object sender, ObjectDataSourceMethodEventArgs e)
        {

            // The stored userId is always the current user, whatever the grid posted.
            e.InputParameters["userId"] = utils.obj.currUserAD;
            string commessa = e.InputParameters["Commessa"].ToString();
            // Commessa has the form number-year and is split at the first dash: '123-24' gives
            // '123' and '24'. A value with no dash makes IndexOf return -1, and Substring then
            // throws.
            e.InputParameters["NumeroCommessa"] = commessa.Substring(0, commessa.IndexOf("-"));
            e.InputParameters["AnnoCommessa"] = commessa.Substring(commessa.IndexOf("-") + 1);
            e.InputParameters.Remove("Commessa");
            string fase = e.InputParameters["Fase"].ToString();
            string fonte = e.InputParameters["Fonte"].ToString();
            string inOut = e.InputParameters["InOut"].ToString();
            string oggetto = e.InputParameters["Oggetto"].ToString();
            bool isRed = Convert.ToBoolean(e.InputParameters["isRed"]);

            // Stays -1 only when the conversion throws, for example on non-numeric text; a null
            // value converts to 0.
            int idxFile = -1;
            try
            {
                idxFile = Convert.ToInt32(e.InputParameters["Original_idxFile"]);
            }
            catch
            { }
            // The record's metadata is loaded and overwritten with the edited fields, so
            // WebShipUtils.path builds the relative path from the new values.
            docMetaDataSet d = WebShipUtils.mng.docMetaFromIdxFile(idxFile);
            d.commessa = commessa;
            d.fase = fase;
            d.fonte = fonte;
            d.InOut = inOut;
            d.oggetto = oggetto;
            d.isRed = isRed;
            string path = WebShipUtils.path(d);

            // Red documents go under the archiveDirRed root from configuration and all others
            // under archiveDir; the relative path is appended with no separator added.
            if (isRed)
            {
                path = string.Format("{0}{1}", utils.obj.confReadString("archiveDirRed"), path);
            }
            else
            {
                path = string.Format("{0}{1}", utils.obj.confReadString("archiveDir"), path);
            }


            // Moves the edited record's file into the user's temp area before updateFile changes
            // the record; ods_Updated later moves it back out, with directories and names passed
            // in mirrored order. The move uses mng.idxFileEdit, while the record update uses
            // idxFile from the posted keys, so both must name the same row.
            fileMover.obj.muoviFile(WebShipUtils.pathFromIdxFile(WebShipUtils.mng.idxFileEdit), WebShipUtils.mng.UserTempPath, WebShipUtils.nomeFileFullFromIdxFile(WebShipUtils.mng.idxFileEdit), WebShipUtils.nomeFileFromIdxFile(WebShipUtils.mng.idxFileEdit), true);
            utils.obj.taDoc.updateFile(idxFile, utils.obj.currUserAD, WebShipUtils.nomeFileFromIdxFile(idxFile), path);

        }

        /// <summary>
        /// The row is selected first so that SelectedDataKey returns its idxFile, and idxFileEdit
        /// has to be stored before showHideEditRecord loads that record's tags.
        /// </summary>
        protected void grView_RowEditing(object sender, GridViewEditEventArgs e)
        {
            grView.SelectedIndex = e.NewEditIndex;
            pnlRTUpdate.CssClass = "rltUpdate";
            WebShipUtils.mng.idxFileEdit = Convert.ToInt32(grView.SelectedDataKey["idxFile"]);
            showHideEditRecord(true);
        }
        /// <summary>
        /// After a save, and likewise after a cancel, the selection, the row highlight and the tag
        /// editor are cleared.
        /// </summary>
        protected void grView_RowUpdated(object sender, GridViewUpdatedEventArgs e)
        {
            grView.SelectedIndex = -1;
            pnlRTUpdate.CssClass = "";
            showHideEditRecord(false);
        }

        protected void grView_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            grView.SelectedIndex = -1;
            pnlRTUpdate.CssClass = "";
            showHideEditRecord(false);
        }

        /// <summary>
        /// Enables the file upload and shows the tag list only while a row is being edited. The
        /// list is rebound before items are ticked because binding replaces the items; a stored tag
        /// with no matching list value is skipped.
        /// </summary>
        private void showHideEditRecord(bool show)
        {
            mod_singleFileUpload1.btnEnabled = show;
            cblTags.Visible = show;
            if (show)
            { 
                //bind tags
                docMetaDataSet ds = WebShipUtils.mng.docMetaFromIdxFile(WebShipUtils.mng.idxFileEdit);
                cblTags.DataBind();
                if (ds.tags.Count > 0)
                {
                    foreach (string tag in ds.tags)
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
        /// The row under edit becomes selected so its key can be read; the uploaded name then
        /// replaces the archived file of that record, and the grid is rebound to show it.
        /// </summary>
        private void mod_singleFileUpload1_eh_fileUploaded(object sender, EventArgs e)
        {
            grView.SelectedIndex = grView.EditIndex;
            WebShipUtils.mng.idxFileEdit = Convert.ToInt32(grView.SelectedDataKey["idxFile"]);
            string newFileName = mod_singleFileUpload1.newFileName; 
            WebShipUtils.mng.aggiornaFileArchiviato(newFileName);
            grView.DataBind();
        }

        /// <summary>
        /// Each change rewrites the whole tag set: every link of the edited file is deleted, then
        /// one link is inserted per ticked item. A failing insert is swallowed so the remaining
        /// tags are still written.
        /// </summary>
        protected void cblTags_SelectedIndexChanged(object sender, EventArgs e)
        {
            utils.obj.taTags2Doc.deleteByIdxFile(WebShipUtils.mng.idxFileEdit);
            foreach (ListItem li in cblTags.Items)
            {
                if (li.Selected)
                {
                    try
                    {
                        utils.obj.taTags2Doc.Insert(WebShipUtils.mng.idxFileEdit, Convert.ToInt32(li.Value));
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// A value that is not a number, or is not above zero, gives false. Otherwise a user whose
        /// name matches the record's author may always edit; any other user needs the red
        /// power-user right for red documents and the plain power-user right for all other
        /// documents.
        /// </summary>
        public bool showEditButton(object _idxFile)
        {
            bool sw = false;
            int idxFile = 0;
            try
            {
                idxFile = Convert.ToInt32(_idxFile);
            }
            catch
            { }
            if (idxFile > 0)
            {
                //verifica autore: se è mio posso fare tutto... ogni limite è superfluo!
                if (WebShipUtils.redattoreFromIdxFile(idxFile) == utils.obj.currUserNomeCognome)
                {
                    sw = true;
                }
                else if (WebShipUtils.isRedFromIdxFile(idxFile))
                {
                    sw = WebShipUtils.mng.userIsPowerUserRed;
                }
                else
                {
                    sw = WebShipUtils.mng.userIsPowerUser;
                }
            }

            return sw;
        }

        /// <summary>
        /// Joins number and year with a dash: 123 and 24 give '123-24'.
        /// </summary>
        public string nrProtoAnno(object numero, object anno)
        {
            return string.Format("{0}-{1}", numero, anno);
        }

        /// <summary>
        /// The record id comes from the button's CommandArgument, or 0 if it does not convert;
        /// after the record and its file are deleted, the grid leaves edit mode and is rebound.
        /// </summary>
        protected void imgSvuota_Click(object sender, EventArgs e)
        {
            ImageButton btn = (ImageButton)sender;
            int idxFile = 0;
            try
            {
                idxFile = Convert.ToInt32(btn.CommandArgument);
            }
            catch
            {  }

            WebShipUtils.mng.deleteRecordAndFile(idxFile);
            pnlRTUpdate.CssClass = "";
            showHideEditRecord(false);
            grView.EditIndex = -1;
            grView.DataBind();
        }

        /// <summary>
        /// Second half of the move started in ods_Updating: here the user's temp area is the
        /// source.
        /// </summary>
        protected void ods_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            //130509 da temp a new location: non c'è più intermedio
            fileMover.obj.muoviFile(WebShipUtils.mng.UserTempPath, WebShipUtils.pathFromIdxFile(WebShipUtils.mng.idxFileEdit), WebShipUtils.nomeFileFromIdxFile(WebShipUtils.mng.idxFileEdit), WebShipUtils.nomeFileFullFromIdxFile(WebShipUtils.mng.idxFileEdit), true);
        }

    }
}
