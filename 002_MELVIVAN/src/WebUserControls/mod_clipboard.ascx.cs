/*
 * Renders a copy-to-clipboard button. On load it registers the lmcbutton.js script once per page,
 * then one ShowLMCButton call per control instance, passing the text to copy and the button
 * caption. Both texts are stored in session under keys built from uid. They therefore survive
 * postbacks and must be in session by the time Page_Load builds the script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace MELVIVAN.WebUserControls
{
    public class mod_clipboard : System.Web.UI.UserControl
    {
        /// <summary>
        /// Ottiene l'ID UNIVOCO del control
        /// </summary>
        public string uid
        {
            // For example, UniqueID "ctl00$main$clip1" gives "main_clip1". The result names both
            // the script block and the session keys, so two instances yielding the same uid share
            // them.
            get
            {
                // sostituisco $ con _ e poi elimino 2 stringhe rognose create...
                return this.UniqueID.Replace("$","_").Replace("ctl00_","").Replace("ctl01_","");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ClientScriptManager cs = this.Page.ClientScript;
            // inpoortazione script SOLO una volta per il controllo...
            if (!cs.IsClientScriptBlockRegistered(this.GetType(), "clipboard"))
            {
                // aggiungo linee di codice al controllo...
                string content = "<span><script src=\"Scripts/lmcbutton.js\" type=\"text/javascript\"></script>";
                // The <span> opened in this block is closed by the </span> at the end of the
                // per-instance script below.
                cs.RegisterClientScriptBlock(this.GetType(), "clipboard", content);
            }
            // aggiunta bottone..
            if (!cs.IsClientScriptBlockRegistered(this.GetType(), uid + "_clip"))
            {
                // aggiungo linee di codice al controllo...
                string content = string.Format("<script type='text/javascript'>ShowLMCButton('{0}', '{1}', '', 'Scripts/lmcbutton.swf');</script></span>", HttpUtility.JavaScriptStringEncode(text4copy), HttpUtility.JavaScriptStringEncode(text4btn));
                // Keyed by uid, so each instance registers its own button call once. Both texts
                // are JavaScript-string encoded so that quotes in them cannot end the literal.
                cs.RegisterClientScriptBlock(this.GetType(), uid + "_clip", content);
            }
        }

        public string text4copy
        {
            get
            {
                // The session key is uid plus "_text4copy", and the value is shared by every page
                // in the session where a control yields this uid.
                return LantaRel.utils.obj.StringSessionObj(string.Format("{0}_text4copy", uid));
            }
            set
            {
                LantaRel.utils.obj.setSessionVal(string.Format("{0}_text4copy", uid), value);
            }
        }

        public string text4btn
        {
            get
            {
                return LantaRel.utils.obj.StringSessionObj(string.Format("{0}_text4btn", uid));
            }
            set
            {
                LantaRel.utils.obj.setSessionVal(string.Format("{0}_text4btn", uid), value);
            }
        }

    }
}
