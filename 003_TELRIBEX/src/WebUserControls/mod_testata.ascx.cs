/*
 * Header control that shows the current user and server time on every load. Its update button
 * clears the whole session and reloads the same URL, so session-cached values such as the temp
 * path and red access are rebuilt on the next request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LantaRel;

namespace TELRIBEX.WebUserControls
{
    public partial class mod_testata:System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Shows the surname-first name followed by the user id in parentheses.
            lblUser.Text = string.Format("{0} ({1})", utils.obj.currUserCognomeNome, utils.obj.currUserId);
            lblDataOra.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            doFullDataUpdate();
        }

        private void doFullDataUpdate()
        {
            Session.RemoveAll();
            Response.Redirect(Request.Url.ToString());
        }
    }
}
