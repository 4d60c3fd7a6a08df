/*
 * Code-behind for a grid editor backed by an ObjectDataSource. The new button clears the selection
 * and shows the footer row for entry. Insert reads the footer text boxes into the data source's
 * parameters. Updates and deletes rebind the grid so it shows the stored data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LantaRel;

namespace TELRIBEX.WebUserControls
{
    public partial class mod_anagFasi : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnReset_Click(object sender, EventArgs e)
        {
            resetSelezione();
        }

        public void resetSelezione()
        {
			// An index of -1 deselects every row, and the rebind refreshes the grid.
			grView.SelectedIndex = -1;
			grView.DataBind();
        }

        protected void lblIns_click(object sender, EventArgs e)
        {
			ods.Insert();
        }

        protected void btnNew_Click(object sender, EventArgs e)
        {
            resetSelezione();
            // FooterRow can be null, so it is checked before being shown.
            if (grView.FooterRow != null) {
            	grView.FooterRow.Visible = true;
            }
        }

        #region my methods 
        /// <summary>
        /// Returns true for every item, whatever idxObj holds.
        /// </summary>
        public bool delEnabled(object idxObj)
        {
			return true;
		}

        protected void recuperaFooter(object sender, ObjectDataSourceMethodEventArgs e)
        {
			// codFase is limited to its first two characters: "ABC" becomes "AB", and "A" stays
			// "A".
			string codFase = ((TextBox) grView.FooterRow.FindControl("txtCodFase")).Text;
			e.InputParameters["codFase"] = codFase.Substring(0, Math.Min(2, codFase.Length));
			//senza codice non inserisce nulla
			e.Cancel = codFase == "";
			// The description and folder name are passed exactly as typed, without trimming or
			// length limits.
			e.InputParameters["descrizione"] = ((TextBox) grView.FooterRow.FindControl("txtDescrizione")).Text;
			e.InputParameters["folderName"] = ((TextBox) grView.FooterRow.FindControl("txtFolderName")).Text;
        }

        protected void ods_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
        	grView.DataBind();
        }
        protected void ods_Deleted(object sender, ObjectDataSourceStatusEventArgs e)
        {
        	grView.DataBind();
        }
        #endregion
    }
}
