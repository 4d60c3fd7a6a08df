/*
 * Supplies the suggestion lists, the next protocol number and contact data for sources. Most lists
 * share one shape: a label that is shown and a value that is stored. SuggerimentiDataTable fixes
 * those two columns, and each view table adds only its name. On the adapter side,
 * SuggerimentiTableAdapter searches a fixed view and SuggerimentiDocTableAdapter builds its list
 * from documents dated inside a period; the concrete adapters only supply the view name or the
 * column pair. Matching is a substring test with ILIKE that ignores case, and arguments bind to
 * @p0, @p1… in the order given.
 */
using System;
using System.Data;

namespace LantaRel
{
    /// <summary>
    /// elenchi per i suggerimenti (label mostrata, value memorizzato), protocollo, fonti
    /// </summary>
    public class DS_utils : DataSet
    {
        /// <summary>
        /// tabella label/value comune alle viste di suggerimento
        /// </summary>
        public abstract class SuggerimentiDataTable<TRow> : TabellaTipizzata<TRow> where TRow : DataRow
        {
            /// <summary>
            /// Passes the fixed label/value column pair, so subclasses give only the table name and
            /// the row factory.
            /// </summary>
            protected SuggerimentiDataTable(string nome, Func<DataRowBuilder, TRow> creaRiga)
                : base(nome, creaRiga, "label", typeof(string), "value", typeof(string)) { }
        }
        /// <summary>
        /// Holds the accessors for both columns; the concrete row types add nothing to them.
        /// </summary>
        public abstract class SuggerimentiRow : RigaTipizzata
        {
            protected SuggerimentiRow(DataRowBuilder b) : base(b) { }
            public string label { get { return valore<string>("label"); } }
            public string value { get { return valore<string>("value"); } }
        }

        /// <summary>
        /// Each pair below binds a view or query name to a row type, and the adapters further down
        /// fill these tables.
        /// </summary>
        public class v_selFontiDataTable : SuggerimentiDataTable<v_selFontiRow> { public v_selFontiDataTable() : base("v_selFonti", b => new v_selFontiRow(b)) { } }
        public class v_selFontiRow : SuggerimentiRow { internal v_selFontiRow(DataRowBuilder b) : base(b) { } }
        public class v_selCommesseDataTable : SuggerimentiDataTable<v_selCommesseRow> { public v_selCommesseDataTable() : base("v_selCommesse", b => new v_selCommesseRow(b)) { } }
        public class v_selCommesseRow : SuggerimentiRow { internal v_selCommesseRow(DataRowBuilder b) : base(b) { } }
        public class v_selFasiDataTable : SuggerimentiDataTable<v_selFasiRow> { public v_selFasiDataTable() : base("v_selFasi", b => new v_selFasiRow(b)) { } }
        public class v_selFasiRow : SuggerimentiRow { internal v_selFasiRow(DataRowBuilder b) : base(b) { } }
        public class v_selAutoriDataTable : SuggerimentiDataTable<v_selAutoriRow> { public v_selAutoriDataTable() : base("v_selAutori", b => new v_selAutoriRow(b)) { } }
        public class v_selAutoriRow : SuggerimentiRow { internal v_selAutoriRow(DataRowBuilder b) : base(b) { } }
        public class v_tbDocs_selFontiDataTable : SuggerimentiDataTable<v_tbDocs_selFontiRow> { public v_tbDocs_selFontiDataTable() : base("v_tbDocs_selFonti", b => new v_tbDocs_selFontiRow(b)) { } }
        public class v_tbDocs_selFontiRow : SuggerimentiRow { internal v_tbDocs_selFontiRow(DataRowBuilder b) : base(b) { } }
        public class v_tbDocs_selCommesseDataTable : SuggerimentiDataTable<v_tbDocs_selCommesseRow> { public v_tbDocs_selCommesseDataTable() : base("v_tbDocs_selCommesse", b => new v_tbDocs_selCommesseRow(b)) { } }
        public class v_tbDocs_selCommesseRow : SuggerimentiRow { internal v_tbDocs_selCommesseRow(DataRowBuilder b) : base(b) { } }
        public class v_tbDocs_selFasiDataTable : SuggerimentiDataTable<v_tbDocs_selFasiRow> { public v_tbDocs_selFasiDataTable() : base("v_tbDocs_selFasi", b => new v_tbDocs_selFasiRow(b)) { } }
        public class v_tbDocs_selFasiRow : SuggerimentiRow { internal v_tbDocs_selFasiRow(DataRowBuilder b) : base(b) { } }
        public class v_tbDocs_selOggettoDataTable : SuggerimentiDataTable<v_tbDocs_selOggettoRow> { public v_tbDocs_selOggettoDataTable() : base("v_tbDocs_selOggetto", b => new v_tbDocs_selOggettoRow(b)) { } }
        public class v_tbDocs_selOggettoRow : SuggerimentiRow { internal v_tbDocs_selOggettoRow(DataRowBuilder b) : base(b) { } }
        public class v_tbDocs_selRedattoreDataTable : SuggerimentiDataTable<v_tbDocs_selRedattoreRow> { public v_tbDocs_selRedattoreDataTable() : base("v_tbDocs_selRedattore", b => new v_tbDocs_selRedattoreRow(b)) { } }
        public class v_tbDocs_selRedattoreRow : SuggerimentiRow { internal v_tbDocs_selRedattoreRow(DataRowBuilder b) : base(b) { } }

        public class AnagSuggestTagsDataTable : TabellaTipizzata<AnagSuggestTagsRow>
        {
            /// <summary>
            /// A single column; its adapter selects tag aliased to this name.
            /// </summary>
            public AnagSuggestTagsDataTable() : base("AnagSuggestTags", b => new AnagSuggestTagsRow(b), "TagAutocomplete", typeof(string)) { }
        }
        public class AnagSuggestTagsRow : RigaTipizzata
        {
            internal AnagSuggestTagsRow(DataRowBuilder b) : base(b) { }
            public string TagAutocomplete { get { return valore<string>("TagAutocomplete"); } }
        }

        public class stp_calcolaProtocolloDataTable : TabellaTipizzata<stp_calcolaProtocolloRow>
        {
            /// <summary>
            /// nextProto and Anno are the two values that insertQuery also takes from the same
            /// database function.
            /// </summary>
            public stp_calcolaProtocolloDataTable() : base("stp_calcolaProtocollo", b => new stp_calcolaProtocolloRow(b),
                "nextProto", typeof(int), "Anno", typeof(int)) { }
        }
        public class stp_calcolaProtocolloRow : RigaTipizzata
        {
            internal stp_calcolaProtocolloRow(DataRowBuilder b) : base(b) { }
            public int nextProto { get { return valore<int>("nextProto"); } }
            public int Anno { get { return valore<int>("Anno"); } }
        }

        public class v_selEmailFornitoriDataTable : TabellaTipizzata<v_selEmailFornitoriRow>
        {
            public v_selEmailFornitoriDataTable() : base("v_selEmailFornitori", b => new v_selEmailFornitoriRow(b),
                "CodForn", typeof(string), "Email", typeof(string)) { }
        }
        public class v_selEmailFornitoriRow : RigaTipizzata
        {
            internal v_selEmailFornitoriRow(DataRowBuilder b) : base(b) { }
            public string Email { get { return valore<string>("Email"); } }
        }

        public class v_selFonti_explDataTable : TabellaTipizzata<v_selFonti_explRow>
        {
            public v_selFonti_explDataTable() : base("v_selFonti_expl", b => new v_selFonti_explRow(b),
                "Fonte", typeof(string), "Fax", typeof(string), "Email", typeof(string)) { }
        }
        public class v_selFonti_explRow : RigaTipizzata
        {
            internal v_selFonti_explRow(DataRowBuilder b) : base(b) { }
            public string Fax { get { return valore<string>("Fax"); } }
        }
    }
}

namespace LantaRel.DS_utilsTableAdapters
{
    using static LantaRel.DS_utils;

    /// <summary>
    /// suggerimenti da una vista label/value: il testo digitato è cercato dentro la label
    /// </summary>
    public abstract class SuggerimentiTableAdapter<T> : TableAdapterBase where T : DataTable, new()
    {
        protected abstract string vista { get; }

        public T getByLikeSearch(string testo)
        {
            // Worked cases: testo 'ros' matches labels such as 'Rossi' or 'PROSA'. An empty testo
            // gives '%%' and returns every distinct label/value pair whose label is not null. A
            // null testo makes the concatenation null in PostgreSQL, so no row matches. DISTINCT
            // removes repeated pairs from the view.
            return riempi<T>("SELECT DISTINCT label, value FROM " + vista + " WHERE label ILIKE '%' || @p0 || '%' ORDER BY label", testo);
        }
    }

    /// <summary>
    /// suggerimenti tratti dai soli documenti con data nel periodo indicato
    /// </summary>
    public abstract class SuggerimentiDocTableAdapter<T> : TableAdapterBase where T : DataTable, new()
    {
        /// <summary>
        /// colonne must alias its columns as label and value, because the outer query filters and
        /// sorts on label.
        /// </summary>
        protected abstract string colonne { get; }

        public T getByLikeSearch(DateTime dataDa, DateTime dataA, string testo)
        {
            // The inner query limits documents to the half-open period on datadoc and projects the
            // two columns; the outer query drops duplicates and filters on label. For example, if
            // three documents in the period share fonte 'X', the list shows 'X' once.
            return riempi<T>("SELECT DISTINCT * FROM (SELECT " + colonne + " FROM v_tbdocumenti WHERE datadoc >= @p0 AND datadoc < @p1) s " +
                "WHERE label ILIKE '%' || @p2 || '%' ORDER BY label", dataDa, dataA, testo);
        }
    }

    /// <summary>
    /// Each of these adapters only names its view.
    /// </summary>
    public class v_selFontiTableAdapter : SuggerimentiTableAdapter<v_selFontiDataTable> { protected override string vista { get { return "v_selfonti"; } } }
    public class v_selCommesseTableAdapter : SuggerimentiTableAdapter<v_selCommesseDataTable> { protected override string vista { get { return "v_selcommesse"; } } }
    public class v_selFasiTableAdapter : SuggerimentiTableAdapter<v_selFasiDataTable> { protected override string vista { get { return "v_selfasi"; } } }
    public class v_selAutoriTableAdapter : SuggerimentiTableAdapter<v_selAutoriDataTable> { protected override string vista { get { return "v_selautori"; } } }
    /// <summary>
    /// The document-based lists use the same column for label and value, so the text shown is also
    /// the text stored.
    /// </summary>
    public class v_tbDocs_selFontiTableAdapter : SuggerimentiDocTableAdapter<v_tbDocs_selFontiDataTable> { protected override string colonne { get { return "fonte AS label, fonte AS value"; } } }
    public class v_tbDocs_selCommesseTableAdapter : SuggerimentiDocTableAdapter<v_tbDocs_selCommesseDataTable> { protected override string colonne { get { return "commessa AS label, commessa AS value"; } } }
    public class v_tbDocs_selFasiTableAdapter : SuggerimentiDocTableAdapter<v_tbDocs_selFasiDataTable> { protected override string colonne { get { return "fase AS label, fase AS value"; } } }
    public class v_tbDocs_selRedattoreTableAdapter : SuggerimentiDocTableAdapter<v_tbDocs_selRedattoreDataTable> { protected override string colonne { get { return "redattore AS label, redattore AS value"; } } }

    public class v_tbDocs_selOggettoTableAdapter : TableAdapterBase
    {
        public v_tbDocs_selOggettoDataTable getByLikeSearch(string testo)
        {
            // Unlike the other document lists, this one has no period: it searches all of
            // tbdocumenti, reads the table rather than the view, and ORDER BY 1 sorts on the
            // label.
            return riempi<v_tbDocs_selOggettoDataTable>("SELECT DISTINCT oggetto AS label, oggetto AS value FROM tbdocumenti " +
                "WHERE oggetto ILIKE '%' || @p0 || '%' ORDER BY 1", testo);
        }
    }

    public class AnagSuggestTagsTableAdapter : TableAdapterBase
    {
        public AnagSuggestTagsDataTable getByLikeSearch(string testo)
        {
            // There is no DISTINCT here, so each matching anagtags row gives one suggestion.
            return riempi<AnagSuggestTagsDataTable>("SELECT tag AS tagautocomplete FROM anagtags WHERE tag ILIKE '%' || @p0 || '%' ORDER BY tag", testo);
        }
    }

    public class stp_calcolaProtocolloTableAdapter : TableAdapterBase
    {
        public stp_calcolaProtocolloDataTable GetData()
        {
            // This only shows what the function yields at the moment of the call. insertQuery
            // calls the function again inside its INSERT, so the number stored comes from that
            // second call.
            return riempi<stp_calcolaProtocolloDataTable>("SELECT * FROM stp_calcolaprotocollo()");
        }
    }

    public class v_selEmailFornitoriTableAdapter : TableAdapterBase
    {
        public v_selEmailFornitoriDataTable getByCodForn(string codForn)
        {
            // chiavefonte is applied to both the column and the argument, so rows match when the
            // two keys it derives are equal, not only when the texts are identical.
            return riempi<v_selEmailFornitoriDataTable>("SELECT * FROM v_selemailfornitori WHERE chiavefonte(codforn) = chiavefonte(@p0)", codForn);
        }
    }

    public class v_selFonti_explTableAdapter : TableAdapterBase
    {
        public v_selFonti_explDataTable getByFonte(string fonte)
        {
            // This uses the same key comparison as getByCodForn, applied to the fonte column of
            // v_selfonti_expl.
            return riempi<v_selFonti_explDataTable>("SELECT * FROM v_selfonti_expl WHERE chiavefonte(fonte) = chiavefonte(@p0)", fonte);
        }
    }
}
