/*
 * Renders a copy-to-clipboard button through client script. The text to copy and the button
 * caption are kept in session under keys built from uid, so each instance keeps its own values
 * across requests.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace TELRIBEX.WebUserControls
{
    public partial class mod_clipboard : System.Web.UI.UserControl
    {
        /// <summary>
        /// UniqueID with '$' turned into '_' and the ctl00_ or ctl01_ prefixes dropped:
        /// 'ctl00$main$clip1' becomes 'main_clip1'.
        /// </summary>
        public string uid
        {
            get
            {
                return this.UniqueID.Replace("$", "_").Replace("ctl00_", "").Replace("ctl01_", "");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            System.Web.UI.ClientScriptManager cs = Page.ClientScript;

            // controllo resource js
            if (!cs.IsClientScriptBlockRegistered(this.GetType(), "clipboard"))
            {
                // The script include is registered once per page under a shared key; the span it
                // opens is closed by the per-instance block.
                string script = "<span><script src=\"Scripts/lmcbutton.js\" type=\"text/javascript\"></script>";
                cs.RegisterClientScriptBlock(this.GetType(), "clipboard", script);
            }

            // controllo risorsa js
            if (!cs.IsClientScriptBlockRegistered(this.GetType(), uid + "_clip"))
            {
                // Each instance registers its own call, keyed by uid. The texts are read from
                // session at this point, so values set after this Page_Load appear only on the
                // next request, and both are JavaScript-encoded for use inside string literals.
                string script = string.Format("<script type='text/javascript'>ShowLMCButton('{0}', '{1}', '', 'Scripts/lmcbutton.swf');</script></span>", HttpUtility.JavaScriptStringEncode(text4copy), HttpUtility.JavaScriptStringEncode(text4btn));
                cs.RegisterClientScriptBlock(this.GetType(), uid + "_clip", script);
            }
        }
 
        public string text4copy
        {
            set
            {
                LantaRel.utils.obj.setSessionVal(string.Format("{0}_text4copy", uid), value);
            }
            get
            {
                return LantaRel.utils.obj.StringSessionObj(string.Format("{0}_text4copy", uid));
            }
        }

        public string text4btn
        {
            set
            {
                LantaRel.utils.obj.setSessionVal(string.Format("{0}_text4btn", uid), value);
            }
            get
            {
                return LantaRel.utils.obj.StringSessionObj(string.Format("{0}_text4btn", uid));
            }
        }

    }
}
