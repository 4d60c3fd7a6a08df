/*
 * Handles AjaxFileUpload completion. It saves the uploaded file under the user's temp path, logs
 * its size and raises eh_fileCaricato for listeners. Failures are logged and rethrown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AjaxControlToolkit;
using NLog;

namespace MELVIVAN.WebUserControls
{
    using TELRIBEX;
    public partial class mod_fileUpload : System.Web.UI.UserControl
    {
        /// <summary>
        /// EventHandler CHIAMATO al termine del caricamento di un file
        /// </summary>
        public event EventHandler eh_fileCaricato;

        /// <summary>
        /// Assigned in Page_Load, so it stays null until the control has loaded.
        /// </summary>
        protected NLog.Logger lg;

        protected void Page_Load(object sender, EventArgs e)
        {
            lg = NLog.LogManager.GetCurrentClassLogger();
        }

        protected void fileUpload_UploadComplete(object sender, AjaxFileUploadEventArgs e)
        {
            string basePath = WebShipUtils.mng.UserTempPath;
            try
            {
                // An empty temp path skips both the save and the event without raising an error.
                if (basePath != "")
                // carico nella directory upload
                {
                    // GetFileName drops any directory part of the client-supplied name, so the
                    // file lands directly in the temp folder.
                    basePath = string.Format("{0}/{1}", basePath, System.IO.Path.GetFileName(e.FileName));
                    fileUpload.SaveAs(MapPath(basePath));
                    // Logs the size in KB with one decimal: 2048 bytes logs as 2.0.
                    lg.Info("salvato file: {0}, {1:#.0} Kb", basePath, e.FileSize / 1024.00);
                    // Raised only after SaveAs has succeeded.
                    if (eh_fileCaricato != null)
                    {
                        // invocazione evento con gli argomenti richiesti...
                        eh_fileCaricato(this, new EventArgs());
                    }
                }
            }
            catch (Exception exc)
            {
                // il caricamento non è riuscito: l'errore va al client
                lg.ErrorException("errore salvataggio", exc);
                // The bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
