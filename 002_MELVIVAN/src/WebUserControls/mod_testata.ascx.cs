/*
 * Page header that shows the current user's name and id with the server time, and offers a button
 * that discards the session and reloads the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LantaRel;

namespace MELVIVAN.WebUserControls
{
    public partial class mod_testata : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            lblUser.Text = string.Format("{0} ({1})", utils.obj.currUserCognomeNome, utils.obj.currUserId);
            lblDataOra.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            doFullDataUpdate();
            
        }

        private void doFullDataUpdate()
        {
            // Every session value is cleared, including values other controls keep there, and the
            // redirect to the same URL rebuilds the page from fresh data.
            Session.RemoveAll();
            Response.Redirect(Request.Url.ToString());
        }
    }
}
