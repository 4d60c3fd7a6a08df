// Stand-in di AjaxControlToolkit: AjaxFileUpload. Mostra un campo file multiplo; appena scelti i file invia il
// modulo con un postback completo (multipart/form-data, anche dentro un UpdatePanel) e al postback solleva
// UploadComplete una volta per ogni file inviato; durante l'evento SaveAs salva il file corrente.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class AjaxFileUploadEventArgs : EventArgs
    {
        public AjaxFileUploadEventArgs(string fileName, int fileSize, string contentType)
        {
            FileName = fileName;
            FileSize = fileSize;
            ContentType = contentType;
        }

        public string FileName { get; private set; }
        public int FileSize { get; private set; }
        public string ContentType { get; private set; }
    }

    public class AjaxFileUpload : WebControl
    {
        private HttpPostedFile corrente;

        public AjaxFileUpload() : base(HtmlTextWriterTag.Input)
        {
        }

        public event EventHandler<AjaxFileUploadEventArgs> UploadComplete;

        /// <summary>
        /// salva il file di cui si sta sollevando UploadComplete
        /// </summary>
        public void SaveAs(string fileName)
        {
            Strumenti.Salva(corrente, fileName);
        }

        protected virtual void OnUploadComplete(AjaxFileUploadEventArgs e)
        {
            if (UploadComplete != null) UploadComplete(this, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Page.Form != null) Page.Form.Enctype = "multipart/form-data";
            if (!Page.IsPostBack) return;
            foreach (HttpPostedFile file in Strumenti.FileInviati(Context.Request, UniqueID))
            {
                corrente = file;
                try
                {
                    OnUploadComplete(new AjaxFileUploadEventArgs(Strumenti.SoloNome(file.FileName), file.ContentLength, file.ContentType));
                }
                finally
                {
                    corrente = null;
                }
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute("multiple", "multiple");
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange, Strumenti.ScriptInvio(null));
            base.AddAttributesToRender(writer);
        }
    }
}
