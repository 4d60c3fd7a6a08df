/*
 * User control hosting one mod_inputDati instance; its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TELRIBEX.WebUserControls
{
    public partial class mod_gestioneDati : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
