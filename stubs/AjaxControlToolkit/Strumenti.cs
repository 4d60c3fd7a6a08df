// Stand-in di AjaxControlToolkit: funzioni comuni ai controlli (ricerca dei controlli collegati, registrazione
// degli script, file caricati).
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace AjaxControlToolkit
{
    internal static class Strumenti
    {
        /// <summary>
        /// controllo con l'ID dato, cercato nei contenitori di denominazione da quello di "da" verso la pagina
        /// </summary>
        public static Control Trova(Control da, string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            for (Control nc = da.NamingContainer; nc != null; nc = nc.NamingContainer)
            {
                Control c = nc.FindControl(id);
                if (c != null) return c;
            }
            return da.Page != null ? da.Page.FindControl(id) : null;
        }

        public static string ClientId(Control da, string id)
        {
            Control c = Trova(da, id);
            return c != null ? c.ClientID : null;
        }

        public static string Json(object valore)
        {
            return new JavaScriptSerializer().Serialize(valore);
        }

        /// <summary>
        /// script di avvio di un controllo ("libreria" = funzione del tipo di controllo, definita una volta, e "avvio" =
        /// sua chiamata per questo controllo). Nel postback parziale di un UpdatePanel va nella risposta tramite
        /// ScriptManager e restituisce null; altrimenti restituisce il blocco da scrivere con ScriviAvvio nel punto del
        /// controllo, in un proprio &lt;script&gt; (così un errore di un altro script di avvio della pagina non lo ferma)
        /// </summary>
        public static string PreparaAvvio(Control c, string libreria, string avvio)
        {
            ScriptManager sm = ScriptManager.GetCurrent(c.Page);
            if (sm != null && sm.IsInAsyncPostBack)
            {
                // chiave con il nome del tipo: nei postback parziali Mono confronta le chiavi senza il tipo
                ScriptManager.RegisterStartupScript(c, c.GetType(), c.GetType().FullName + ".libreria", libreria, true);
                ScriptManager.RegisterStartupScript(c, c.GetType(), c.ClientID, avvio, true);
                return null;
            }
            return avvio;
        }

        /// <summary>
        /// scrive il blocco di avvio (con la libreria del tipo la prima volta nella risposta), eseguito a DOM pronto
        /// </summary>
        public static void ScriviAvvio(Control c, HtmlTextWriter writer, string libreria, string avvio)
        {
            if (avvio == null) return;
            string chiave = "AjaxControlToolkit.libreria." + c.GetType().FullName;
            writer.Write("<script type=\"text/javascript\">//<![CDATA[\n");
            if (c.Page.Items[chiave] == null)
            {
                c.Page.Items[chiave] = true;
                writer.Write(libreria);
            }
            writer.Write("(function () { var f = function () { " + avvio + " };\n"
                + "if (document.readyState == 'loading') document.addEventListener('DOMContentLoaded', f); else f(); })();\n");
            writer.Write("//]]></script>");
        }

        /// <summary>
        /// nasconde all'inizio un controllo (pannello del popup, immagine di attesa)
        /// </summary>
        public static void Nascondi(Control c)
        {
            if (c is System.Web.UI.WebControls.WebControl) ((System.Web.UI.WebControls.WebControl)c).Style["display"] = "none";
            else if (c is System.Web.UI.HtmlControls.HtmlControl) ((System.Web.UI.HtmlControls.HtmlControl)c).Style["display"] = "none";
        }

        /// <summary>
        /// file che il browser ha inviato nel campo "nome" (quelli senza nome, cioè campi vuoti, esclusi)
        /// </summary>
        public static List<HttpPostedFile> FileInviati(HttpRequest req, string nome)
        {
            List<HttpPostedFile> elenco = new List<HttpPostedFile>();
            HttpFileCollection files = req.Files;
            for (int i = 0; i < files.Count; i++)
            {
                if (files.GetKey(i) == nome && !string.IsNullOrEmpty(files[i].FileName)) elenco.Add(files[i]);
            }
            return elenco;
        }

        /// <summary>
        /// nome del file senza la cartella che alcuni browser mandano
        /// </summary>
        public static string SoloNome(string nome)
        {
            if (nome == null) return "";
            int i = nome.LastIndexOfAny(new char[] { '/', '\\' });
            return i >= 0 ? nome.Substring(i + 1) : nome;
        }

        /// <summary>
        /// salva il file; su Unix la barra rovescia dei percorsi scritti per Windows vale come separatore
        /// </summary>
        public static void Salva(HttpPostedFile file, string percorso)
        {
            if (file == null) throw new HttpException("Nessun file caricato.");
            if (Path.DirectorySeparatorChar == '/') percorso = percorso.Replace('\\', '/');
            file.SaveAs(percorso);
        }

        /// <summary>
        /// onchange dei campi file: appena scelti i file, invia tutto il modulo (postback completo, anche dentro un
        /// UpdatePanel) come multipart/form-data, mostrando l'eventuale immagine di attesa
        /// </summary>
        public static string ScriptInvio(string throbberClientId)
        {
            string s = "if(this.value&&this.form){var f=this.form;";
            if (!string.IsNullOrEmpty(throbberClientId))
                s += "var t=document.getElementById('" + throbberClientId + "');if(t)t.style.display='';";
            s += "f.enctype='multipart/form-data';f.encoding='multipart/form-data';"
               + "if(f.__EVENTTARGET)f.__EVENTTARGET.value='';if(f.__EVENTARGUMENT)f.__EVENTARGUMENT.value='';"
               + "f.submit();}";
            return s;
        }
    }
}
