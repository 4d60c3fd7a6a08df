/*
 * Page hosting the mod_admin control, with no logic of its own.
 */
namespace TELRIBEX
{
    using System;

    public class Admin : System.Web.UI.Page
    {
        protected WebUserControls.mod_admin mod_admin1;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
