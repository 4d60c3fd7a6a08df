/*
 * Lets the user list, add, edit and delete tags in a GridView backed by an ObjectDataSource. A new
 * tag is typed into the grid's footer row. btnNew shows that footer, lblIns starts the data source
 * insert, and recuperaFooter copies the footer's txtTag text into the "tag" input parameter. After
 * a delete or an update, the grid is rebound so it shows the stored rows.
 */
namespace TELRIBEX.WebUserControls
{
    using AjaxControlToolkit;
    using System;
    using System.Web.UI.WebControls;

    public class mod_anagTags : System.Web.UI.UserControl
    {
        protected GridView grView;
        protected ObjectDataSource ods;

        /// <summary>
        /// Returns true for any argument.
        /// </summary>
        public bool delEnabled(object idxObj)
        {
            return true;
        }

        protected void lblIns_click(object sender, EventArgs e)
        {
            this.ods.Insert();
        }

        protected void btnNew_Click(object sender, EventArgs e)
        {
            this.resetSelezione();
            // FooterRow is null when the grid created no footer row, so this check keeps the
            // button from throwing.
            if (this.grView.FooterRow != null)
            {
                this.grView.FooterRow.Visible = true;
            }
        }

        protected void btnReset_Click(object sender, EventArgs e)
        {
            this.resetSelezione();
        }

        public void resetSelezione()
        {
            // Setting -1 clears the selection before the rebind, so no row stays in edit or
            // selected state.
            this.grView.SelectedIndex = -1;
            this.grView.DataBind();
        }

        protected void ods_Deleted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            this.grView.DataBind();
        }

        protected void ods_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            this.grView.DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void recuperaFooter(object sender, ObjectDataSourceMethodEventArgs e)
        {
            // This expects the footer row to exist and to hold a TextBox with ID txtTag. Without
            // it, the cast or the member access throws.
            e.InputParameters["tag"] = ((TextBox) this.grView.FooterRow.FindControl("txtTag")).Text;
        }
    }
}
