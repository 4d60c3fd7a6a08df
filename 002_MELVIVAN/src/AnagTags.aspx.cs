/*
 * Code-behind for a page whose load handler is empty, so its behaviour lies in the hosted
 * mod_anagTags control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MELVIVAN
{
    public partial class AnagTags : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
