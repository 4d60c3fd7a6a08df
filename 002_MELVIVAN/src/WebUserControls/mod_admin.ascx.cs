/*
 * Code-behind for a user control holding two hyperlinks, hlFasi and hlTags, with an empty
 * Page_Load and no server-side behavior.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LantaRel;
using NLog;

namespace MELVIVAN.WebUserControls
{
    public partial class mod_admin : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
