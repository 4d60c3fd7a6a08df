/*
 * Text box with an autocomplete extender that posts back when a suggestion is picked. The
 * registered client function copies the picked value into the hidden text box and clicks the
 * hidden button. That postback runs btnPost_Click, which stores the value in session and raises
 * eh_valSelezionato. Clearing the text box also empties the value and raises the same event. The
 * remaining setters pass settings through to the extender and the text box.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MELVIVAN.WebUserControls
{
    public partial class mod_textAutocomplete : System.Web.UI.UserControl
    {
        public string uid
        {
            get
            {
                // The client id of the control, so the prefix matches the ids of its child elements
                // used in the script below.
                return this.ClientID;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ClientScriptManager csm = Page.ClientScript;
            // The key carries the instance's client id, so each control on a page registers its
            // own function once, even across repeated loads.
            string scriptKey = uid + "_ace";
            if (!csm.IsClientScriptBlockRegistered(this.GetType(), scriptKey))
            {
                string scriptOpen = "<script type='text/javascript'>";
                // With uid "ctl00_main_ac1", this defines ctl00_main_ac1_SetSelectedValue, which
                // targets the elements "ctl00_main_ac1_hiddenFieldID" and
                // "ctl00_main_ac1_btnPost".
                string scriptBody = "function " + uid + "_SetSelectedValue(source, eventArgs) { "
                    + " document.getElementById('" + uid + "_hiddenFieldID').value = eventArgs.get_value(); "
                    + " document.getElementById('" + uid + "_btnPost').click(); "
                    + " }";
                string scriptClose = "</script>";
                csm.RegisterClientScriptBlock(this.GetType(), scriptKey, string.Format("{0} {1} {2}", scriptOpen, scriptBody, scriptClose));
            }

            hiddenFieldID.ID = hiddenFieldID.ID.Replace("$", "_");
            btnPost.ID = btnPost.ID.Replace("$", "_");
            // Connects the extender's client-side selection callback to the function registered
            // above for this instance.
            txtValueAce.OnClientItemSelected = string.Format("{0}_SetSelectedValue", uid);
        }

        /// <summary>
        /// Does the same work as btnPost_Click, but runs when the hidden text box's text has
        /// changed on postback.
        /// </summary>
        protected void hiddenFieldID_TextChanged(object sender, EventArgs e)
        {
            _valore = hiddenFieldID.Text;
            if (eh_valSelezionato != null)
            {
                eh_valSelezionato(this, new EventArgs());
            }
        }
        

        /// <summary>
        /// Session copy of the selection, keyed by client id plus "_sel"; the public valore
        /// property reads the hidden text box instead, not this value.
        /// </summary>
        protected string _valore
        {
            get
            {
                return LantaRel.utils.obj.StringSessionObj(uid + "_sel");
            }
            set
            {
                LantaRel.utils.obj.setSessionVal(uid + "_sel", value);
            }
        }

        #region properties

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
        /// Only false has an effect, hiding the key box by setting its width to zero; true leaves
        /// the width unchanged.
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

        #endregion
        public event EventHandler eh_valSelezionato;

        protected void btnPost_Click(object sender, EventArgs e)
        {
            _valore = hiddenFieldID.Text;
            if (eh_valSelezionato != null)
            {
                eh_valSelezionato(this, new EventArgs());
            }
        }
        /// <summary>
        /// The event fires only when the text is empty or whitespace; other typed text without a
        /// picked suggestion changes neither the value nor the session.
        /// </summary>
        protected void txtValue_TextChanged(object sender, EventArgs e)
        {
            if (txtValue.Text.Trim() == string.Empty)
            {
                hiddenFieldID.Text = "";
                _valore = "";
                if (eh_valSelezionato != null)
                {
                    eh_valSelezionato(this, new EventArgs());
                }
            }
        }

        public int textEmWidht
        {
            set
            {
                // A value of 20 becomes the width "20em".
                txtValue.Width = Unit.Parse(string.Format("{0}em", value));
            }
        }

        public void setFocus()
        {
            txtValue.Focus();
        }

        /// <summary>
        /// Forwarded by the extender to the service method, so the caller can narrow suggestions to
        /// a context.
        /// </summary>
        public string contextKey
        {
            get
            {
                return this.txtValueAce.ContextKey;
            }
            set
            {
                this.txtValueAce.ContextKey = value;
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
