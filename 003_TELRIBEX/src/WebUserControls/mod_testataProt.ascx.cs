/*
 * Protocol header control whose date box defaults to today on the first load. A checkbox switches
 * its own caption and the protocol-number label between archive-only mode and protocol mode.
 */
namespace TELRIBEX.WebUserControls
{
    using System;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;

    public class mod_testataProt : System.Web.UI.UserControl
    {
        protected HtmlGenericControl _RadioButtons;
        protected CheckBox chkDoProtocol;
        protected TextBox txtDataProt;
        protected CalendarExtender ceDataProt;
        protected Label lblNumProt;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the first request, so a date the user typed is kept across postbacks.
            if (!base.Page.IsPostBack)
            {
                this.txtDataProt.Text = DateTime.Now.ToShortDateString();
                this.setNumProt();
            }
        }

        protected void setNumProt()
        {
            if (!this.chkDoProtocol.Checked)
            {
                this.chkDoProtocol.Text = "solo archivio";
                this.lblNumProt.Text = " - ";
            }
            else
            {
                this.chkDoProtocol.Text = "Protocollo";
                this.lblNumProt.Text = "123456-2012";
            }
        }

        protected void chkDoProtocol_CheckedChanged(object sender, EventArgs e)
        {
            this.setNumProt();
        }
    }
}
