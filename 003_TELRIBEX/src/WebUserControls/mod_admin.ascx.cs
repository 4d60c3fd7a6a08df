/*
 * User control exposing the hlFasi and hlTags links, with no code-behind logic.
 */
using System;
using LantaRel;

namespace TELRIBEX.WebUserControls
{
    public partial class mod_admin: System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
   }
}
