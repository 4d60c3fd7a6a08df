using System;
using System.Web;
using System.Web.UI;

namespace MELVIVAN
{
    public partial class Menu : System.Web.UI.Page
    {
        /// <summary>
        /// Nessuna logica: la pagina ospita solo il menu.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
