/*
 * Lists the files in the current user's temporary folder in grView and lets the user tick rows,
 * then delete the ticked files or archive them under the current metadata. doUpdate makes sure the
 * folder exists before each bind. Each row's selection is read from its chkSelect checkbox, and
 * its file name from the text of its hlNome link. imgFromName and downloadLink are public helpers
 * that return a per-row icon path and file path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using NLog;
using LantaRel;


namespace MELVIVAN.WebUserControls
{
    using TELRIBEX;
    public partial class mod_myTempFile : System.Web.UI.UserControl
    {
        protected Logger lg;

        protected void Page_Load(object sender, EventArgs e)
        {
            lg = LogManager.GetCurrentClassLogger();
            if (!IsPostBack)
            {
                doUpdate();
            }
        }

        private void checkDirUpload()
        //verifica l'esistenza della cartella x l'utente corrente soprattutto per i nuovi account
        {
            fileMover.checkDir(WebShipUtils.mng.UserTempPath);
        }

        /// <summary>
        /// Header checkbox: copies its own state to every row's chkSelect and switches its tooltip
        /// to the opposite action.
        /// </summary>
        protected void btnSelAll_Click(object sender, EventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            bool selSTate = check.Checked;
            if (selSTate == false)
            {
                check.ToolTip = "Seleziona tutti";
            }
            else
            {
                check.ToolTip = "Deseleziona tutti";
            }

            foreach (GridViewRow row in grView.Rows)
            {
                CheckBox chk = (CheckBox)row.FindControl("chkSelect");
                chk.Checked = selSTate;
            }

        }

        /// <summary>
        /// Makes sure the user's folder exists before binding, which matters for a new account that
        /// has no folder yet.
        /// </summary>
        public void doUpdate()
        {
            checkDirUpload();
            grView.DataBind();
        }

        /// <summary>
        /// Stored in session; setting it rebinds the grid at once.
        /// </summary>
        public bool editMode {
            get { return utils.obj.BoolSessionObj("editMyDocsMetadata"); }
            set { 
                utils.obj.setSessionVal("editMyDocsMetadata",value);
                grView.DataBind();
            }
        }

        /// <summary>
        /// Joins the temp folder and the name with a backslash. If reading the folder throws, it
        /// returns an empty string.
        /// </summary>
        public string downloadLink(object nome) {
            String answ = "";
            try
            {
                answ = String.Format("{0}\\{1}", WebShipUtils.mng.UserTempPath, nome );
            }
            catch { }
            return answ ;
        }

        /// <summary>
        /// Maps the extension to an icon under ~\images. For example, "Report.DOCX" gives
        /// office.png, and any unlisted extension gives unknown.png. A name with no dot makes
        /// Substring throw with index -1, and a null name throws as well; both return undef.png.
        /// </summary>
        public string imgFromName(object nome)
        {
            string imgName = "undef.png";
            string estensione = "";
            int ind = -1;
            try
            {
                estensione = nome.ToString();
                ind = estensione.LastIndexOf(".");
                // The extension is lowered first, so "PDF" maps to pdf.
                estensione = estensione.Substring(ind, estensione.Length - ind).Replace(".","").ToLower();
                switch (estensione)
                {
                    case "jpg":
                    case "png":
                    case "tif":
                    case "gif":
                        estensione = "image";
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
                        estensione = "office";
                        break;
                    case "zip":
                    case "rar":
                    case "7zip":
                    case "gz":
                    case "tgz":
                        estensione = "compress";
                        break;
                    case "avi":
                    case "divx":
                    case "xvid":
                        estensione = "video";
                        break;
                    case "eml":
                        estensione = "email";
                        break;
                    case "exe":
                    case "msi":
                        estensione = "program";
                        break;
                    case "pdf":
                    case "eps":
                        estensione = "pdf";
                        break;
                    default:
                        estensione = "unknown";
                        break;
                }
                imgName = String.Format("{0}.png", estensione);
            }
            catch { }
            
            return String.Format("~\\images\\{0}", imgName);
        }


        /// <summary>
        /// Archives each ticked file with the current metadata. The target is archiveDir, or
        /// archiveDirRed when isRed is set, with the metadata path appended, and it is created if
        /// needed before any file is moved. With an empty path nothing is archived, but the grid is
        /// still rebound.
        /// </summary>
        public bool  spostaTempSel() {
            bool answ = false;
            docMetaDataSet currMetaData =  WebShipUtils.mng.currMetaData;
            
            string fileArchivio = currMetaData.path;
            if (fileArchivio != "")
            {
                string archiveBase = "";
                if (!currMetaData.isRed)
                {
                    archiveBase = utils.obj.confReadString("archiveDir");
                }
                else {
                    archiveBase = utils.obj.confReadString("archiveDirRed");
                }
                // Plain concatenation with no separator added, so the configured base and the path
                // must join correctly as they are.
                fileArchivio = String.Format("{0}{1}", archiveBase, currMetaData.path);
                fileMover.checkDir(fileArchivio);
                string fileSorgente = ""; //calcolato all'interno del ciclo
                string utenteCorrente = utils.obj.currUserNomeCognome;
                foreach (GridViewRow row in grView.Rows)
                {
                    CheckBox chk = (CheckBox)row.FindControl("chkSelect");
                    
                    if (chk.Checked)
                    {
                        fileSorgente = ((HyperLink)row.FindControl("hlNome")).Text;
                        WebShipUtils.archiviaFile( currMetaData, WebShipUtils.mng.UserTempPath, fileArchivio, fileSorgente, utenteCorrente);
                    }
                }
                
            }
            WebShipUtils.dateIsOk(DateTime.Now);
            grView.DataBind();
            return answ;
        }

        /// <summary>
        /// Deletes each ticked file from the temp folder by its link text, then rebinds so the
        /// deleted rows disappear.
        /// </summary>
        protected void btnDeleteSel_Click(object sender, EventArgs e)
        {
            string selFilename= "";
            foreach (GridViewRow row in grView.Rows)
            {
                CheckBox chk = (CheckBox)row.FindControl("chkSelect");

                if (chk.Checked)
                {
                    selFilename = ((HyperLink)row.FindControl("hlNome")).Text;
                    fileMover.obj.eliminaFile(WebShipUtils.mng.UserTempPath, selFilename);
                }
            }

            grView.DataBind();
        }
    }
}
