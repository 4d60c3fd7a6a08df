using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Siti.Tests
{
    /// <summary>
    /// un sito avviato con scripts/start-site.sh (già compilato) per la durata dei test della classe
    /// </summary>
    public abstract class Sito : IDisposable
    {
        public static readonly string Radice = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        public readonly string Cartella;
        public readonly string Url;
        /// <summary>web service dei suggerimenti del sito</summary>
        public readonly string Servizio;
        readonly Process proc;

        protected Sito(string cartella, int porta, string servizio)
        {
            Cartella = Path.Combine(Radice, cartella);
            Servizio = servizio;
            Url = string.Format("http://127.0.0.1:{0}/", porta);
            ProcessStartInfo psi = new ProcessStartInfo("setsid", string.Format("{0}/scripts/start-site.sh {1} {2}", Radice, cartella, porta))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Radice };
            psi.EnvironmentVariables["NO_BUILD"] = "1";
            psi.EnvironmentVariables["NO_DB"] = "1";
            proc = Process.Start(psi);
            string riga;
            while ((riga = proc.StandardOutput.ReadLine()) != null && !riga.Contains(Url)) { }
            if (riga == null) throw new Exception("sito non avviato: " + proc.StandardError.ReadToEnd());
        }

        public Browser browser(string utente = "TEST\\mrossi")
        {
            return new Browser(Url, utente);
        }

        /// <summary>primo valore della query, con i valori passati come parametri @p0, @p1...</summary>
        public static object sql(string testo, params object[] valori)
        {
            using (NpgsqlConnection con = new NpgsqlConnection("Host=127.0.0.1;Port=5432;Database=telribex;Username=telribex;Password=telribex"))
            {
                con.Open();
                NpgsqlCommand cmd = new NpgsqlCommand(testo, con);
                for (int i = 0; i < valori.Length; i++) cmd.Parameters.AddWithValue("p" + i, valori[i]);
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // ferma lo script (e con esso nginx e fastcgi-mono-server4)
            Process.Start("kill", "-TERM " + proc.Id).WaitForExit();
            proc.WaitForExit(20000);
        }
    }

    /// <summary>
    /// client HTTP con cookie di sessione e utente Basic; i postback rimandano i campi nascosti della pagina
    /// </summary>
    public class Browser
    {
        readonly HttpClient http;
        public string Pagina = "";
        public string Indirizzo = "";

        public Browser(string url, string utente)
        {
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = new Uri(url) };
            if (utente != null)
            {
                http.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(utente + ":x")));
            }
        }

        public HttpResponseMessage risposta;

        public string get(string percorso)
        {
            return leggi(http.GetAsync(percorso).Result);
        }

        /// <summary>segue i redirect a mano, perché l'intestazione Basic vada anche alla nuova pagina</summary>
        string leggi(HttpResponseMessage r)
        {
            for (int i = 0; i < 5 && (int)r.StatusCode >= 300 && (int)r.StatusCode < 400; i++)
            {
                r = http.GetAsync(new Uri(r.RequestMessage.RequestUri, r.Headers.Location)).Result;
            }
            risposta = r;
            Indirizzo = r.RequestMessage.RequestUri.AbsolutePath;
            Pagina = r.Content.ReadAsStringAsync().Result;
            return Pagina;
        }

        /// <summary>campi del form della pagina corrente (hidden, testi, caselle spuntate, select)</summary>
        public Dictionary<string, string> campi()
        {
            Dictionary<string, string> c = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Pagina, "<input[^>]*>"))
            {
                string tipo = attr(m.Value, "type") ?? "text";
                string nome = attr(m.Value, "name");
                if (nome == null || tipo == "submit" || tipo == "image" || tipo == "file" || tipo == "button") continue;
                if ((tipo == "checkbox" || tipo == "radio") && !m.Value.Contains("checked")) continue;
                c[nome] = HttpUtility.HtmlDecode(attr(m.Value, "value") ?? (tipo == "checkbox" ? "on" : ""));
            }
            foreach (Match m in Regex.Matches(Pagina, "<select[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match sel = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected");
                Match primo = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (sel.Success) c[m.Groups[1].Value] = HttpUtility.HtmlDecode(sel.Groups[1].Value + sel.Groups[2].Value);
                else if (primo.Success) c[m.Groups[1].Value] = HttpUtility.HtmlDecode(primo.Groups[1].Value);
            }
            return c;
        }

        /// <summary>nome (name) del campo della pagina che finisce con il suffisso dato</summary>
        public string campo(string suffisso)
        {
            Match m = Regex.Match(Pagina, "name=\"([^\"]*" + Regex.Escape(suffisso) + ")\"");
            Assert.True(m.Success, "campo non trovato: " + suffisso);
            return m.Groups[1].Value;
        }

        /// <summary>target di __doPostBack che finisce con il suffisso dato, nella riga di tabella che contiene il testo indicato</summary>
        public string target(string suffisso, string riga = "")
        {
            string zona = (riga != "" ? this.riga(riga) : null) ?? Pagina;
            Match m = Regex.Match(zona, "__doPostBack\\(&#39;([^&]*" + Regex.Escape(suffisso) + ")&#39;|__doPostBack\\('([^']*" + Regex.Escape(suffisso) + ")'");
            Assert.True(m.Success, "postback non trovato: " + suffisso);
            return m.Groups[1].Value + m.Groups[2].Value;
        }

        /// <summary>prima riga di tabella (tr) della pagina che contiene il testo, null se non c'è</summary>
        public string riga(string testo)
        {
            Match tr = Regex.Match(Pagina, "<tr[^>]*>(?:(?!</tr>).)*" + Regex.Escape(testo) + "(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            return tr.Success ? tr.Value : null;
        }

        /// <summary>clic su un ImageButton (il browser manda le coordinate del clic)</summary>
        public string clicImmagine(string suffisso)
        {
            string nome = campo(suffisso);
            return post(new Dictionary<string, string> { { nome + ".x", "1" }, { nome + ".y", "1" } });
        }

        /// <summary>nome della casella di spunta con il suffisso dato nella riga di tabella che contiene il testo</summary>
        public string casella(string suffisso, string riga)
        {
            Match m = Regex.Match(this.riga(riga) ?? "", "name=\"([^\"]*" + Regex.Escape(suffisso) + ")\"");
            Assert.True(m.Success, "casella non trovata: " + suffisso + " in " + riga);
            return m.Groups[1].Value;
        }

        static string attr(string tag, string nome)
        {
            Match m = Regex.Match(tag, "\\s" + nome + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>postback della pagina corrente: valori modificati e, se indicato, il controllo che lo genera</summary>
        public string post(Dictionary<string, string> valori, string target = null, string argomento = "")
        {
            Dictionary<string, string> c = campi();
            foreach (var v in valori) { if (v.Value == null) c.Remove(v.Key); else c[v.Key] = v.Value; }
            if (target != null) { c["__EVENTTARGET"] = target; c["__EVENTARGUMENT"] = argomento; }
            return leggi(http.PostAsync(Indirizzo, new FormUrlEncodedContent(c)).Result);
        }

        /// <summary>postback multipart con dei file nel campo indicato</summary>
        public string carica(string campo, Dictionary<string, string> valori, params string[] nomiFile)
        {
            MultipartFormDataContent mp = new MultipartFormDataContent();
            Dictionary<string, string> c = campi();
            foreach (var v in valori) c[v.Key] = v.Value;
            foreach (var v in c) mp.Add(new StringContent(v.Value), v.Key);
            foreach (string f in nomiFile) mp.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("contenuto di " + f)), campo, f);
            return leggi(http.PostAsync(Indirizzo, mp).Result);
        }

        /// <summary>chiamata JSON a un metodo di web service ScriptService</summary>
        public string json(string percorso, string corpo)
        {
            return leggi(http.PostAsync(percorso, new StringContent(corpo, Encoding.UTF8, "application/json")).Result);
        }
    }
}
