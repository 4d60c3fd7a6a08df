/*
 * Saves one file received by an asynchronous upload control into a folder and then notifies the
 * hosting page. Page_Load attaches the completion handler on every request. When an upload
 * completes, the handler saves the file under its client-side name inside scratchArea and records
 * that name in session through newFileName. It then raises eh_fileUploaded. Setter-only properties
 * let the host change the button's text and enabled look, and the folder.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MELVIVAN.WebUserControls
{
    public partial class mod_singleFileUpload : System.Web.UI.UserControl
    {
        /// <summary>
        /// Default folder for uploaded files: the configured upload folder, a virtual path, since it
        /// is passed through MapPath with a backslash and the file name appended.
        /// </summary>
        protected string scratchArea = LantaRel.utils.obj.confReadString("tempUplDir");

        protected void Page_Load(object sender, EventArgs e)
        {
            // Control instances are rebuilt on each request, so the subscription must be repeated
            // here or UploadedComplete would not reach this handler.
            fileUplAsync.UploadedComplete += new EventHandler<AjaxControlToolkit.AsyncFileUploadEventArgs>(fileUplAsync_UploadedComplete);
        }

        private void fileUplAsync_UploadedComplete(object sender, AjaxControlToolkit.AsyncFileUploadEventArgs e)
        {
            if (fileUplAsync.HasFile)
            {
                // GetFileName drops any directory part sent by the browser, so "C:\docs\a.pdf" is
                // saved and recorded as "a.pdf".
                newFileName = Path.GetFileName(fileUplAsync.PostedFile.FileName);
                fileUplAsync.SaveAs(MapPath(scratchArea + "\\" + newFileName));
            }

            // The event is raised even when HasFile is false, and newFileName then keeps whatever
            // value the session already held.
            if (eh_fileUploaded != null)
            {
                eh_fileUploaded(this, new EventArgs());
            }
        }

        public string btnText
        {
            set
            {
                btnShowSostFile.Text = value;
            }
        }

        public bool btnEnabled
        {
            set
            {
                btnShowSostFile.Enabled = value;
                // Enabled shows the button bold at 16pt; disabled shrinks it to 2pt without bold.
                if (value)
                {
                    btnShowSostFile.Font.Bold = true;
                    btnShowSostFile.Font.Size = new FontUnit(16);
                }
                else
                {
                    btnShowSostFile.Font.Bold = false;
                    btnShowSostFile.Font.Size = new FontUnit(2);
                }
            }
        }

        public string tempArea
        {
            get
            {
                return scratchArea;
            }
            set
            {
                scratchArea = value;
            }
        }

        public string newFileName
        {
            get
            {
                string retval = "";
                try
                {
                    // The key includes UniqueID, so two upload controls on one page keep separate
                    // names, e.g. "ctl00$up1_newFileName"; any failure while reading returns an
                    // empty string.
                    retval = LantaRel.utils.obj.StringSessionObj(string.Format("{0}_newFileName", this.UniqueID));
                }
                catch { }
                return retval;
            }

            set
            {
                LantaRel.utils.obj.setSessionVal(string.Format("{0}_newFileName", this.UniqueID), value);
            }
        }

        public event EventHandler eh_fileUploaded;
    }
}
