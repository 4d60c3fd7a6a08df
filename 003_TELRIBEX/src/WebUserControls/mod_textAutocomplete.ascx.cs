/*
 * Wraps a text box with an autocomplete extender and reports the picked key. When an item is
 * chosen in the browser, a generated script writes its value into hiddenFieldID and clicks the
 * hidden btnPost, so the choice reaches the server as a postback. On the server the value is
 * copied to session and eh_valSelezionato is raised. Clearing the visible text clears the key and
 * raises the same event.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LantaRel;

namespace TELRIBEX.WebUserControls
{
    public partial class mod_textAutocomplete : System.Web.UI.UserControl
    {

        public event EventHandler eh_valSelezionato;

        /// <summary>
        /// ClientID, so the generated function names and the element ids differ between instances
        /// on one page.
        /// </summary>
        public string uid
        {
            get
            {
                return this.ClientID;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ClientScriptManager cs = Page.ClientScript;

            // Register the ACE event handler function on the Page if needed
            if (!cs.IsClientScriptBlockRegistered(this.GetType(), uid + "_ace"))
            {
                // One script per instance, keyed by uid, defines uid_SetSelectedValue; it finds
                // the hidden box and the button by uid plus their server ids, which is how their
                // client ids are formed inside this control.
                string s_scriptBegin = "<script type='text/javascript'>";
                string s_scriptEnd = "</script>";
                string s_js = "function ";
                s_js += uid + "_SetSelectedValue(source, eventArgs) { ";
                // set the hidden field text to the value
                s_js += " document.getElementById('" + uid + "_hiddenFieldID').value = eventArgs.get_value(); ";
                // do post-back
                s_js += " document.getElementById('" + uid + "_btnPost').click(); ";
                s_js += " }";
                string script = string.Format("{0} {1} {2}", s_scriptBegin, s_js, s_scriptEnd);

                cs.RegisterClientScriptBlock(this.GetType(), uid + "_ace", script);
            }

            // set up DOM IDs in javascript
            hiddenFieldID.ID = hiddenFieldID.ID.Replace("$", "_");
            // The ids are kept free of '$' so that the client ids match the names the script looks
            // up.
            btnPost.ID = btnPost.ID.Replace("$", "_");

            // set the OnClientItemSelected attribute to point to the SetSelectedValue function
            txtValueAce.OnClientItemSelected = String.Format("{0}_SetSelectedValue", uid);
        }

        /// <summary>
        /// This handler and btnPost_Click both copy the key to session and raise the event; in a
        /// selection postback the hidden text has also changed, so both may run in one request.
        /// </summary>
        protected void hiddenFieldID_TextChanged(object sender, EventArgs e)
        {
            _valore = hiddenFieldID.Text;
            if (eh_valSelezionato != null)
            {
                eh_valSelezionato.Invoke(this, new EventArgs());
            }

        }

        /// <summary>
        /// Session copy of the last reported key, stored under uid_sel; valore reads the hidden box
        /// instead, so the two can differ until a selection or a clear is reported.
        /// </summary>
        protected string _valore
        {
            get
            {
                return utils.obj.StringSessionObj(uid + "_sel");
            }
            set
            {
                utils.obj.setSessionVal(uid + "_sel", value);
            }
        }
        public string valore
        {
            get
            {
                return hiddenFieldID.Text;
            }
            set
            {
                hiddenFieldID.Text = value;
            }
        }

        public string label
        {
            get
            {
                return txtValue.Text;
            }
            set
            {
                txtValue.Text = value;
            }
        }

        public int minCharAutocomplete
        {
            set
            {
                txtValueAce.MinimumPrefixLength = value;
            }
        }
        public string ServicePath
        {
            set
            {
                txtValueAce.ServicePath = value;
            }
        }

        public string ServiceMethod
        {
            set
            {
                txtValueAce.ServiceMethod = value;
            }
        }

        /// <summary>
        /// false collapses the key box to zero width; true leaves the width as it is.
        /// </summary>
        public bool showKey
        {
            set
            {
                if (!value)
                {
                    hiddenFieldID.Width = Unit.Pixel(0);
                }
            }
        }

        public string toolTip
        {
            set
            {
                txtValue.ToolTip = value;
            }
        }

        protected void btnPost_Click(object sender, EventArgs e)
        {
            _valore = hiddenFieldID.Text;
            if (eh_valSelezionato != null)
            {
                eh_valSelezionato.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Only a blank or whitespace-only entry is handled here: it clears the key and its session
        /// copy and reports the empty selection.
        /// </summary>
        protected void txtValue_TextChanged(object sender, EventArgs e)
        {
            if (txtValue.Text.Trim() == "")
            {
                hiddenFieldID.Text = "";
                _valore = "";
                if (eh_valSelezionato != null)
                {
                    eh_valSelezionato.Invoke(this, new EventArgs());
                }
            }
            else 
            { 
                //nulla: la selezione viene presa in carico dal selected del custom!!!
            }
        }

        /// <summary>
        /// Width in em: 12 gives '12em'.
        /// </summary>
        public int textEmWidht
        {
            set
            {
                txtValue.Width = Unit.Parse(string.Format("{0}em", value));
            }
        }

        public void setFocus()
        {
            txtValue.Focus();
        }

        /// <summary>
        /// Handed to the extender, which can pass it on to the suggestion service.
        /// </summary>
        public string contextKey
        {
            get
            {
                return txtValueAce.ContextKey;
            }
            set
            {
                txtValueAce.ContextKey = value;
            }
        }

        public short TabIndex
        {
            set
            {
                txtValue.TabIndex = value;
            }
        }

    }
}
