/*
 * Test helper that sets up a real HttpContext with an in-process session and, optionally, a user
 * with Basic authentication, and installs it as HttpContext.Current before code under test reads
 * the user, session or appSettings. The first call to nuovo copies the appSettings from the test
 * config file into ConfigurationManager.AppSettings. impostaConf later changes a single setting
 * both there and inside the private AppSettingsReader held by utils.obj. sql runs statements
 * against the local PostgreSQL database that the tests expect. The assembly attribute runs tests
 * one at a time, because every test replaces the static HttpContext.Current and process-wide
 * settings.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using Npgsql;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LantaRel.Tests
{
    /// <summary>
    /// richiesta web di prova: HttpContext reale con sessione e utente autenticato
    /// </summary>
    public static class Contesto
    {
        /// <summary>
        /// Connection string of the local PostgreSQL database; sql opens it, and the user tests
        /// expect its seeded users and rights.
        /// </summary>
        public const string Db = "Host=127.0.0.1;Port=5432;Database=telribex;Username=telribex;Password=telribex";

        /// <summary>
        /// Becomes true after the first copy of the appSettings, so later calls to nuovo do not
        /// read the config file again.
        /// </summary>
        static bool configurato;

        /// <summary>
        /// A static constructor runs before any member of Contesto is first used, so the
        /// application path is already set when nuovo builds the first HttpContext.
        /// </summary>
        static Contesto()
        {
            // applicazione "/" nella cartella dei test, come la vede il runtime web
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// Each call replaces HttpContext.Current, so every test starts with an empty, new session,
        /// and values stored by earlier calls are gone.
        /// </summary>
        public static HttpContext nuovo(string utenteAD)
        {
            HttpContext ctx = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            // The arguments give a random session id, empty items, a 20-minute timeout, a new
            // session, cookie mode, InProc mode and a session that is not read-only.
            SessionStateUtility.AddHttpSessionStateToContext(ctx, new HttpSessionStateContainer(Guid.NewGuid().ToString(),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies,
                SessionStateMode.InProc, false));
            // With null no User is set, which is how the tests model a request without a user;
            // currUserAD then reads as "".
            if (utenteAD != null)
            {
                // A principal with the "Basic" authentication type and no roles, the same as
                // BasicUserModule builds from the Authorization header.
                ctx.User = new GenericPrincipal(new GenericIdentity(utenteAD, "Basic"), new string[0]);
            }
            HttpContext.Current = ctx;
            // con un HttpContext Mono legge la configurazione web: vi copio le appSettings del test (App.config)
            if (!configurato)
            {
                // Every add element in the file, wherever it sits, is copied using its key and
                // value attributes.
                foreach (System.Xml.Linq.XElement add in System.Xml.Linq.XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    "LantaRel.Tests.dll.config")).Descendants("add"))
                {
                    imposta(ConfigurationManager.AppSettings, (string)add.Attribute("key"), (string)add.Attribute("value"));
                }
                configurato = true;
            }
            return ctx;
        }

        /// <summary>
        /// imposta (o toglie, con null) un valore di appSettings per il test, anche nella copia letta da utils
        /// </summary>
        public static void impostaConf(string chiave, string valore)
        {
            // Reads the private configAppSetReader field of the singleton utils.obj, so the test
            // depends on that field's name.
            AppSettingsReader lettore = (AppSettingsReader)typeof(utils).GetField("configAppSetReader",
                BindingFlags.Instance | BindingFlags.NonPublic).GetValue(utils.obj);
            foreach (FieldInfo f in typeof(AppSettingsReader).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                // Fields that are null or hold something other than a NameValueCollection are
                // skipped; each collection found gets the same change.
                if (f.GetValue(lettore) is NameValueCollection letta) imposta(letta, chiave, valore);
            }
            // The global collection is changed too, so code that reads ConfigurationManager
            // directly sees the same value.
            imposta(ConfigurationManager.AppSettings, chiave, valore);
        }

        /// <summary>
        /// The loaded collections are read-only, so the non-public IsReadOnly flag of
        /// NameObjectCollectionBase is cleared first. Set replaces any earlier value, and null
        /// removes the key.
        /// </summary>
        static void imposta(NameValueCollection app, string chiave, string valore)
        {
            PropertyInfo ro = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
            ro.SetValue(app, false);
            if (valore == null) app.Remove(chiave); else app.Set(chiave, valore);
        }

        /// <summary>
        /// Opens a new connection for each call and returns ExecuteNonQuery's count of affected
        /// rows. Several statements separated by ';' can be passed in one string.
        /// </summary>
        public static int sql(string testo)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(Db))
            {
                con.Open();
                return new NpgsqlCommand(testo, con).ExecuteNonQuery();
            }
        }
    }
}
