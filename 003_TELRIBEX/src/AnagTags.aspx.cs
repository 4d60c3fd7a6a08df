/*
 * Page code-behind whose load handler does nothing; the page's work lies in its mod_anagTags1 user
 * control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace TELRIBEX
{
    public partial class AnagTags : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
