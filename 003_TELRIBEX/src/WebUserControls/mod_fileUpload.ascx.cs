/*
 * Saves each file that the AjaxFileUpload control finishes receiving into the current user's temp
 * area, logs its size and raises eh_fileCaricato; a failure is logged and rethrown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AjaxControlToolkit;
using LantaRel;
using NLog;

namespace TELRIBEX.WebUserControls
{
    public partial class mod_fileUpload : System.Web.UI.UserControl
    {
        public event EventHandler eh_fileCaricato;
        protected Logger lg;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned here because the upload handler, which runs after load, logs through it.
            lg = LogManager.GetCurrentClassLogger();
        }

        protected void fileUpload_UploadComplete(object sender, AjaxFileUploadEventArgs e)
        {
            string tempArea = WebShipUtils.mng.UserTempPath;
            try
            {
                // With no temp area the file is not saved and no event is raised.
                if (tempArea != "")
                {
                    // GetFileName keeps only the name part of the client's path before it is
                    // joined to the temp folder.
                    tempArea = string.Format("{0}/{1}", tempArea, System.IO.Path.GetFileName(e.FileName));
                    fileUpload.SaveAs(MapPath(tempArea));
                    // Size in Kb with one decimal: 2560 bytes are logged as 2.5.
                    lg.Info("salvato file: {0}, {1:#.0} Kb", tempArea, e.FileSize / 1024.0);
                    if (eh_fileCaricato != null)
                    {
                        eh_fileCaricato.Invoke(this, new EventArgs());
                    }
                }
            }
            catch (Exception exc)
            {
                // il caricamento non è riuscito: l'errore va al client
                lg.ErrorException("errore salvataggio", exc);
                throw;
            }
        }

    }
}
