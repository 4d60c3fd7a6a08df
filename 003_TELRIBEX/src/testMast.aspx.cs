/*
 * Test page that copies the value of the mod_textAutocomplete3 control into txtSel on every load,
 * and again whenever the control signals a selection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TELRIBEX
{
    public partial class testMast : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            mod_textAutocomplete3.eh_valSelezionato += new EventHandler(mod_textAutocomplete3_eh_valSelezionato);
            txtSel.Text = mod_textAutocomplete3.valore;
        }

        void mod_textAutocomplete3_eh_valSelezionato(object sender, EventArgs e)
        {
            txtSel.Text = mod_textAutocomplete3.valore;
        }
    }
}
