// Stand-in per l'autenticazione Windows di IIS (non disponibile con Mono): l'utente della richiesta è il nome
// "DOMINIO\utente" portato dall'header "Authorization: Basic ...", senza alcun controllo della password.
// Senza header (o con un header illeggibile) risponde 401 con la richiesta di credenziali Basic.
using System;
using System.Security.Principal;
using System.Text;
using System.Web;

namespace SignInStandIn
{
    public class BasicUserModule : IHttpModule
    {
        public const string Realm = "TELRIBEX";

        public void Init(HttpApplication app)
        {
            app.AuthenticateRequest += autenticaRichiesta;
        }

        public void Dispose()
        {
        }

        private void autenticaRichiesta(object sender, EventArgs e)
        {
            HttpApplication app = (HttpApplication)sender;
            HttpContext ctx = app.Context;
            string utente = utenteDaHeader(ctx.Request.Headers["Authorization"]);
            if (utente == null)
            {
                ctx.Response.Clear();
                ctx.Response.StatusCode = 401;
                ctx.Response.StatusDescription = "Unauthorized";
                ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"" + Realm + "\"");
                ctx.Response.ContentType = "text/plain";
                ctx.Response.Write("Autenticazione richiesta (DOMINIO\\utente).");
                app.CompleteRequest();
                return;
            }
            ctx.User = new GenericPrincipal(new GenericIdentity(utente, "Basic"), new string[0]);
        }

        /// <summary>
        /// nome utente (parte prima dei due punti) dell'header Basic; null se manca o non si legge
        /// </summary>
        private static string utenteDaHeader(string header)
        {
            if (string.IsNullOrEmpty(header)) return null;
            header = header.Trim();
            if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
            try
            {
                string credenziali = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                int dueP = credenziali.IndexOf(':');
                string utente = (dueP >= 0 ? credenziali.Substring(0, dueP) : credenziali).Trim();
                return utente.Length > 0 ? utente : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
