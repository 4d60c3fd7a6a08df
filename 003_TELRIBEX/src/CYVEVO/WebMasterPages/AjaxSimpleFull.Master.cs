/*
 * Master page whose load handler, on every request including postbacks, sets the hosting page's
 * title from the _titoloPagina application setting.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CYVEVO.WebMasterPages
{
    public partial class AjaxSimpleFull : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = ConfigurationManager.AppSettings.Get("_titoloPagina");
        }
    }
}
