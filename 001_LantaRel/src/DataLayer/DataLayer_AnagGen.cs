/*
 * Handles users, their rights by module, function and cdc, and the permission catalogue, across
 * the diritti, utente, funzione, cdc, permessi and permessi2funzione tables. Typed tables declare
 * the columns read back, and each row type exposes the columns it needs through valore<T>. The
 * adapters read with riempi and write with esegui, binding arguments to @p0, @p1… in order.
 * Several queries reach diritti through utente, so a right is tied to a domain only through the
 * user row with the same username.
 */
using System;
using System.Data;

namespace LantaRel
{
    /// <summary>
    /// registro utenti, diritti e permessi per dominio/utente
    /// </summary>
    public class DataLayer_AnagGen : DataSet
    {
        public class DIRITTIDataTable : TabellaTipizzata<DIRITTIRow>
        {
            /// <summary>
            /// A right is keyed by user, cdc, module and function, the four columns that
            /// DeleteQuery matches.
            /// </summary>
            public DIRITTIDataTable() : base("DIRITTI", b => new DIRITTIRow(b),
                "USERNAME", typeof(string), "COD_CDC", typeof(string), "COD_MODULO", typeof(string),
                "COD_FUNZIONE", typeof(string), "VALORE", typeof(string)) { }
        }
        public class DIRITTIRow : RigaTipizzata
        {
            internal DIRITTIRow(DataRowBuilder b) : base(b) { }
            public string USERNAME { get { return valore<string>("USERNAME"); } }
            public string COD_CDC { get { return valore<string>("COD_CDC"); } }
            public string COD_MODULO { get { return valore<string>("COD_MODULO"); } }
            public string COD_FUNZIONE { get { return valore<string>("COD_FUNZIONE"); } }
        }

        public class PermessiDataTable : TabellaTipizzata<PermessiRow>
        {
            /// <summary>
            /// NUMERO orders the permissions inside a GRUPPO in PermessiTableAdapter.GetData.
            /// </summary>
            public PermessiDataTable() : base("Permessi", b => new PermessiRow(b),
                "COD_PERMESSO", typeof(string), "GRUPPO", typeof(string), "NUMERO", typeof(int),
                "URL", typeof(string), "NOME", typeof(string)) { }
        }
        public class PermessiRow : RigaTipizzata
        {
            internal PermessiRow(DataRowBuilder b) : base(b) { }
            public string COD_PERMESSO { get { return valore<string>("COD_PERMESSO"); } }
            public string URL { get { return valore<string>("URL"); } }
            public string NOME { get { return valore<string>("NOME"); } }
        }

        public class Permessi2FunzioneDataTable : TabellaTipizzata<Permessi2FunzioneRow>
        {
            /// <summary>
            /// Links a function to a permission, with READWRITE kept as text.
            /// </summary>
            public Permessi2FunzioneDataTable() : base("Permessi2Funzione", b => new Permessi2FunzioneRow(b),
                "COD_FUNZIONE", typeof(string), "COD_PERMESSO", typeof(string), "READWRITE", typeof(string)) { }
        }
        public class Permessi2FunzioneRow : RigaTipizzata
        {
            internal Permessi2FunzioneRow(DataRowBuilder b) : base(b) { }
            public string COD_FUNZIONE { get { return valore<string>("COD_FUNZIONE"); } }
            public string COD_PERMESSO { get { return valore<string>("COD_PERMESSO"); } }
            public string READWRITE { get { return valore<string>("READWRITE"); } }
        }

        public class FUNZIONEDataTable : TabellaTipizzata<FUNZIONERow>
        {
            public FUNZIONEDataTable() : base("FUNZIONE", b => new FUNZIONERow(b),
                "COD_MODULO", typeof(string), "COD_FUNZIONE", typeof(string), "DESCRIZIONE", typeof(string)) { }
        }
        public class FUNZIONERow : RigaTipizzata
        {
            internal FUNZIONERow(DataRowBuilder b) : base(b) { }
            public string COD_FUNZIONE { get { return valore<string>("COD_FUNZIONE"); } }
        }

        public class CDCDataTable : TabellaTipizzata<CDCRow>
        {
            public CDCDataTable() : base("CDC", b => new CDCRow(b), "COD_CDC", typeof(string), "DESCRIZIONE", typeof(string)) { }
        }
        public class CDCRow : RigaTipizzata
        {
            internal CDCRow(DataRowBuilder b) : base(b) { }
            public string COD_CDC { get { return valore<string>("COD_CDC"); } }
        }

        public class UTENTEDataTable : TabellaTipizzata<UTENTERow>
        {
            /// <summary>
            /// GetDataByUtenteDominio identifies a user by DOMINIO and USERNAME together, while the
            /// other lookups use USERNAME alone.
            /// </summary>
            public UTENTEDataTable() : base("UTENTE", b => new UTENTERow(b),
                "DOMINIO", typeof(string), "USERNAME", typeof(string), "COGNOME", typeof(string), "NOME", typeof(string),
                "MATRICOLA", typeof(string), "COD_CDC", typeof(string), "EMAIL", typeof(string), "SIGLA", typeof(string)) { }
        }
        public class UTENTERow : RigaTipizzata
        {
            internal UTENTERow(DataRowBuilder b) : base(b) { }
            public string COGNOME { get { return valore<string>("COGNOME"); } }
            public string NOME { get { return valore<string>("NOME"); } }
            public string MATRICOLA { get { return valore<string>("MATRICOLA"); } }
            public string EMAIL { get { return valore<string>("EMAIL"); } }
            public string SIGLA { get { return valore<string>("SIGLA"); } }
        }
    }
}

namespace LantaRel.DataLayer_AnagGenTableAdapters
{
    using static LantaRel.DataLayer_AnagGen;

    public class DIRITTITableAdapter : TableAdapterBase
    {
        /// <summary>
        /// This is the shared prefix for the domain queries: the join on username alone lets a
        /// domain condition apply to rights, which have no domain column.
        /// </summary>
        const string sel = "SELECT d.* FROM diritti d JOIN utente u ON u.username = d.username ";

        public DIRITTIDataTable GetByUserDominioModulo(string utente, string dominio, string modulo)
        {
            // Returns no rows when no utente row with that username has the given domain.
            return riempi<DIRITTIDataTable>(sel + "WHERE d.username = @p0 AND u.dominio = @p1 AND d.cod_modulo = @p2", utente, dominio, modulo);
        }

        public DIRITTIDataTable GetByUserModulo(string utente, string modulo)
        {
            // There is no join: this returns the rights for the username in any domain, even when
            // no utente row exists.
            return riempi<DIRITTIDataTable>("SELECT * FROM diritti WHERE username = @p0 AND cod_modulo = @p1", utente, modulo);
        }

        public DIRITTIDataTable GetByUserDominioModuloCdc(string utente, string dominio, string modulo, string cdc)
        {
            // Adds the cdc to the three conditions above, narrowing the result to a single cdc.
            return riempi<DIRITTIDataTable>(sel + "WHERE d.username = @p0 AND u.dominio = @p1 AND d.cod_modulo = @p2 AND d.cod_cdc = @p3",
                utente, dominio, modulo, cdc);
        }

        public int Insert(string username, string cod_cdc, string cod_modulo, string cod_funzione, string valore)
        {
            // Positional VALUES in table order: username, cdc, module, function, value.
            return esegui("INSERT INTO diritti VALUES (@p0, @p1, @p2, @p3, @p4)", username, cod_cdc, cod_modulo, cod_funzione, valore);
        }

        public int DeleteQuery(string username, string cod_cdc, string cod_modulo, string cod_funzione)
        {
            // All four key parts must match; the value column plays no part in the delete.
            return esegui("DELETE FROM diritti WHERE username = @p0 AND cod_cdc = @p1 AND cod_modulo = @p2 AND cod_funzione = @p3",
                username, cod_cdc, cod_modulo, cod_funzione);
        }
    }

    public class PermessiTableAdapter : TableAdapterBase
    {
        public PermessiDataTable GetData()
        {
            // Sorted by group, then by number within the group.
            return riempi<PermessiDataTable>("SELECT * FROM permessi ORDER BY gruppo, numero");
        }
    }

    public class Permessi2FunzioneTableAdapter : TableAdapterBase
    {
        public Permessi2FunzioneDataTable GetData()
        {
            return riempi<Permessi2FunzioneDataTable>("SELECT * FROM permessi2funzione");
        }
    }

    public class FUNZIONETableAdapter : TableAdapterBase
    {
        /// <summary>funzioni del modulo per cui l'utente ha diritti, su qualunque cdc</summary>
        public FUNZIONEDataTable getFunByDiritti_999(string codModulo, string user_name)
        {
            // Using EXISTS rather than a join means each function appears once even when the user
            // holds it on several cdc. For example, rights on two cdc for one function still give
            // one row, and no cdc filter is applied.
            return riempi<FUNZIONEDataTable>("SELECT f.* FROM funzione f WHERE f.cod_modulo = @p0 AND EXISTS (SELECT 1 FROM diritti d " +
                "WHERE d.cod_modulo = f.cod_modulo AND d.cod_funzione = f.cod_funzione AND d.username = @p1) ORDER BY f.cod_funzione",
                codModulo, user_name);
        }
    }

    public class CDCTableAdapter : TableAdapterBase
    {
        public CDCDataTable getEnabledCDC(string utente, string cod_modulo)
        {
            // This uses the same EXISTS pattern: it lists once each cdc where the user holds at
            // least one right in the module, whatever the function.
            return riempi<CDCDataTable>("SELECT c.* FROM cdc c WHERE EXISTS (SELECT 1 FROM diritti d WHERE d.cod_cdc = c.cod_cdc " +
                "AND d.username = @p0 AND d.cod_modulo = @p1) ORDER BY c.cod_cdc", utente, cod_modulo);
        }
    }

    public class UTENTETableAdapter : TableAdapterBase
    {
        public UTENTEDataTable GetDataByUtenteDominio(string utente, string dominio)
        {
            // This is the only user lookup that also checks the domain.
            return riempi<UTENTEDataTable>("SELECT * FROM utente WHERE username = @p0 AND dominio = @p1", utente, dominio);
        }

        public UTENTEDataTable getByUserName(string username)
        {
            // The username alone is checked, so users with that name in several domains all come
            // back.
            return riempi<UTENTEDataTable>("SELECT * FROM utente WHERE username = @p0", username);
        }

        public UTENTEDataTable getByMatricola(string matricola)
        {
            return riempi<UTENTEDataTable>("SELECT * FROM utente WHERE matricola = @p0", matricola);
        }

        public UTENTEDataTable getByCognomeNome(string cognomeNome)
        {
            // Matches cognome, one space and nome exactly as stored: cognome 'A' with nome 'B'
            // needs 'A B'. A different case, an extra space or a null nome finds nothing.
            return riempi<UTENTEDataTable>("SELECT * FROM utente WHERE cognome || ' ' || nome = @p0", cognomeNome);
        }

        public UTENTEDataTable getElencoByDiritti(string codModulo, string codFunzione)
        {
            // Returns the users who hold the given module and function right on at least one cdc,
            // each listed once, sorted by surname and then name.
            return riempi<UTENTEDataTable>("SELECT * FROM utente u WHERE EXISTS (SELECT 1 FROM diritti d WHERE d.username = u.username " +
                "AND d.cod_modulo = @p0 AND d.cod_funzione = @p1) ORDER BY cognome, nome", codModulo, codFunzione);
        }

        public int Insert(string dominio, string username, string cognome, string nome, string attivo, string matricola,
            string cod_cdc, string email, string sigla, string lingua, string abilitato)
        {
            // Eleven positional values go in table order. attivo, lingua and abilitato are written
            // here even though UTENTEDataTable does not read them back.
            return esegui("INSERT INTO utente VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                dominio, username, cognome, nome, attivo, matricola, cod_cdc, email, sigla, lingua, abilitato);
        }
    }

    /// <summary>
    /// These three adapters declare nothing beyond what TableAdapterBase provides.
    /// </summary>
    public class UserDataTableAdapter : TableAdapterBase { }

    public class UserDataExtTableAdapter : TableAdapterBase { }

    public class LogUpdateDbTableAdapter : TableAdapterBase { }
}
