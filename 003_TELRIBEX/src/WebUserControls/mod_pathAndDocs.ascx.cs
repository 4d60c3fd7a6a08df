/*
 * Shows the archive path computed from WebShipUtils.mng.currMetaData and offers buttons to save or
 * to generate a document from a template. updateVisual runs on every load and after button clicks.
 * Each generate button passes currMetaData to generaDocDaTemplate and then redirects to
 * GestioneDocumenti.aspx. Submit first raises eh_reqSalva so the host page can save, and then
 * redirects too.
 */
namespace TELRIBEX.WebUserControls
{
    using LantaRel;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class mod_pathAndDocs : System.Web.UI.UserControl
    {
        protected Label lblPath;
        protected Panel pnlPath;
        protected Label lblFullPath;
        protected Panel pnlGenDocs;
        protected Button btnStaccaProto;
        protected Button btnGenLettera;
        protected Button btnGenFax;
        protected Button btnGenMail;
        protected UpdateProgress updtRicerca;
        protected Button btnUpdate;
        protected Button btnSubmit;

        public event EventHandler eh_reqSalva;

        protected void btnGenFax_Click(object sender, EventArgs e)
        {
            string templateName = "PRIVALIN-Fax.docx";
            // Any commessa containing "0000" picks the _noPrj template. That includes the "0000-"
            // plus year value set by the no-link button in mod_inputDati, but also a value such as
            // "10000-A".
            if (WebShipUtils.mng.currMetaData.commessa.IndexOf("0000") >= 0)
            {
                templateName = "PRIVALIN-Fax_noPrj.docx";
            }
            WebShipUtils.mng.generaDocDaTemplate(templateName, WebShipUtils.mng.currMetaData);
            WebShipUtils.dateIsOk(DateTime.Now);
            // Response.Redirect(string) ends the response, so no code after it in this handler
            // runs.
            base.Response.Redirect("~/GestioneDocumenti.aspx");
        }

        protected void btnGenLettera_Click(object sender, EventArgs e)
        {
            string templateName = "PRIVALIN-Lettera.docx";
            if (WebShipUtils.mng.currMetaData.commessa.IndexOf("0000") >= 0)
            {
                templateName = "PRIVALIN-Lettera_noPrj.docx";
            }
            WebShipUtils.mng.generaDocDaTemplate(templateName, WebShipUtils.mng.currMetaData);
            WebShipUtils.dateIsOk(DateTime.Now);
            base.Response.Redirect("~/GestioneDocumenti.aspx");
        }

        protected void btnGenMail_Click(object sender, EventArgs e)
        {
            string templateName = "email.eml";
            WebShipUtils.mng.generaDocDaTemplate(templateName, WebShipUtils.mng.currMetaData);
            WebShipUtils.dateIsOk(DateTime.Now);
            base.Response.Redirect("~/GestioneDocumenti.aspx");
        }

        protected void btnStaccaProto_Click(object sender, EventArgs e)
        {
            string templateName = "PRIVALIN-Proto.docx";
            WebShipUtils.mng.generaDocDaTemplate(templateName, WebShipUtils.mng.currMetaData);
            WebShipUtils.dateIsOk(DateTime.Now);
            base.Response.Redirect("~/GestioneDocumenti.aspx");
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            this.updateVisual();
            if (this.eh_reqSalva != null)
            {
                // Handlers run before the redirect, so the host page's save finishes before the
                // browser is sent away.
                this.eh_reqSalva(this, new EventArgs());
            }
            base.Response.Redirect("~/GestioneDocumenti.aspx");
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            this.updateVisual();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.updateVisual();
        }

        public void updateVisual()
        {
            this.lblFullPath.Text = WebShipUtils.path(WebShipUtils.mng.currMetaData);
            // Submit is offered only when metaPresent is true.
            this.btnSubmit.Visible = WebShipUtils.mng.metaPresent;
            // The generation panel needs both metaPresent and a protocol request. Otherwise it is
            // hidden entirely.
            if (WebShipUtils.mng.metaPresent && WebShipUtils.mng.currMetaData.reqProto)
            {
                this.pnlGenDocs.Visible = true;
                // ToUpper makes the match case-insensitive, so "out" or "Out" also count.
                // btnStaccaProto is not toggled here and stays visible whenever the panel is.
                bool IsOut = WebShipUtils.mng.currMetaData.InOut.ToUpper() == "OUT";
                this.btnGenLettera.Visible = IsOut;
                this.btnGenFax.Visible = IsOut;
                this.btnGenMail.Visible = IsOut;
            }
            else
            {
                this.pnlGenDocs.Visible = false;
            }
        }
    }
}
