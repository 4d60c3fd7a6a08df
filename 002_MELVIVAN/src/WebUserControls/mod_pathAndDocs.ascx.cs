/*
 * Shows the archive path built from the current metadata and offers a save action and, for
 * documents that request a protocol, buttons that generate a document from a named template.
 * Everything reads WebShipUtils.mng.currMetaData, so it reflects whatever the input form last
 * stored. Each generate action, like the save, ends with a redirect to GestioneDocumenti.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LantaRel;
using NLog;


namespace MELVIVAN.WebUserControls
{
    using TELRIBEX;
    public partial class mod_pathAndDocs : System.Web.UI.UserControl
    {

        public event EventHandler eh_reqSalva;

        protected void Page_Load(object sender, EventArgs e)
        {
            updateVisual();
        }

        /// <summary>
        /// Save is visible only when metadata is present. The generate panel also needs a protocol
        /// request. Inside it, the letter, fax and mail buttons appear only for OUT, compared
        /// case-insensitively, so "out" counts too. The protocol button's visibility is not changed
        /// here.
        /// </summary>
        public void updateVisual()
        {
            lblFullPath.Text = WebShipUtils.path(WebShipUtils.mng.currMetaData);
            btnSubmit.Visible = WebShipUtils.mng.metaPresent;

            if (WebShipUtils.mng.metaPresent && WebShipUtils.mng.currMetaData.reqProto)
            {
                pnlGenDocs.Visible = true;
                bool isOut = (WebShipUtils.mng.currMetaData.InOut.ToUpper() == "OUT");
                btnGenLettera.Visible = isOut;
                btnGenFax.Visible= isOut;
                btnGenMail.Visible = isOut;
            }
            else
            {
                pnlGenDocs.Visible = false;                    
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            updateVisual();
        }

        /// <summary>
        /// eh_reqSalva fires before the redirect, so its handlers run within this request;
        /// Response.Redirect then ends the response.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // archiviazione cartelle e file temporanei
            updateVisual();
            if (eh_reqSalva != null)
            {
                eh_reqSalva(this, new EventArgs());
            }
            Response.Redirect("~/GestioneDocumenti.aspx");
        }

        protected void btnStaccaProto_Click(object sender, EventArgs e)
        {
            string templateName = "PRIVALIN-Proto.docx";
            WebShipUtils.mng.generaDocDaTemplate(templateName, WebShipUtils.mng.currMetaData);
            WebShipUtils.dateIsOk(DateTime.Now);
            Response.Redirect("~/GestioneDocumenti.aspx");
        }

        /// <summary>
        /// A commessa that contains 0000 anywhere switches to the _noPrj template; the fax button
        /// does the same.
        /// </summary>
        protected void btnGenLettera_Click(object sender, EventArgs e)
        {
            string templateName = "PRIVALIN-Lettera.docx";
            if (WebShipUtils.mng.currMetaData.commessa.IndexOf("0000") >= 0) {
                templateName = "PRIVALIN-Lettera_noPrj.docx";
            }
            WebShipUtils.mng.generaDocDaTemplate(templateName, WebShipUtils.mng.currMetaData);
            WebShipUtils.dateIsOk(DateTime.Now);
            Response.Redirect("~/GestioneDocumenti.aspx");
        }

        protected void btnGenFax_Click(object sender, EventArgs e)
        {
            string templateName = "PRIVALIN-Fax.docx";
            if (WebShipUtils.mng.currMetaData.commessa.IndexOf("0000") >= 0)
            {
                templateName = "PRIVALIN-Fax_noPrj.docx";
            }
            WebShipUtils.mng.generaDocDaTemplate(templateName, WebShipUtils.mng.currMetaData);
            WebShipUtils.dateIsOk(DateTime.Now);
            Response.Redirect("~/GestioneDocumenti.aspx");
        }

        /// <summary>
        /// The mail template is used for every commessa.
        /// </summary>
        protected void btnGenMail_Click(object sender, EventArgs e)
        {
            string templateName = "email.eml";
            WebShipUtils.mng.generaDocDaTemplate(templateName, WebShipUtils.mng.currMetaData);
            WebShipUtils.dateIsOk(DateTime.Now);
            Response.Redirect("~/GestioneDocumenti.aspx");
        }
    }
}
