/*
 * Test page for the single-file upload control. It points the control at the user's temp folder,
 * shows the uploaded file's name when eh_fileUploaded fires, and writes the result of
 * shrinkString("0123456789", 9) to lblTest.
 */
namespace TELRIBEX
{
    using System;

    public class test : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager src;
        protected System.Web.UI.UpdatePanel upd;
        protected TELRIBEX.WebUserControls.mod_singleFileUpload mod_singleFileUpload1;
        protected System.Web.UI.WebControls.Label lblOut;
        protected System.Web.UI.WebControls.Label lblTest;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The target folder and the handler are set on every load, so both are in place before
            // the control raises its upload event on a postback.
            this.mod_singleFileUpload1.tempArea = WebShipUtils.mng.UserTempPath;
            this.mod_singleFileUpload1.eh_fileUploaded += new EventHandler(this.mod_singleFileUpload1_eh_fileUploaded);
            this.lblTest.Text = LantaRel.utils.shrinkString("0123456789", 9);
        }

        private void mod_singleFileUpload1_eh_fileUploaded(object sender, EventArgs e)
        {
            this.lblOut.Text = string.Format("file Caricato! nome: {0}", this.mod_singleFileUpload1.newFileName);
        }
    }
}
