/*
 * Shared helpers for the web application, reached through the static instance obj. It builds the
 * data-access table adapters and points each one at one of two connection strings read from
 * appSettings. It also wraps the ASP.NET session and configuration reads so that failures return
 * fixed fallbacks instead of throwing. The nested gestEmail class sends HTML mail over SMTP with
 * server and credentials read through obj, and the static pageSize property combines the session
 * helpers with a default. The string helpers shorten or sanitise text for paths and table cells,
 * while the user properties and userHasRight forward to user_std.UtSn.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Net.Mail;

using LantaRel.DS_AnagraficaTableAdapters;

using LantaRel.DS_utilsTableAdapters;
using LantaRel.DS_WebScipTableAdapters;
using NLog;

namespace LantaRel
{
    /// <summary>
    /// The constructor is protected, so code outside this class and its subclasses goes through
    /// obj; a subclass can change how connections are set up by overriding
    /// setupConnectionStringBase.
    /// </summary>
    public class utils
    {
        #region variabili globali del modulo

        /// <summary>
        /// Created by the static initializer, so the first use of utils reads configuration and
        /// creates every adapter; being static, these adapters and the config reader are shared by
        /// every request in the application domain.
        /// </summary>
        public static utils obj = new utils();

        /// <summary>
        /// Used by the constructor and by the confRead helpers; it must exist before
        /// setupConnectionStringBase runs.
        /// </summary>
        protected AppSettingsReader configAppSetReader;


        // dati del progetto ConnectionStrings
        public UtentiTableAdapter taUtenti;
        public DirittiTableAdapter taDiritti;

        /// <summary>
        /// These adapters, down to taDBRefresh, all get the TELRIBEX connection string; only
        /// taUtenti and taDiritti use the anagrafica one.
        /// </summary>
        public v_selFontiTableAdapter taSelFonti;
        public v_selCommesseTableAdapter taSelCommesse;
        public v_selFasiTableAdapter taSelFasi;
        public v_selAutoriTableAdapter taSelAutori;
        public v_tbDocs_selFontiTableAdapter taTDSelFonti;
        public v_tbDocs_selCommesseTableAdapter taTDSelCommesse;
        public v_tbDocs_selFasiTableAdapter taTDSelFasi;
        public v_tbDocs_selOggettoTableAdapter taTDSelOggetti;
        public v_tbDocs_selRedattoreTableAdapter taTDSelRedattore;
        public stp_calcolaProtocolloTableAdapter taCalcProto;
        public v_selEmailFornitoriTableAdapter taEmailForn;
        public AnagSuggestTagsTableAdapter taAST;
        public v_selFonti_explTableAdapter taVSFE;

        public tbDocumentiTableAdapter taDoc;
        public Tags2DocTableAdapter taTags2Doc;
        public tbMetaDataSetTableAdapter taTMD;

        public stp_userLoginRefreshDbTableAdapter taDBRefresh;

        #endregion

        #region TableAdapter

        /// <summary>
        /// Only creates the adapters; their connection strings are set afterwards by
        /// setupConnectionStringBase, which dereferences these fields and so needs them created
        /// first.
        /// </summary>
        protected void initTA()
        {
            // dati del progetto ConnectionStrings
            taUtenti = new UtentiTableAdapter();
            taDiritti = new DirittiTableAdapter();

            taSelFonti = new v_selFontiTableAdapter();
            taSelCommesse = new v_selCommesseTableAdapter();
            taSelFasi = new v_selFasiTableAdapter();
            taSelAutori = new v_selAutoriTableAdapter();
            taTDSelFonti = new v_tbDocs_selFontiTableAdapter();
            taTDSelCommesse = new v_tbDocs_selCommesseTableAdapter();
            taTDSelFasi = new v_tbDocs_selFasiTableAdapter();
            taTDSelOggetti = new v_tbDocs_selOggettoTableAdapter();
            taTDSelRedattore = new v_tbDocs_selRedattoreTableAdapter();

            taCalcProto = new stp_calcolaProtocolloTableAdapter();
            taEmailForn = new v_selEmailFornitoriTableAdapter();

            taAST = new AnagSuggestTagsTableAdapter();
            taVSFE = new v_selFonti_explTableAdapter();

            taDoc = new tbDocumentiTableAdapter();
            taTags2Doc = new Tags2DocTableAdapter();

            taTMD = new tbMetaDataSetTableAdapter();

            taDBRefresh = new stp_userLoginRefreshDbTableAdapter();

        }

        /// <summary>
        /// Reads the two connection strings by key through AppSettingsReader, not from
        /// Settings.Default; GetValue throws when a key is absent, and because this runs while obj
        /// is being built, that stops the utils type from initialising.
        /// </summary>
        protected virtual void setupConnectionStringBase()
        {

            // dati del progetto ConnectionStrings
            string conWS = (string)configAppSetReader.GetValue("TELRIBEXConnectionString", typeof(System.String));
            string conAnagr = (string)configAppSetReader.GetValue("PRIVALIN_AnagraficaConnectionString", typeof(System.String));


            taUtenti.Connection.ConnectionString = conAnagr;
            taDiritti.Connection.ConnectionString = conAnagr;

            taSelFonti.Connection.ConnectionString = conWS;
            taSelCommesse.Connection.ConnectionString = conWS;
            taSelFasi.Connection.ConnectionString = conWS;
            taSelAutori.Connection.ConnectionString = conWS;
            taTDSelFonti.Connection.ConnectionString = conWS;
            taTDSelCommesse.Connection.ConnectionString = conWS;
            taTDSelFasi.Connection.ConnectionString = conWS;
            taTDSelOggetti.Connection.ConnectionString = conWS;
            taTDSelRedattore.Connection.ConnectionString = conWS;


            taCalcProto.Connection.ConnectionString = conWS;
            taEmailForn.Connection.ConnectionString = conWS;
            taAST.Connection.ConnectionString = conWS;
            taVSFE.Connection.ConnectionString = conWS;

            taDoc.Connection.ConnectionString = conWS;
            taTags2Doc.Connection.ConnectionString = conWS;

            taTMD.Connection.ConnectionString = conWS;
            taDBRefresh.Connection.ConnectionString = conWS;


        }
        #endregion

        /// <summary>
        /// Order matters: the reader must exist before the strings are read, and the adapters must
        /// exist before their Connection objects are configured.
        /// </summary>
        protected utils()
        {
            configAppSetReader = new AppSettingsReader();
            initTA();
            setupConnectionStringBase();
        }

        #region proprieta
        // operazioni specifiche 
        public string currUserAD
        {
            get
            {
                // Each current-user property forwards to user_std.UtSn and adds no caching or
                // fallback of its own.
                return user_std.UtSn.currUserAD;
            }
        }

        public string currUser_FS
        {
            get { return user_std.UtSn.currUser_FS; }
        }

        public string currUserCognomeNome
        {
            get
            {
                return user_std.UtSn.currUserCognomeNome;
            }
        }

        public string currUserNomeCognome
        {
            get
            {
                return user_std.UtSn.currUserNomeCognome;
            }
        }

        public string currUserEmail
        {
            get
            {
                return user_std.UtSn.currUserEmail;
            }
        }
        public string currUserId
        {
            get
            {
                return user_std.UtSn.currUserId;
            }
        }


        #endregion


        /// <summary>
        /// Forwards the rights check to user_std.UtSn with the given user, module and function
        /// codes.
        /// </summary>
        public bool userHasRight(string utenteAD, string codModulo, string codFunzione)
        {
            return user_std.UtSn.userHasRight(utenteAD, codModulo, codFunzione);
        }


        // ottiene un oggetto dalla sessione
        public object objSessionObj(string nomeVar)
        {
            // An absent key yields an empty string rather than null; like the other getters here,
            // it needs a current HTTP context with a session.
            if (HttpContext.Current.Session[nomeVar] != null)
                return HttpContext.Current.Session[nomeVar];
            else
                return "";
        }
        public bool BoolSessionObj(string nomeVar)
        {
            // Only a missing key gives false; a stored value that is not a boxed bool makes the
            // cast throw.
            if (HttpContext.Current.Session[nomeVar] != null)
                return (bool)HttpContext.Current.Session[nomeVar];
            else return false;
        }

        public string StringSessionObj(string nomeVar)
        {
            if (HttpContext.Current.Session[nomeVar] != null)
                return HttpContext.Current.Session[nomeVar].ToString();
            else
                return "";

        }

        /// <summary>
        /// Parsed with ToInt64, so the whole Int64 range is returned.
        /// </summary>
        public Int64 LongSessionObj(string nomeVar)
        {
            // An absent key gives 0, unlike IntSessionObj, which gives -1; text that does not
            // parse as a number throws.
            if (HttpContext.Current.Session[nomeVar] != null)
                return Convert.ToInt64(HttpContext.Current.Session[nomeVar].ToString());
            else
                return 0;

        }

        public int IntSessionObj(string nomeVar)
        {
            // The value goes through ToString, so both 12 and "12" give 12; absent gives -1, which
            // pageSize relies on, and non-numeric text throws.
            if (HttpContext.Current.Session[nomeVar] != null)
                return Convert.ToInt32(HttpContext.Current.Session[nomeVar].ToString());
            else
                return -1;

        }

        public bool setSessionVal(string nome, object valore)
        {
            bool newInsert = false;
            // Any failure, such as having no session, is swallowed and reported only as false.
            try
            {
                // salvo la conf in sessione
                HttpContext.Current.Session[nome] = valore;
                newInsert = true;
            }
            catch { }

            return newInsert;
        }
        public bool emptySessionVal(string nome)
        {
            bool rimosso = false;
            // Removing a key that is not there does not throw, so that case also returns true;
            // false means the session itself could not be reached.
            try
            {
                // rimuovo la conf dalla sessione
                HttpContext.Current.Session.Remove(nome);
                rimosso = true;
            }
            catch { }

            return rimosso;
        }
        public bool isInSessionObject(string nomeVar)
        {
            bool result = false;
            bool valoreNonVuoto = false;

            try
            {
                // A missing key makes ToString throw on null, which is caught and leaves
                // valoreNonVuoto false; so the result is true only for a present value with
                // non-empty text, e.g. 0 gives true while "" gives false.
                valoreNonVuoto = (HttpContext.Current.Session[nomeVar].ToString() != "");
            }
            catch { }

            try
            {

                result = (HttpContext.Current.Session[nomeVar] != null && valoreNonVuoto);
            }
            catch { }

            return result;

        }

        // utility di configurazione
        public bool confReadBool(string nomeParam)
        {
            bool confVal = false;
            try
            {
                // GetValue converts the configured text to bool; a missing key or text such as
                // "yes" that does not convert falls back to false.
                confVal = (bool)configAppSetReader.GetValue(nomeParam, typeof(bool));
            }
            catch { }
            return confVal;
        }

        public string confReadString(string nomeParam)
        {
            string confVal = "";
            try
            {
                // A missing key gives "", so callers such as shrinkString and gestEmail see an
                // empty string rather than null.
                confVal = (string)configAppSetReader.GetValue(nomeParam, typeof(string));
            }
            catch { }
            return confVal;
        }

        public int confReadInt(string nomeParam)
        {
            int confVal = -1;
            try
            {
                // -1 marks a missing or non-integer value; pageSizeConf passes it on unchanged.
                confVal = (int)configAppSetReader.GetValue(nomeParam, typeof(int));
            }
            catch { }
            return confVal;
        }


        /// <summary>
        /// The two static instances are created the first time gestEmail is used, capturing the
        /// SMTP server and credentials read through utils.obj at that moment.
        /// </summary>
        public class gestEmail
        {
            /// <summary>
            /// ge sends without authentication; geAuth carries user and password, which turns on
            /// credentials and the SSL setting in mandaEmailNoLog.
            /// </summary>
            public static gestEmail ge = new gestEmail(utils.obj.confReadString("_smtpCli")); // azienda cliente
            public static gestEmail geAuth = new gestEmail(utils.obj.confReadString("_smtpCli")
                , utils.obj.confReadString("_emailUser"), utils.obj.confReadString("_emailPwd"));
            protected string _smtpCli;
            protected string _username;
            protected string _password;
            protected NLog.Logger lg = NLog.LogManager.GetCurrentClassLogger();
            public gestEmail(string smtpCli)
            {
                lg.Info("[Modulo gestEmail]: avviato con  parametro smtp {0}", smtpCli);
                _smtpCli = smtpCli;
                _username = "";
                _password = "";
            }

            public gestEmail(string smtpCli, string user, string pwd)
            {
                lg.Info("[Modulo gestEmail]: avviato con  parametro smtp {0} ed utente {1}", smtpCli, user);
                _smtpCli = smtpCli;
                _username = user;
                _password = pwd;
            }

            // OBSOLETO
            public gestEmail(string smtpCli, string logDir)
            {
                lg.Info("[Modulo gestEmail]: avviato con  parametro smtp {0} e logdir {1}", smtpCli, logDir);
                _smtpCli = smtpCli;
                _username = "";
                _password = "";
            }

            /// <summary>
            /// Sends one HTML message and returns true, or returns false on SmtpException after
            /// writing it to the console and the log; other exceptions, such as an address
            /// MailMessage rejects, reach the caller. Once the try is reached, message and client
            /// are disposed in finally.
            /// </summary>
            public bool mandaEmailNoLog(string _mailFrom, string _mailTo, string _oggetto, string _corpo)
            {
                // effettivamente manda la mail..
                MailMessage mail = new MailMessage(_mailFrom, _mailTo, _oggetto, _corpo);
                mail.IsBodyHtml = true;
                SmtpClient client = new SmtpClient(_smtpCli);
                // An empty user name, as with ge, leaves the client without credentials and with
                // its default SSL setting; _enableSSL is read on each send and is false when
                // missing.
                if (_username != "")
                {
                    client.Credentials = new System.Net.NetworkCredential(_username, _password);
                    client.EnableSsl = utils.obj.confReadBool("_enableSSL");
                }
                try
                {
                    client.Send(mail);
                    return true;
                }
                catch (SmtpException ex)
                {
                    Console.WriteLine("{0}", ex.Message);

                    Console.WriteLine("Here is the full error message output");
                    Console.Write("{0}", ex.ToString());
                    lg.ErrorException(string.Format("{0}\r\n full error message\r\n", ex.Message), ex);
                    return false;
                }
                finally
                {
                    mail.Dispose();
                    client.Dispose();
                }
            }


            /// <summary>
            /// Wraps mandaEmailNoLog so no exception escapes: anything not handled there is logged
            /// with subject and body and gives false. The info entry is written after every return
            /// from mandaEmailNoLog, so only the returned value tells whether the mail was sent.
            /// </summary>
            public bool mandaEmail(string _mailFrom, string _mailTo, string _oggetto, string _corpo)
            {
                // in caso di errore di invio registra l'errore nel log
                bool result = false;
                try
                {
                    result = mandaEmailNoLog(_mailFrom, _mailTo, _oggetto, _corpo);
                    lg.Info("Email inviata: oggetto: {0}, corpo: {1}", _oggetto, _corpo);
                }
                catch (Exception ex)
                {
                    // errore in mandaEmail di PRIVALIN!
                    lg.ErrorException(string.Format("ERRORE! Email NON INVIATA!oggetto: {0} corpo: {1} eccezione: ", _oggetto, _corpo), ex);
                }
                return result;
            }

        }


        /// <summary>
        /// In the default mode spaces become underscores, and each of the four "__" passes halves a
        /// run. Example: " Q1/Q2: A &amp; B.pdf " becomes "Q1-Q2_A_e_Bpdf".
        /// </summary>
        public static string cleanPathName(string originalName, bool keepSpaces)
        {
            string newName = originalName.Trim().Replace("&", "e")
                                .Replace(".", "").Replace(",", "")
                                .Replace(";", "").Replace(":", "")
                                .Replace("/", "-").Replace("\\", "-")
                                .Replace("'", "_").Replace("\"", "_").Replace("#", "_").Replace("?", "_").Replace("*", "_")
                                .Replace(" ", "_").Replace("__", "_").Replace("__", "_").Replace("__", "_").Replace("__", "_");
            // With keepSpaces the result is rebuilt from originalName, replacing the value above,
            // and spaces are kept with runs of them collapsed; e.g. "Q1/Q2:  A" becomes "Q1-Q2 A".
            if (keepSpaces)
                newName = originalName.Trim().Replace("&", "e")
                                .Replace(".", "").Replace(",", "")
                                .Replace(";", "").Replace(":", "")
                                .Replace("/", "-").Replace("\\", "-")
                                .Replace("'", "_").Replace("\"", "_").Replace("#", "_").Replace("?", "_").Replace("*", "_")
                                .Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ") // fino a 16 spazi di seguito li riduco a 1
                                .Replace("__", "_").Replace("__", "_").Replace("__", "_").Replace("__", "_"); // fino a 16 underscore li riduco a 1
            return newName;
        }

        // versione di default
        public static string cleanPathName(string originalName)
        {
            return cleanPathName(originalName, false);

        }


        /// <summary>
        /// Only null and "" become "*"; whitespace-only strings pass through unchanged.
        /// </summary>
        public static string emptyToStar(string original)
        {
            string newStr = original;
            if (original == null || original == "")
            {
                newStr = "*";
            }
            return newStr;
        }



        /// <summary>
        /// accorcia la stringa passata fino alla lunghezza massima data
        /// </summary>
        /// <param name="originalString"></param>
        /// <param name="maxLenght"></param>
        /// <returns></returns>
        public static string shrinkString(string originalString, int maxLenght)
        {
            string shortStr = originalString;
            if (shortStr.Length > maxLenght)
            {
                // The separator is read from configuration on every call; when the key is missing
                // it is "", so the result is just head and tail joined.
                string trimSep = obj.confReadString("separatoreTrim");
                // Example with maxLenght 20 and a separator of 3 characters: 8 characters at the
                // head, the separator, then 20-3-8 = 9 characters at the tail, giving 20 in total.
                int numCharSplit = (maxLenght - trimSep.Length) / 2;
                shortStr = string.Format("{0}{1}{2}", shortStr.Substring(0, numCharSplit), trimSep, shortStr.Substring(shortStr.Length - (maxLenght - trimSep.Length - numCharSplit)));
            }
            return shortStr;
        }

        /// <summary>
        /// dopo aver eliminato gli ultimi caratteri indesiderati (es invia) accorcia la stringa
        /// </summary>
        /// <param name="stringaIn"></param>
        /// <param name="maxNum"></param>
        /// <param name="ignoreRight"></param>
        /// <returns></returns>
        public static string shrinkString(string stringaIn, int maxNum, int ignoreRight)
        {
            // Trailing characters are cut only when ignoreRight is smaller than the length;
            // otherwise the whole string goes on to be shortened. Example: "messaggio invia" with
            // ignoreRight 5 becomes "messaggio ", with the space kept, before shrinkString(res,
            // maxNum).
            string res = stringaIn;
            // accorcio ad ignoreRight (es "invia")
            if (ignoreRight < stringaIn.Length)
                res = res.Substring(0, (stringaIn.Length - ignoreRight));
            // trim a length massima
            res = shrinkString(res, maxNum);
            return res;
        }


        #region trimming stringhe per tabelle

        // righe ed oggetti
        public string trimChar(object stringaIn, object maxChar)
        {
            string result = "";
            int maxCharacters = 0;
            // If stringaIn is null, its ToString throws and the result stays ""; if maxChar cannot
            // be converted, the limit stays 0, so any non-empty text becomes just "...".
            try
            {
                result = stringaIn.ToString();
                // The limit counts only the kept characters: trimChar("abcdef", 3) gives "abc...",
                // six characters in all; a negative limit makes Substring throw outside the try.
                maxCharacters = Convert.ToInt32(maxChar);
            }
            catch { }
            // se il numero di caratteri e' maggiore di quelli indicati lo limito e aggiungo i 3 punti
            if (maxCharacters < result.Length)
                result = result.Substring(0, maxCharacters) + "...";
            return result;
        }
        #endregion



        // get e set della pageSize
        public static int pageSizeConf
        {
            get
            {
                // Returns the configured value as it is, or -1 when pageSize is missing from
                // appSettings.
                return obj.confReadInt("pageSize");
            }
        }
        // nella sessione - ma "pulito" in caso di errori
        public static int pageSize
        {
            // Reads the session copy, not pageSizeConf; IntSessionObj gives -1 when unset and
            // throws on unparsable text, and both cases, like zero, fall back to 20.
            get
            {
                int pageSize = 0;
                try
                {
                    pageSize = obj.IntSessionObj("pageSize");
                }
                catch { }
                if (pageSize <= 0)
                    pageSize = 20;
                return pageSize;
            }
            // Stores the value in the session for later reads; the flag from setSessionVal is
            // discarded, so without a session the assignment has no effect.
            set
            {
                obj.setSessionVal("pageSize", value);
            }

        }
    }
}
