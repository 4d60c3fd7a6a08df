/*
 * Menu control with an empty load handler; the class adds no behaviour to its buttons or labels.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LantaRel;
using NLog;

namespace MELVIVAN.WebUserControls
{
    public partial class mod_menu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
