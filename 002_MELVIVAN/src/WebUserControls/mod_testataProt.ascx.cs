/*
 * Protocol header that fills the date with today and switches the number label between a protocol
 * number and archive-only mode, following the checkbox state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MELVIVAN.WebUserControls
{
    public partial class mod_testataProt : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Initial values are set only on the first request, so a date the user typed is not
            // overwritten on postback.
            if (!Page.IsPostBack)
            {
                txtDataProt.Text = DateTime.Now.ToShortDateString();
                setNumProt();
            }
        }

        protected void setNumProt()
        {
            // Both the checkbox caption and the number label change together, and the same method
            // runs on first load and on every checkbox change.
            if (chkDoProtocol.Checked)
            {
                chkDoProtocol.Text = "Protocollo";
                lblNumProt.Text = "123456-2012";
            }
            else
            {
                chkDoProtocol.Text = "solo archivio";
                lblNumProt.Text = " - ";
            }
        }

        protected void chkDoProtocol_CheckedChanged(object sender, EventArgs e)
        {
            setNumProt();
        }
    }
}
