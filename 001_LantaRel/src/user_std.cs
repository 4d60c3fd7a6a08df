using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace LantaRel
{
    /// <summary>
    /// Classe per rappresentazione dell'utente
    /// </summary>
    public class user_std
    {
        /// <summary>
        /// Only instance field; used to log a failed read of the permission table and failed right
        /// insert or delete.
        /// </summary>
        protected Logger lg = LogManager.GetCurrentClassLogger();

        #region costruttore


        public user_std()
            : base()
        {
        }

        /// <summary>
        /// pulisce le variabili di SESSION utilizzate per il logon
        /// </summary>
        protected void clearAllUserData()
        {
            // Only these four keys are removed, read and write permissions included. Other session
            // keys, such as cached names and e-mail, are not touched here.
            utils.obj.emptySessionVal("USER_NAME");
            utils.obj.emptySessionVal("DOMINIO");
            utils.obj.emptySessionVal("permessiUtente");
            utils.obj.emptySessionVal("permessiUtenteWrite");
        }


        /// <summary>
        /// imposta diritti permessi utente corrente
        /// </summary>
        protected virtual void setupDirittiPermessi()
        {
            // The right rows are stored in the session through the diritti setter before
            // setPermessiDaDiritti runs, because that method reads them back through the getter;
            // calling it first would use the previous user's rights.
            DataLayer_AnagGen.DIRITTIDataTable tabDiritti = DataWrap.DW.taDiritti.GetByUserDominioModulo(this.utente, this.dominio, this.modulo);
            diritti = tabDiritti;
            setPermessiDaDiritti();
        }

        /// <summary>
        /// imposta diritti permessi utente corrente non indicando dominio
        /// </summary>
        protected virtual void setupDirittiPermessiByUsername()
        {
            // Same flow as the parameterless overload, but the rights query ignores the domain and
            // matches only username and the configured module.
            DataLayer_AnagGen.DIRITTIDataTable tabDiritti = DataWrap.DW.taDiritti.GetByUserModulo(this.utente, this.modulo);
            diritti = tabDiritti;
            setPermessiDaDiritti();
        }
        /// <summary>
        /// Variant that also narrows the rights to one cost-centre code, cdc; the permissions are
        /// then rebuilt from only those rows.
        /// </summary>
        protected virtual void setupDirittiPermessi(string cdc)
        {
            DataLayer_AnagGen.DIRITTIDataTable tabDiritti = DataWrap.DW.taDiritti.GetByUserDominioModuloCdc(this.utente, this.dominio, this.modulo, cdc);
            diritti = tabDiritti;
            setPermessiDaDiritti();
        }

        /// <summary>
        /// imposta permessi utente corrente
        /// </summary>
        protected virtual void setPermessiDaDiritti()
        {
            // preleva elenco di tutti i permessi disponibili
            DataLayer_AnagGen.PermessiDataTable tabTuttiPermessi = DataWrap.DW.taPermessi.GetData();
            // Link table from function codes to permission codes; each link row can also mark its
            // permission as writable through READWRITE.
            DataLayer_AnagGen.Permessi2FunzioneDataTable tabLinkPermessiFunzioni = DataWrap.DW.taPermessi2Funzione.GetData();
            // scandisce diritti utente corrente e imposta permessi adeguati
            DataLayer_AnagGen.PermessiDataTable tabPermessiUtente = new DataLayer_AnagGen.PermessiDataTable();
            // Starts empty and is still assigned to permessiWrite when no writable link is found,
            // so that property ends up as an empty table, not a leftover from a previous user.
            DataLayer_AnagGen.PermessiDataTable tabPermessiUtenteWrite = new DataLayer_AnagGen.PermessiDataTable();
            string strFilter;
            // Both filters are built as DataTable expressions of the form " COD_PERMESSO IN
            // ('P1', 'P2') "; the prefix literal is compared later to detect that nothing was
            // appended.
            string strSelectPermessi = " COD_PERMESSO IN  (";
            string strSelectPermessiWrite = " COD_PERMESSO IN  (";
            // recupero elenco funzioni in diritti
            Dictionary<string, string> ElenFunzioni = new Dictionary<string, string> { };
            // Collects the distinct function codes of the loaded rights, so a function granted
            // several times, for example in several cost centres, is scanned only once.
            foreach (DataLayer_AnagGen.DIRITTIRow rigaDiritti in diritti)
            {
                try
                {
                    // Dictionary.Add throws on a duplicate key; the empty catch drops the repeat,
                    // so rights A, A, B give the keys A and B.
                    ElenFunzioni.Add(rigaDiritti.COD_FUNZIONE, rigaDiritti.COD_FUNZIONE);
                }
                catch { }
            }
            // riciclo direttamente funzioni
            foreach (KeyValuePair<string, string> kvp in ElenFunzioni)
            {
                // preparo filtro
                strFilter = string.Format("COD_FUNZIONE='{0}'", kvp.Value);
                // Every permission linked to the current function; a permission reached from two
                // functions is appended twice, but the later IN filter still returns its row only
                // once.
                DataLayer_AnagGen.Permessi2FunzioneRow[] righePermessi2fun = (DataLayer_AnagGen.Permessi2FunzioneRow[])tabLinkPermessiFunzioni.Select(strFilter);
                foreach (DataLayer_AnagGen.Permessi2FunzioneRow rigaPer2fun in righePermessi2fun)
                {
                    // Each code is appended as a quoted item followed by ", ", so the list always
                    // ends with a separator that is trimmed afterwards.
                    strSelectPermessi += string.Format("'{0}', ", rigaPer2fun.COD_PERMESSO);
                    // verifico readwrite
                    try
                    {
                        // Only a READWRITE value of "S" makes the permission writable; if reading
                        // the column throws, the catch leaves the permission read-only.
                        if (rigaPer2fun.READWRITE == "S")
                        {
                            strSelectPermessiWrite += string.Format("'{0}', ", rigaPer2fun.COD_PERMESSO);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // verifico se ho trovato qualcosa e imposto CSV finale
            if (strSelectPermessi == " COD_PERMESSO IN  (")
            {
                // With no linked permission the list would close as "()", which is not a valid
                // expression; this placeholder code keeps the filter valid, and the result is
                // empty unless a permission with that code exists.
                strSelectPermessi += "'PermessiNonTrovati', ";
            }
            // chiudo CSV
            strSelectPermessi = strSelectPermessi.Remove(strSelectPermessi.Length - 2);
            strSelectPermessi += ") ";
            // Sorted by GRUPPO then NUMERO, so the imported rows keep that order for whoever lists
            // them. Trace: P1 and P2 found gives " COD_PERMESSO IN  ('P1', 'P2', " trimmed by two
            // characters to "...'P2'" and closed with ") ".
            DataLayer_AnagGen.PermessiRow[] righePermessi = (DataLayer_AnagGen.PermessiRow[])tabTuttiPermessi.Select(strSelectPermessi, "GRUPPO, NUMERO");
            foreach (DataLayer_AnagGen.PermessiRow rigaPermesso in righePermessi)
            {
                // ImportRow copies the row into the new table; a row cannot be added directly to a
                // table other than its own.
                tabPermessiUtente.ImportRow(rigaPermesso);
            }
            permessi = tabPermessiUtente;
            // preparo permessi con scrittura
            if (strSelectPermessiWrite != " COD_PERMESSO IN  (")
            {
                // Same trimming and closing as the read list, done only when at least one writable
                // code was appended; otherwise the select is skipped and the table stays empty.
                strSelectPermessiWrite = strSelectPermessiWrite.Remove(strSelectPermessiWrite.Length - 2);
                strSelectPermessiWrite += ") ";
                DataLayer_AnagGen.PermessiRow[] righePermessiWrite = (DataLayer_AnagGen.PermessiRow[])tabTuttiPermessi.Select(strSelectPermessiWrite, "GRUPPO, NUMERO");
                foreach (DataLayer_AnagGen.PermessiRow rigaPermessoWrite in righePermessiWrite)
                {
                    tabPermessiUtenteWrite.ImportRow(rigaPermessoWrite);
                }
            }
            permessiWrite = tabPermessiUtenteWrite;
        }
        
        #endregion

        #region metodi utente corrente


        /// <summary>
        /// Restituisce nome AD dell'utente corrente
        /// </summary>
        public string currUserAD
        {
            get
            {
                // Returns "" when the request is anonymous, and also when there is no current HTTP
                // context, since the resulting exception is swallowed.
                string sRet = "";
                try
                {
                    if (System.Web.HttpContext.Current.User.Identity.IsAuthenticated)
                    {
                        sRet = System.Web.HttpContext.Current.User.Identity.Name;
                    }
                }
                catch
                {
                }
                return sRet;
            }
        }

        /// <summary>
        /// Restituisce nome utente, trasformando il backslash in punto (per utilizzo nel FS AD)
        /// </summary>
        public string currUser_FS
        {
            get
            {
                return currUserAD.Replace("\\", ".");
            }
        }

        /// <summary>
        /// Restituisce nome e cognome dell'utente (Formato Cognome nome)
        /// </summary>
        public string currUserCognomeNome
        {
            get
            {
                // Default returned when the lookup fails; "-" is not written to the session, so a
                // failed lookup is retried on the next read.
                string sRet = "-";
                try
                {
                    // The formatted name is cached once per session, so a change to the user's
                    // record is not seen until the session entry is gone.
                    if (utils.obj.isInSessionObject("currUserCognomeNome"))
                    {
                        sRet = utils.obj.StringSessionObj("currUserCognomeNome");
                    }
                    else
                    {
                        // Taking element [0] throws when no user matches currUserAD, for instance
                        // when it is "", and the catch then leaves "-".
                        DS_Anagrafica.UtentiRow rigaUt = utils.obj.taUtenti.getByKey(currUserAD)[0];
                        sRet = string.Format("{0} {1}", rigaUt.Cognome, rigaUt.Nome);
                        // imposto la sessione
                        utils.obj.setSessionVal("currUserCognomeNome", sRet);
                    }
                }
                catch { }
                return sRet;
            }
        }

        /// <summary>
        /// Restituisce nome e cognome dell'utente (Formato Nome Cognome)
        /// </summary>
        public string currUserNomeCognome
        {
            get
            {
                // Same caching and fallback as currUserCognomeNome, under its own session key with
                // the first name first.
                string sRet = "-";
                try
                {
                    if (utils.obj.isInSessionObject("currUserNomeCognome"))
                    {
                        sRet = utils.obj.StringSessionObj("currUserNomeCognome");
                    }
                    else
                    {
                        DS_Anagrafica.UtentiRow rigaUt = utils.obj.taUtenti.getByKey(currUserAD)[0];
                        sRet = string.Format("{0} {1}", rigaUt.Nome, rigaUt.Cognome);
                        // imposto la sessione
                        utils.obj.setSessionVal("currUserNomeCognome", sRet);
                    }
                }
                catch { }
                return sRet;
            }
        }

        /// <summary>
        /// Restituisce email dell'utente corrente
        /// </summary>
        public string currUserEmail
        {
            get
            {
                // Fixed default, returned both when the lookup fails and, again set in the catch,
                // after any exception; like the name properties it is not cached.
                string sRet = "info@company.example";
                try
                {
                    if (utils.obj.isInSessionObject("currUserEmail"))
                    {
                        sRet = utils.obj.StringSessionObj("currUserEmail");
                    }
                    else
                    {
                        DS_Anagrafica.UtentiRow rigaUt = utils.obj.taUtenti.getByKey(currUserAD)[0];
                        // A found row's email is cached even if empty, and later reads return that
                        // cached value without querying again.
                        sRet = rigaUt.email;
                        // imposto la sessione
                        utils.obj.setSessionVal("currUserEmail", sRet);
                    }
                }
                catch 
                {
                    sRet = "info@company.example";
                }
                return sRet;
            }
        }

        /// <summary>
        /// Restituisce userid dell'utente corrente
        /// </summary>
        public string currUserId
        {
            get
            {
                // The session entry is written only when missing, and this getter never reads it
                // back: the result always comes straight from currUserAD.
                if (!utils.obj.isInSessionObject("currUserId"))
                {
                    utils.obj.setSessionVal("currUserId", currUserAD);
                }
                return currUserAD;
            }
        }

        /// <summary>
        /// Restituisce se l'utente ha un certo diritto
        /// </summary>
        public bool userHasRight(string utenteAD, string codModulo, string codFunzione)
        {
            bool ret = false;
            try
            {
                // Queries the database directly instead of the cached session rights, so it can
                // check any user; a database error yields false.
                ret = utils.obj.taDiritti.getByUserModFun(utenteAD, codModulo, codFunzione).Rows.Count > 0;
            }
            catch
            {
            }
            return ret;
        }

        #endregion


        #region diritti e permessi

        /// <summary>
        /// Proprietà che restituisce/setta DataTable diritti dell'utente corrente dalla sessione
        /// </summary>
        public DataLayer_AnagGen.DIRITTIDataTable diritti
        {
            get
            {
                // Filled by the setupDirittiPermessi overloads; userHasRight(string) filters it
                // without a null check, so it needs startUpUtente or a setup call first.
                return (DataLayer_AnagGen.DIRITTIDataTable)utils.obj.objSessionObj("dirittiUtente");
            }
            set
            {
                utils.obj.setSessionVal("dirittiUtente", value);
            }
        }

        /// <summary>
        /// Proprietà che restituisce/setta il DataTable Permessi dalla sessione
        /// </summary>
        public DataLayer_AnagGen.PermessiDataTable permessi
        {
            get
            {
                DataLayer_AnagGen.PermessiDataTable tab = null;
                try
                {
                    // A failed read or cast is logged and null is returned; the page checks below
                    // catch the resulting exception and answer false.
                    tab = (DataLayer_AnagGen.PermessiDataTable)utils.obj.objSessionObj("permessiUtente");
                }
                catch (Exception Ex)
                {

                    lg.ErrorException("Errore recupero permessi! {0}", Ex);
                }

                return tab;
            }
            set
            {
                utils.obj.setSessionVal("permessiUtente", value);
            }
        }
        /// <summary>
        /// Proprietà che restituisce/setta il DataTable Permessi abilitati in WRITE per l'utente corrente
        /// </summary>
        public DataLayer_AnagGen.PermessiDataTable permessiWrite
        {
            get
            {
                // Holds only the permissions flagged writable; it is a subset of permessi built in
                // the same pass.
                return (DataLayer_AnagGen.PermessiDataTable)utils.obj.objSessionObj("permessiUtenteWrite");
            }
            set
            {
                utils.obj.setSessionVal("permessiUtenteWrite", value);
            }
        }


        #endregion


        #region metodi utente

        /// <summary>restituisce UserName AD dell'utente corrente</summary>
        public string userNameAD
        {
            get
            {
                return string.Format("{0}\\{1}", this.dominio, this.utente);
            }
        }

        /// <summary>
        /// restituisce e imposta utenteAD
        /// </summary>
        public string utente
        {
            get
            {
                // The user name part only, without domain; clearAllUserData and logOffUtente reset
                // it.
                return utils.obj.StringSessionObj("USER_NAME");
            }
            set
            {
                utils.obj.setSessionVal("USER_NAME", value);
            }
        }

        /// <summary>
        /// Proprietà che restituisce/setta password dalla sessione
        /// </summary>
        public string passwd
        {
            get
            {
                return utils.obj.StringSessionObj("passwd");
            }
            set
            {
                utils.obj.setSessionVal("passwd", value);
            }
        }

        /// <summary>
        /// restituisce e imposta dominio utenteAD
        /// </summary>
        public string dominio
        {
            get
            {
                // Domain part of the login; isAuth needs both this and utente to be non-empty.
                return utils.obj.StringSessionObj("DOMINIO");
            }
            set
            {
                utils.obj.setSessionVal("DOMINIO", value);
            }
        }

        /// <summary>
        /// restituisce Modulo corrente
        /// </summary>
        public string modulo
        {
            get
            {
                // Read from configuration, not the session, so every user of the application
                // shares the same module code in all rights queries.
                return utils.obj.confReadString("CodModulo");
            }
        }

        /// <summary>
        /// restituisce e imposta lingua
        /// </summary>
        public string lingua
        {
            get
            {
                // Upper-cased on every read, so any casing stored by the setter compares the same.
                return utils.obj.StringSessionObj("Lingua").ToUpper();
            }
            set
            {
                utils.obj.setSessionVal("Lingua", value);
            }
        }

        /// <summary>
        /// Mantiene traccia se utente è forzato
        /// </summary>
        public bool isForcedUser
        {
            get
            {
                // Stored and returned as given; nothing else shown here sets or reads it.
                return utils.obj.BoolSessionObj("isForcedUser");
            }
            set
            {
                utils.obj.setSessionVal("isForcedUser", value);
            }
        }

        /// <summary>
        /// restituisce e imposta rigaUtente
        /// </summary>
        public DataLayer_AnagGen.UTENTERow rigaUtente
        {
            get
            {
                // Set by setupRiga during startUpUtente; the name properties below read it, so
                // they depend on that load having succeeded.
                return (DataLayer_AnagGen.UTENTERow)utils.obj.objSessionObj("rigaUtente");
            }
            set
            {
                utils.obj.setSessionVal("rigaUtente", value);
            }
        }

        /// <summary>
        /// Recupera riga utente dalla matricola
        /// </summary>
        public DataLayer_AnagGen.UTENTERow rigaUtenteDaMatricola(string matricola)
        {
            DataLayer_AnagGen.UTENTERow ret = null;
            try
            {
                // Returns null when no user has this matricola, because the index on an empty
                // result throws and is caught.
                ret = DataWrap.DW.taUtente.getByMatricola(matricola)[0];
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// restituisce Cognome Nome (matr)
        /// </summary>
        public string CognomeNomeMatr
        {
            get
            {
                // Unlike sigla and the name properties below, this reads rigaUtente without
                // checking isAuth, so it needs the row loaded by startUpUtente.
                return String.Format("{0} {1} ({2})",
                    rigaUtente.COGNOME,
                    rigaUtente.NOME,
                    rigaUtente.MATRICOLA);
            }
        }

        /// <summary>
        /// restituisce Sigla se loggato
        /// </summary>
        public string sigla
        {
            get
            {
                string ret = "";
                // The isAuth check means an anonymous user gets "" instead of a read of a row that
                // was never loaded.
                if (isAuth)
                {
                    ret = rigaUtente.SIGLA;
                }
                return ret;
            }
        }

        /// <summary>
        /// restituisce Nome Cognome se loggato
        /// </summary>
        public string NomeCognome
        {
            get
            {
                string ret = "";
                if (isAuth)
                {
                    // Same isAuth guard as sigla; the result is "NOME COGNOME" separated by a
                    // single space.
                    ret = string.Format("{0} {1}",
                        rigaUtente.NOME,
                        rigaUtente.COGNOME);
                }
                return ret;
            }
        }

        /// <summary>
        /// restituisce il Cognome Nome se loggato
        /// </summary>
        public string CognomeNome
        {
            get
            {
                string ret = "";
                if (isAuth)
                {
                    // Reverse order of NomeCognome, surname first.
                    ret = string.Format("{0} {1}",
                        rigaUtente.COGNOME,
                        rigaUtente.NOME);
                }
                return ret;
            }
        }

        /// <summary>
        /// restituisce il Cognome se loggato
        /// </summary>
        public string cognome
        {
            get
            {
                string ret = "";
                if (isAuth)
                {
                    ret = rigaUtente.COGNOME;
                }
                return ret;
            }
        }

        /// <summary>
        /// restituisce il Nome se loggato
        /// </summary>
        public string nome
        {
            get
            {
                string ret = "";
                if (isAuth)
                {
                    ret = rigaUtente.NOME;
                }
                return ret;
            }
        }

       
        /// <summary>
        /// restituisce il mapSito dalla sessione
        /// </summary>
        public string mappaSito
        {
            get
            {
                // A plain string kept per session; nothing in this class derives it.
                return utils.obj.StringSessionObj("mappaSito");
            }
            set
            {
                utils.obj.setSessionVal("mappaSito", value);
            }
        }

        /// <summary>
        /// Pulisce le variabili di sessione, ritornando sempre true
        /// </summary>
        public bool logOffUtente()
        {
            bool ret = false;
            // clearAllUserData already removes the login keys; storing "" right after makes utente
            // and dominio read as "", which is what isAuth compares against, so the user counts as
            // logged off.
            clearAllUserData();
            utente = "";
            dominio = "";
            // ritorno semplicemente vero
            ret = true;
            return ret;
        }

        /// <summary>
        /// esegue startup
        /// </summary>
        public bool startUpUtente(string utenteAD)
        {
            bool ret = false;
            // pulisco variabili di sessione
            clearAllUserData();
            // An empty name clears the session and returns false without loading anything.
            if (utenteAD != "")
            {
                // Estrao nome utente e dominio
                char[] car = new Char[] { '\\' };
                string[] arrUser = utenteAD.Split(car, StringSplitOptions.RemoveEmptyEntries);
                // The two values are stored before setupRiga and setupDirittiPermessi because both
                // read utente and dominio back from the session.
                utente = arrUser[1];
                dominio = arrUser[0];
                setupRiga();
                setupDirittiPermessi();
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// carica da DB dati utente corrente
        /// </summary>
        protected virtual void setupRiga()
        {
            // Rows[0] is not guarded here, so a user missing from the table makes startUpUtente
            // throw before any rights are loaded.
            DataLayer_AnagGen.UTENTERow rigaUt = (DataLayer_AnagGen.UTENTERow)DataWrap.DW.taUtente.GetDataByUtenteDominio(utente, dominio).Rows[0];
            rigaUtente = rigaUt;
        }

        /// <summary>
        /// restitusce se l'utente ha uno specifico diritto tra quelli caricati
        /// </summary>
        public bool userHasRight(string diritto)
        {
            bool ret = false;
            // Checks only the rights cached for the configured module; the value is escaped so an
            // apostrophe cannot end the quoted literal.
            if (diritti.Select(string.Format("COD_FUNZIONE ='{0}'", escapeFiltro(diritto))).Length > 0)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Verifica che l'utente esista e abbia diritti sul modulo corrente
        /// </summary>
        public virtual bool ADuserOk(string dominio, string username)
        {
            // The dominio parameter hides the dominio property, so the domain given by the caller
            // is used, not the session value.
            bool ret = false;
            bool okUtente = false;
            bool okDiritti = false;
            bool senzaDominio = false;
            try
            {
                // If the setting is missing or unreadable the exception is swallowed and the check
                // keeps using the domain.
                senzaDominio = utils.obj.confReadBool("authSenzaDominio");
            }
            catch
            {
            }
            if (senzaDominio)
            {

                // Without the domain only the user name and the configured module are matched, so
                // a name present in two domains passes for either.
                okUtente = DataWrap.DW.taUtente.getByUserName(username).Rows.Count >= 1;
                okDiritti = DataWrap.DW.taDiritti.GetByUserModulo(username, modulo).Rows.Count >= 1;
            }
            else
            {
                okUtente = DataWrap.DW.taUtente.GetDataByUtenteDominio(username, dominio).Rows.Count >= 1;
                okDiritti =
                    DataWrap.DW.taDiritti.GetByUserDominioModulo(username, dominio, modulo).Rows.Count >= 1;
            }
            // Both conditions are needed: a known user with no right on this module is refused,
            // and so is a right without a user row.
            ret = okUtente && okDiritti;
            return ret;
        }


        /// <summary>restituisce se loggato</summary>
        public bool isAuth
        {
            get
            {
                // True only after startUpUtente stored both parts; logOffUtente sets both to ""
                // and makes this false.
                return utente != "" && dominio != "";
            }
        }

        /// <summary>
        /// Restituisce se l'utente ha i permessi nella pagina corrente
        /// </summary>
        public bool isPageEnabled(string pagina)
        {
            bool ret = false;
            try
            {
                // Exact match on URL; if permessi is null the exception is caught and the page
                // counts as not enabled.
                System.Data.DataRow[] righe = permessi.Select(string.Format("URL = '{0}'", escapeFiltro(pagina)));
                ret = righe.Length >= 1;
            }
            catch
            { }
            return ret;
        }

        /// <summary>
        /// restituisce vero se ha permesso di modifica nella pagina relativa
        /// </summary>
        public bool isPageWriteEnabled(string pagina)
        {
            bool ret = false;
            try
            {
                // Same exact URL match as isPageEnabled, against the table holding only writable
                // permissions.
                System.Data.DataRow[] righe = permessiWrite.Select(string.Format("URL = '{0}'", escapeFiltro(pagina)));
                ret = righe.Length >= 1;
            }
            catch
            { }
            return ret;
        }

        /// <summary>
        /// raddoppia gli apici per l'uso in un filtro DataTable
        /// </summary>
        protected static string escapeFiltro(string valore)
        {
            // Doubles each apostrophe so the value stays one literal in a DataTable filter: "a'b"
            // becomes "a''b", giving URL = 'a''b'. Null is passed through unchanged.
            return valore == null ? null : valore.Replace("'", "''");
        }


        #endregion


        #region metodi estesi


        /// <summary>
        /// Recupera il nome pagina da tabella permessi
        /// </summary>
        public string nomePaginaDaPermessi(string url)
        {
            string ret = "";
            try
            {
                // Takes the NOME of the first matching permission; no match makes [0] throw, so
                // the result stays "".
                ret = permessi.Select(string.Format("URL = '{0}'", escapeFiltro(url)))[0]["NOME"].ToString();
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Restituisce il CognomeNome per lo username specificato
        /// </summary>
        public string CognomeNomeDaUsername(string userName)
        {
            string ret = "-";
            try
            {
                // Matches on user name alone, so with the same name in two domains the first row
                // returned is used.
                DataLayer_AnagGen.UTENTERow riga = DataWrap.DW.taUtente.getByUserName(userName)[0];
                ret = string.Format("{0} {1}", riga.COGNOME, riga.NOME);
            }
            catch
            { }
            return ret;

        }
        public string CognomeNomeMatrDaMatricola(string matricola)
        {
            string ret = "-";
            try
            {
                // Same "-" fallback; the matricola is echoed from the found row in parentheses.
                DataLayer_AnagGen.UTENTERow riga = DataWrap.DW.taUtente.getByMatricola(matricola)[0];
                ret = string.Format("{0} {1} ({2})", riga.COGNOME, riga.NOME, riga.MATRICOLA);
            }
            catch
            { }
            return ret;

        }
        /// <summary>
        /// Restituisce il CognomeNome per lo username specificato
        /// </summary>
        public string CognomeNomeDaUsername(string userName, string dominio)
        {
            string ret = "-";
            try
            {
                // Domain-aware variant; CognomeNomeDaUser calls it when the name contains a
                // backslash.
                DataLayer_AnagGen.UTENTERow riga = DataWrap.DW.taUtente.GetDataByUtenteDominio(userName, dominio)[0];
                ret = string.Format("{0} {1}", riga.COGNOME, riga.NOME);
            }
            catch
            { }
            return ret;

        }

        /// <summary>
        /// Restituisce l'email per lo username specificato
        /// </summary>
        public string emailDaUsername(string userName)
        {
            string ret = "-";
            try
            {
                DataLayer_AnagGen.UTENTERow riga = DataWrap.DW.taUtente.getByUserName(userName)[0];
                // "-" comes back when no row matches or the query throws.
                ret = riga.EMAIL;
            }
            catch
            { }
            return ret;

        }

        public string emailDaUsername(string userName, string dominio)
        {
            string ret = "-";
            try
            {
                // Same as the one-argument overload but the user row must also match the domain.
                DataLayer_AnagGen.UTENTERow riga = DataWrap.DW.taUtente.GetDataByUtenteDominio(userName, dominio)[0];
                ret = riga.EMAIL;
            }
            catch
            { }
            return ret;

        }

        /// <summary>
        /// Restituisce l'email per il cognome nome specificato
        /// </summary>
        public string emailDaCognomeNome(string CognomeNome)
        {
            string ret = "-";
            try
            {
                // Lookup by the combined surname-and-name text; "-" when nothing matches.
                DataLayer_AnagGen.UTENTERow riga = DataWrap.DW.taUtente.getByCognomeNome(CognomeNome)[0];
                ret = riga.EMAIL;
            }
            catch
            { }
            return ret;

        }

        /// <summary>
        /// restituisce il cognome nome da user
        /// </summary>
        public string CognomeNomeDaUser(string userNameFull)
        {
            string ret = "-";
            // distinguo tra utenza Windows classica e standard
            if (userNameFull.IndexOf('\\') > -1)
            {
                string[] arrUser = userNameFull.Split('\\');
                ret = CognomeNomeDaUsername(arrUser[1], arrUser[0]);
            }
            else
            {
                ret = CognomeNomeDaUsername(userNameFull);
            }
            return ret;
        }

        /// <summary>
        /// funzioni di cui utente ha diritti
        /// </summary>
        public DataLayer_AnagGen.FUNZIONEDataTable funzioniUtente(string codModulo, string user_name)
        {
            // Passes straight through to the table adapter; exceptions are not caught here.
            DataLayer_AnagGen.FUNZIONEDataTable tab = DataWrap.DW.taFunzione.getFunByDiritti_999(codModulo, user_name);
            return tab;
        }

        /// <summary>
        /// restituisce datatable elenco utenti con il diritto indicato
        /// </summary>
        public DataLayer_AnagGen.UTENTEDataTable elencoDaDiritti(string codModulo, string codFunzione)
        {
            // No caching and no exception handling; callers such as elencoEmailDaDiritti catch
            // errors themselves.
            DataLayer_AnagGen.UTENTEDataTable tab = DataWrap.DW.taUtente.getElencoByDiritti(codModulo, codFunzione);
            return tab;
        }

        /// <summary>
        /// restituisce elenco email degli utenti con il diritto indicato
        /// </summary>
        public string elencoEmailDaDiritti(string codModulo, string codFunzione)
        {
            char delimiter = ',';
            string ret = "";
            try
            {
                foreach (DataLayer_AnagGen.UTENTERow riga in elencoDaDiritti(codModulo, codFunzione))
                {
                    // Each email is followed by ", ", so two users give "A, B, " before trimming.
                    ret += string.Format("{0}{1} ", riga.EMAIL, delimiter);
                }
                if (ret.Length > 2)
                {
                    // Removes the trailing ", ", turning "A, B, " into "A, B"; with no users the
                    // string stays "".
                    ret = ret.Substring(0, ret.Length - 2);
                }

            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Crea un utente richiedendo parametri
        /// </summary>
        public bool creaUtente(string dominio, string username, string cognome, string nome, string cod_cdc, string email,
            string matricola, string sigla)
        {
            bool ret = false;
            try
            {
                // Fixed literal values fill the remaining columns; any insert error, such as a
                // duplicate key, makes the method return false without logging.
                DataWrap.DW.taUtente.Insert(dominio, username, cognome, nome, "1", matricola, cod_cdc, email,
                    sigla, "IT", "s");
                ret = true;
            }
            catch
            {

            }
            return ret;
        }

        /// <summary>Assegna un diritto ad un utente</summary>
        public bool assegnaDirittoUtente(string username, string cod_cdc, string cod_modulo, string cod_funzione)
        {
            bool ret = false;
            try
            {
                // The last argument is a fixed literal; failures are logged and reported as false.
                DataWrap.DW.taDiritti.Insert(username, cod_cdc, cod_modulo, cod_funzione, "-1");
                ret = true;
            }
            catch (Exception Ex)
            {
                lg.ErrorException("Eccezione: {0}", Ex);
            }
            return ret;
        }

        /// <summary>Rimuove un diritto ad un utente</summary>
        public bool rimuoviDirittoUtente(string username, string cod_cdc, string cod_modulo, string cod_funzione)
        {
            bool ret = false;
            try
            {
                // Deletes by the full key of username, cost centre, module and function; as far as
                // this code shows, a call that matches no row still returns true.
                DataWrap.DW.taDiritti.DeleteQuery(username, cod_cdc, cod_modulo, cod_funzione);
                ret = true;
            }
            catch (Exception Ex)
            {
                lg.ErrorException("Eccezione: {0}", Ex);
            }
            return ret;
        }

        /// <summary>
        /// restituisce datatable elenco cdc abilitati per l'utente
        /// </summary>
        public virtual DataLayer_AnagGen.CDCDataTable getEnabledCdc(string cod_modulo)
        {

            DataLayer_AnagGen.CDCDataTable tab = new DataLayer_AnagGen.CDCDataTable();
            // The session key does not contain cod_modulo, so after the first call the cached
            // table is returned for any module; clearAllUserData does not remove it either.
            if (utils.obj.isInSessionObject("CdcEnabled4user4module"))
            {
                tab = (DataLayer_AnagGen.CDCDataTable)utils.obj.objSessionObj("CdcEnabled4user4module");
            }
            else
            {

                // The query uses the session user name without domain, unlike the domain-aware
                // rights queries.
                tab = DataWrap.DW.taCdc.getEnabledCDC(utente, cod_modulo);
                utils.obj.setSessionVal("CdcEnabled4user4module", tab);
            }
            return tab;
        }

        #endregion

        /// <summary>Oggetto in Session utilizzato per l'Utente Loggato!</summary>
        public static user_std UtSn = new user_std();


    }
}
