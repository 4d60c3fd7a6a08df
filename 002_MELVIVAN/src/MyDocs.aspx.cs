/*
 * Switches between an upload panel and a management view (data entry, path and documents,
 * temporary files). The choice is stored in the session under "showPnlUpdate" so it persists
 * across requests. New data from the input control refreshes the path-and-documents view, and a
 * save request from that view moves the selected temporary files.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LantaRel;

namespace MELVIVAN
{
    public partial class MyDocs : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The first load always opens the upload panel, overwriting any choice left in the
                // session.
                showUpload = true;
                setPnlVisibility();
            }
            mod_inputDati1.eh_newData += new EventHandler(mod_inputDati1_eh_newData);
            mod_pathAndDocs1.eh_reqSalva += new EventHandler(mod_pathAndDocs1_eh_reqSalva);
        }

        private void mod_inputDati1_eh_newData(object sender, EventArgs e)
        {
            mod_pathAndDocs1.updateVisual();
        }

        private void mod_pathAndDocs1_eh_reqSalva(object sender, EventArgs e)
        {
            mod_myTempFile1.spostaTempSel();
        }

        /// <summary>
        /// Mostra il caricamento file oppure metadati, percorso e file temporanei.
        /// </summary>
        private void setPnlVisibility()
        {
            pnlFileUpload.Visible = showUpload;
            pnlInputDati.Visible = !showUpload;
            // The temporary file list is editable only in the management view.
            mod_myTempFile1.editMode = !showUpload;
            mod_pathAndDocs1.Visible = !showUpload;
            mod_myTempFile1.Visible = !showUpload;
        }

        public bool showUpload
        {
            get { return utils.obj.BoolSessionObj("showPnlUpdate"); }
            set { utils.obj.setSessionVal("showPnlUpdate", value); }
        }

        protected void lnkUpload_Click(object sender, EventArgs e)
        {
            showUpload = true;
            setPnlVisibility();
        }

        protected void lnkGestione_Click(object sender, EventArgs e)
        {
            showUpload = false;
            setPnlVisibility();
        }
    }
}
