/*
 * Single-file upload control. The async upload handler is attached on every load. An uploaded file
 * is saved into the scratch folder under its own name, that name is kept in session for this
 * control instance, and eh_fileUploaded is then raised.
 */
using System;
using System.IO;
using System.Web.UI;
using AjaxControlToolkit;
using LantaRel;

namespace TELRIBEX.WebUserControls
{
    public partial class mod_singleFileUpload : System.Web.UI.UserControl
    {

		protected void Page_Load(object sender, EventArgs e)
        {
        	// Event subscriptions do not survive between requests, so the handler must be attached
        	// again on each load.
        	fileUplAsync.UploadedComplete += new EventHandler<AsyncFileUploadEventArgs>(fileUplAsync_UploadedComplete);
        }

		#region proprietà pubbliche

		/// <summary>
		/// Read from tempUplDir when the control is created. tempArea can replace it before an
		/// upload is saved.
		/// </summary>
		protected string scratchArea = utils.obj.confReadString("tempUplDir");

		public string btnText {
			set {btnShowSostFile.Text = value;}
		}

		public bool btnEnabled {
			set {btnShowSostFile.Enabled = value;}
		}

		public string tempArea {
			get{return scratchArea;}
			set{scratchArea = value;
		}
		}

		public string newFileName {
			get {
				string filename = "";
				try {
					// The session key includes UniqueID, so several instances on one page keep
					// separate file names.
					filename = utils.obj.StringSessionObj(string.Format("{0}_newFileName",this.UniqueID));
				} catch {
				}
				return filename;
			}
			set {
				utils.obj.setSessionVal(string.Format("{0}_newFileName",this.UniqueID), value);
			}
		}
		#endregion 



        void fileUplAsync_UploadedComplete(object sender, AsyncFileUploadEventArgs e)
        {
			// aggiorna scratch area
			if (fileUplAsync.HasFile) {
				string nomeCaricato = Path.GetFileName(fileUplAsync.PostedFile.FileName);
				// Path.GetFileName drops any client folder from the name. Names made only of dots,
				// such as "." or "..", are rejected and nothing is saved, but eh_fileUploaded is
				// still raised.
				if (!string.IsNullOrEmpty(nomeCaricato) && nomeCaricato.Trim('.').Length > 0) {
					newFileName = nomeCaricato;
					fileUplAsync.SaveAs(MapPath(scratchArea + @"\" + newFileName));
				}
			}
			//esegue evento
            if (eh_fileUploaded != null) {eh_fileUploaded(this, new EventArgs());}
        }

        public event EventHandler eh_fileUploaded;
    }
}
