// Stand-in di AjaxControlToolkit: AsyncFileUpload. Mostra un campo file; appena scelto il file invia il modulo con un
// postback completo (multipart/form-data, anche dentro un UpdatePanel; ThrobberID si mostra durante l'invio) e al
// postback, se il file è arrivato, solleva UploadedComplete; HasFile, PostedFile, FileName e SaveAs lo riguardano.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class AsyncFileUploadEventArgs : EventArgs
    {
        public AsyncFileUploadEventArgs(string fileName, int fileSize)
        {
            FileName = fileName;
            FileSize = fileSize;
        }

        public string FileName { get; private set; }
        public int FileSize { get; private set; }
    }

    public class AsyncFileUpload : WebControl
    {
        public AsyncFileUpload() : base(HtmlTextWriterTag.Input)
        {
        }

        public event EventHandler<AsyncFileUploadEventArgs> UploadedComplete;

        /// <summary>
        /// ID del controllo (es. un'Image) nascosto all'inizio e mostrato durante l'invio
        /// </summary>
        public string ThrobberID
        {
            get { return (string)ViewState["ThrobberID"] ?? ""; }
            set { ViewState["ThrobberID"] = value; }
        }

        /// <summary>
        /// il file inviato in questa richiesta (null se nessuno)
        /// </summary>
        public HttpPostedFile PostedFile
        {
            get
            {
                if (Context == null) return null;
                List<HttpPostedFile> files = Strumenti.FileInviati(Context.Request, UniqueID);
                return files.Count > 0 ? files[0] : null;
            }
        }

        public bool HasFile
        {
            get { return PostedFile != null; }
        }

        /// <summary>
        /// nome del file inviato, senza cartella ("" se nessuno)
        /// </summary>
        public string FileName
        {
            get { return HasFile ? Strumenti.SoloNome(PostedFile.FileName) : ""; }
        }

        public void SaveAs(string fileName)
        {
            Strumenti.Salva(PostedFile, fileName);
        }

        protected virtual void OnUploadedComplete(AsyncFileUploadEventArgs e)
        {
            if (UploadedComplete != null) UploadedComplete(this, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Page.Form != null) Page.Form.Enctype = "multipart/form-data";
            HttpPostedFile file = Page.IsPostBack ? PostedFile : null;
            if (file != null) OnUploadedComplete(new AsyncFileUploadEventArgs(FileName, file.ContentLength));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Control throbber = Strumenti.Trova(this, ThrobberID);
            if (throbber != null) Strumenti.Nascondi(throbber);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange, Strumenti.ScriptInvio(Strumenti.ClientId(this, ThrobberID)));
            base.AddAttributesToRender(writer);
        }
    }
}
