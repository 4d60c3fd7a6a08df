/*
 * Code-behind whose load handler is empty; the page only holds a server form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using System.Security.Principal;

namespace MELVIVAN
{
    public partial class demoUpload : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
