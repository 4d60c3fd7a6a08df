/*
 * Reads users and their rights, keyed by an AD account name, from anag_utenti and anag_diritti
 * into typed tables. Each DataTable subclass passes its name, a row factory and column name/type
 * pairs to TabellaTipizzata, and each row reads its columns through valore<T>. The adapters in the
 * second namespace fill those tables from SQL via riempi, with the arguments listed in @p0, @p1…
 * order.
 */
using System;
using System.Data;

namespace LantaRel
{
    /// <summary>
    /// registro utenti e diritti per nome AD (DOMINIO\utente)
    /// </summary>
    public class DS_Anagrafica : DataSet
    {
        public class UtentiDataTable : TabellaTipizzata<UtentiRow>
        {
            public UtentiDataTable() : base("Utenti", b => new UtentiRow(b),
                "utente_ad", typeof(string), "Cognome", typeof(string), "Nome", typeof(string), "email", typeof(string)) { }
        }
        public class UtentiRow : RigaTipizzata
        {
            internal UtentiRow(DataRowBuilder b) : base(b) { }
            public string Cognome { get { return valore<string>("Cognome"); } }
            public string Nome { get { return valore<string>("Nome"); } }
            public string email { get { return valore<string>("email"); } }
        }

        public class DirittiDataTable : TabellaTipizzata<DirittiRow>
        {
            public DirittiDataTable() : base("Diritti", b => new DirittiRow(b),
                "utente_ad", typeof(string), "cod_modulo", typeof(string), "cod_funzione", typeof(string)) { }
        }
        public class DirittiRow : RigaTipizzata
        {
            internal DirittiRow(DataRowBuilder b) : base(b) { }
        }
    }
}

namespace LantaRel.DS_AnagraficaTableAdapters
{
    using static LantaRel.DS_Anagrafica;

    public class UtentiTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The account name must match utente_ad exactly as it is passed.
        /// </summary>
        public UtentiDataTable getByKey(string utenteAD)
        {
            return riempi<UtentiDataTable>("SELECT * FROM anag_utenti WHERE utente_ad = @p0", utenteAD);
        }
    }

    public class DirittiTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// A row comes back only when all three values match, so the check covers one function of
        /// one module for one account.
        /// </summary>
        public DirittiDataTable getByUserModFun(string utenteAD, string codModulo, string codFunzione)
        {
            return riempi<DirittiDataTable>("SELECT * FROM anag_diritti WHERE utente_ad = @p0 AND cod_modulo = @p1 AND cod_funzione = @p2",
                utenteAD, codModulo, codFunzione);
        }
    }
}
