/*
 * Master page that, on every load, sets the content page's title from the _titoloPagina
 * application setting, with the rest of its layout declared in markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

namespace CYVEVO.WebMasterPages
{
    public partial class AjaxSimpleFull : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Title
            Page.Title = ConfigurationManager.AppSettings.Get("_titoloPagina");
        }
    }
}
