/*
 * Lists the files in the current user's temporary folder (WebShipUtils.mng.UserTempPath) in a grid
 * where rows are picked by their chkSelect checkbox. The picked files can be deleted there, or
 * archived by spostaTempSel into a folder built from WebShipUtils.mng.currMetaData. downloadLink
 * and imgFromName give the grid templates a file path and an icon for each name. Each action ends
 * by rebinding the grid so it matches the folder again.
 */
namespace TELRIBEX.WebUserControls
{
    using LantaRel;
    using NLog;
    using System;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class mod_myTempFile : System.Web.UI.UserControl
    {
        protected Logger lg;
        protected GridView grView;
        protected ObjectDataSource ods;

        /// <summary>
        /// Passes the temp folder to fileMover.checkDir before the grid is bound. doUpdate relies
        /// on this order.
        /// </summary>
        private void checkDirUpload()
        {
            fileMover.checkDir(WebShipUtils.mng.UserTempPath);
        }

        public void doUpdate()
        {
            this.checkDirUpload();
            this.grView.DataBind();
        }

        public string downloadLink(object nome)
        {
            string dl = "";
            try
            {
                dl = string.Format("{0}\\{1}", WebShipUtils.mng.UserTempPath, nome);
            }
            catch
            {
            }
            return dl;
        }

        /// <summary>
        /// Backed by the session key "editMyDocsMetadata". The setter rebinds the grid so templates
        /// reading the flag change at once.
        /// </summary>
        public bool editMode
        {
            get
            {
                return utils.obj.BoolSessionObj("editMyDocsMetadata");
            }
            set
            {
                utils.obj.setSessionVal("editMyDocsMetadata", value);
                this.grView.DataBind();
            }
        }

        /// <summary>
        /// Maps a file name to an icon under ~\images by its last extension, lowered first:
        /// "a.tar.gz" gives "compress.png", and "A.JPG" gives "image.png".
        /// </summary>
        public string imgFromName(object nome)
        {
            string imgName = "undef.png";
            string estensione = "";
            int punto = -1;
            try
            {
                estensione = nome.ToString();
                // A name with no dot gives -1, and Substring(-1, ...) throws, so the catch leaves
                // "undef.png". A name ending in "." gives an empty extension and "unknown.png". A
                // null name also ends in the catch.
                punto = estensione.LastIndexOf(".");
                estensione = estensione.Substring(punto, estensione.Length - punto).Replace(".", "").ToLower();
                switch (estensione)
                {
                    case "jpg":
                    case "png":
                    case "tif":
                    case "gif":
                        estensione = "image";
                        break;

                    case "doc":
                    case "txt":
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
                imgName = string.Format("{0}.png", estensione);
            }
            catch
            {
            }
            // The result is always under ~\images, even when the mapping failed.
            return string.Format("~\\images\\{0}", imgName);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.lg = LogManager.GetCurrentClassLogger();
            // The grid is loaded only on the first request. On later postbacks it keeps its rows
            // until an action rebinds it.
            if (!base.Page.IsPostBack)
            {
                this.doUpdate();
            }
        }

        protected void btnDeleteSel_Click(object sender, EventArgs e)
        {
            string nome="";
            // GridView.Rows holds only the rows of the page being shown, so checked rows on other
            // pages are not affected. The file name is the hlNome link text, so that text must be
            // the exact file name.
            foreach (GridViewRow row in this.grView.Rows)
            {
                if (((CheckBox)row.FindControl("chkSelect")).Checked)
                {
                    nome = ((HyperLink)row.FindControl("hlNome")).Text;
                    fileMover.obj.eliminaFile(WebShipUtils.mng.UserTempPath, nome);
                }
            }
            this.grView.DataBind();
        }

        protected void btnSelAll_Click(object sender, EventArgs e)
        {
            // The sender is the select-all checkbox itself. Its tooltip is switched to describe
            // the next click.
            CheckBox chk = (CheckBox)sender;
            bool isChecked = chk.Checked;
            if (!isChecked)
            {
                chk.ToolTip = "Seleziona tutti";
            }
            else
            {
                chk.ToolTip = "Deseleziona tutti";
            }
            // Every visible row gets the same state, and there is no rebind, so the ticks stay for
            // the next action.
            foreach (GridViewRow row in this.grView.Rows)
            {
                ((CheckBox)row.FindControl("chkSelect")).Checked = isChecked;
            }
        }

        /// <summary>
        /// An empty metadata path moves no files, but the grid is still rebound.
        /// </summary>
        public bool spostaTempSel()
        {
            bool res = false;
            docMetaDataSet MetaD = WebShipUtils.mng.currMetaData;
            string PathIncomplete = MetaD.path;
            if (PathIncomplete != "")
            {
                string baseDir = "";
                if (!MetaD.isRed)
                {
                    // Red documents go under "archiveDirRed" and all others under "archiveDir".
                    baseDir = utils.obj.confReadString("archiveDir");
                }
                else
                {
                    baseDir = utils.obj.confReadString("archiveDirRed");
                }
                // A plain concatenation: a baseDir of "D:\arch\" and a path of "X\Y" give
                // "D:\arch\X\Y". The separator must come from one of the two parts.
                string PathCompeto = string.Format("{0}{1}", baseDir, MetaD.path);
                fileMover.checkDir(PathCompeto);
                string nome = "";
                // The user's full name is read once and passed to archiviaFile for each checked
                // file.
                string nomeCompleto = utils.obj.currUserNomeCognome;
                foreach (GridViewRow row in this.grView.Rows)
                {
                    if (((CheckBox)row.FindControl("chkSelect")).Checked)
                    {
                        nome = ((HyperLink)row.FindControl("hlNome")).Text;
                        WebShipUtils.archiviaFile(MetaD, WebShipUtils.mng.UserTempPath, PathCompeto, nome, nomeCompleto);
                    }
                }
            }
            WebShipUtils.dateIsOk(DateTime.Now);
            this.grView.DataBind();
            return res;
        }
    }
}
