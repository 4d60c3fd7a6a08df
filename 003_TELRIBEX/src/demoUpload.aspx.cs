using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TELRIBEX
{
    public partial class demoUpload : System.Web.UI.Page
    {
        /// <summary>
        /// No page logic; the content comes from markup.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
