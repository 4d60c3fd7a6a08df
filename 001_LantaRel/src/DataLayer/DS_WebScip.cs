/*
 * Stores and searches archived documents, the tags linked to each document and the metadata sets
 * users save, in a PostgreSQL database. Typed tables declare the columns that are read back. Each
 * adapter method passes its SQL and arguments, listed in @p0, @p1… order, to riempi for rows,
 * scalare for a single value or esegui for commands. Document reads go through the v_tbdocumenti
 * view and writes go to tbdocumenti directly. The search listing and the search count share one
 * WHERE clause, and insertion takes its protocol year and number from stp_calcolaprotocollo()
 * inside the INSERT itself.
 */
using System;
using System.Data;

namespace LantaRel
{
    /// <summary>
    /// documenti archiviati, loro tag, set di metadati salvati dagli utenti
    /// </summary>
    public class DS_WebScip : DataSet
    {
        /// <summary>
        /// The columns are declared in the order of the name/type pairs. The tbDocumentiRow
        /// accessors below look columns up by these names, so a rename must change both places.
        /// </summary>
        public class tbDocumentiDataTable : TabellaTipizzata<tbDocumentiRow>
        {
            public tbDocumentiDataTable() : base("tbDocumenti", b => new tbDocumentiRow(b),
                "idxFile", typeof(int), "NomeFile", typeof(string), "Nome", typeof(string), "fullPath", typeof(string),
                "Commessa", typeof(string), "DataDoc", typeof(DateTime), "DataRic", typeof(DateTime), "Fase", typeof(string),
                "Fonte", typeof(string), "InOut", typeof(string), "Oggetto", typeof(string), "Numero", typeof(int),
                "Anno", typeof(int), "Redattore", typeof(string), "isRed", typeof(bool)) { }
        }
        public class tbDocumentiRow : RigaTipizzata
        {
            internal tbDocumentiRow(DataRowBuilder b) : base(b) { }
            public int idxFile { get { return valore<int>("idxFile"); } }
            public string NomeFile { get { return valore<string>("NomeFile"); } }
            public string Nome { get { return valore<string>("Nome"); } }
            public string fullPath { get { return valore<string>("fullPath"); } }
            public string Commessa { get { return valore<string>("Commessa"); } }
            public DateTime DataDoc { get { return valore<DateTime>("DataDoc"); } }
            public DateTime DataRic { get { return valore<DateTime>("DataRic"); } }
            public string Fase { get { return valore<string>("Fase"); } }
            public string Fonte { get { return valore<string>("Fonte"); } }
            public string InOut { get { return valore<string>("InOut"); } }
            public string Oggetto { get { return valore<string>("Oggetto"); } }
            public int Numero { get { return valore<int>("Numero"); } }
            public int Anno { get { return valore<int>("Anno"); } }
            public string Redattore { get { return valore<string>("Redattore"); } }
            public bool isRed { get { return valore<bool>("isRed"); } }
        }

        public class Tags2DocDataTable : TabellaTipizzata<Tags2DocRow>
        {
            public Tags2DocDataTable() : base("Tags2Doc", b => new Tags2DocRow(b), "idxFile", typeof(int), "idxTag", typeof(int)) { }
        }
        public class Tags2DocRow : RigaTipizzata
        {
            internal Tags2DocRow(DataRowBuilder b) : base(b) { }
            public int idxTag { get { return valore<int>("idxTag"); } }
        }

        public class tbMetaDataSetDataTable : TabellaTipizzata<tbMetaDataSetRow>
        {
            public tbMetaDataSetDataTable() : base("tbMetaDataSet", b => new tbMetaDataSetRow(b),
                "userId", typeof(string), "setName", typeof(string), "Commessa", typeof(string), "Fase", typeof(string),
                "Fonte", typeof(string), "Oggetto", typeof(string), "DataRic", typeof(DateTime), "DataDoc", typeof(DateTime),
                "path", typeof(string), "InOut", typeof(string), "isProto", typeof(bool), "isRed", typeof(bool), "tags", typeof(string)) { }
        }
        public class tbMetaDataSetRow : RigaTipizzata
        {
            internal tbMetaDataSetRow(DataRowBuilder b) : base(b) { }
            public string Commessa { get { return valore<string>("Commessa"); } }
            public string Fase { get { return valore<string>("Fase"); } }
            public string Fonte { get { return valore<string>("Fonte"); } }
            public string Oggetto { get { return valore<string>("Oggetto"); } }
            public DateTime DataRic { get { return valore<DateTime>("DataRic"); } }
            public DateTime DataDoc { get { return valore<DateTime>("DataDoc"); } }
            public string path { get { return valore<string>("path"); } }
            public string InOut { get { return valore<string>("InOut"); } }
            public bool isProto { get { return valore<bool>("isProto"); } }
            public bool isRed { get { return valore<bool>("isRed"); } }
            public string tags { get { return valore<string>("tags"); } }
        }

        public class stp_userLoginRefreshDbDataTable : TabellaTipizzata<stp_userLoginRefreshDbRow>
        {
            public stp_userLoginRefreshDbDataTable() : base("stp_userLoginRefreshDb", b => new stp_userLoginRefreshDbRow(b), "msecExec", typeof(string)) { }
        }
        public class stp_userLoginRefreshDbRow : RigaTipizzata
        {
            internal stp_userLoginRefreshDbRow(DataRowBuilder b) : base(b) { }
            public string msecExec { get { return valore<string>("msecExec"); } }
        }
    }
}

namespace LantaRel.DS_WebScipTableAdapters
{
    using static LantaRel.DS_WebScip;

    public class tbDocumentiTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// filtri della ricerca: periodo su DataDoc, riservati solo se ammessi, "*" (o vuoto) = qualunque valore,
        /// testo libero cercato in oggetto, nome file, fonte, fase, commessa e tag del documento
        /// </summary>
        const string filtri = " FROM v_tbdocumenti WHERE datadoc >= @p0 AND datadoc < @p1 AND (@p2 OR NOT isred)" +
            " AND (coalesce(@p3::text, '*') IN ('*', '') OR commessa = @p3) AND (coalesce(@p4::text, '*') IN ('*', '') OR fase = @p4)" +
            " AND (coalesce(@p5::text, '*') IN ('*', '') OR fonte = @p5) AND (coalesce(@p6::text, '*') IN ('*', '') OR inout = @p6)" +
            " AND (coalesce(@p7::text, '*') IN ('*', '') OR redattore = @p7) AND (coalesce(@p8::text, '*') IN ('*', '')" +
            " OR concat_ws(' ', oggetto, nomefile, fonte, fase, commessa, (SELECT string_agg(t.tag, ' ') FROM tags2doc d" +
            " JOIN anagtags t ON t.idxtag = d.idxtag WHERE d.idxfile = v_tbdocumenti.idxfile)) ILIKE '%' || @p8 || '%')";

        public tbDocumentiDataTable getByIdxFile(int idxFile)
        {
            return riempi<tbDocumentiDataTable>("SELECT * FROM v_tbdocumenti WHERE idxfile = @p0", idxFile);
        }

        /// <summary>
        /// numero &gt; 0 keeps out documents stored without a protocol, which insertQuery saves
        /// with numero 0, so a request for number 0 returns no rows.
        /// </summary>
        public tbDocumentiDataTable getByProto(int anno, int numero)
        {
            return riempi<tbDocumentiDataTable>("SELECT * FROM v_tbdocumenti WHERE anno = @p0 AND numero = @p1 AND numero > 0", anno, numero);
        }

        /// <summary>
        /// This overload uses the older argument order: it moves showRed to third place and passes
        /// '*' as Redattore, so it never filters by editor.
        /// </summary>
        public tbDocumentiDataTable getBySearch(DateTime dataInizio, DateTime dataFine, string Commessa, string Fase, string Fonte,
            string InOut, string testo, bool showRed)
        {
            return getBySearch(dataInizio, dataFine, showRed, Commessa, Fase, Fonte, InOut, "*", testo);
        }

        public tbDocumentiDataTable getBySearch(DateTime dataInizio, DateTime dataFine, bool showRed, string Commessa, string Fase,
            string Fonte, string InOut, string Redattore, string testo)
        {
            return riempi<tbDocumentiDataTable>("SELECT *" + filtri + " ORDER BY idxfile DESC",
                dataInizio, dataFine, showRed, Commessa, Fase, Fonte, InOut, Redattore, testo);
        }

        /// <summary>
        /// It uses the same filtri and the same arguments as the listing, so the count equals the
        /// number of rows getBySearch returns for the same input. Convert.ToInt32 turns the count
        /// returned by scalare into an int.
        /// </summary>
        public int getBySearch_Count_only(DateTime dataInizio, DateTime dataFine, bool showRed, string Commessa, string Fase,
            string Fonte, string InOut, string Redattore, string testo)
        {
            return Convert.ToInt32(scalare("SELECT count(*)" + filtri,
                dataInizio, dataFine, showRed, Commessa, Fase, Fonte, InOut, Redattore, testo));
        }

        /// <summary>
        /// inserisce il documento, con il primo protocollo libero dell'anno se richiesto, e restituisce il nuovo idxFile
        /// </summary>
        public int insertQuery(string NomeFile, string fullPath, string userId, bool reqProto, DateTime DataRic, DateTime DataDoc,
            string NumeroCommessa, string AnnoCommessa, string Fase, string Fonte, string Oggetto, string InOut, string numProt,
            string Redattore, bool isRed, ref int? idxFile)
        {
            // @p13 is reqProto: when it is true the row gets nextproto from stp_calcolaprotocollo,
            // otherwise numero is 0, and anno always comes from the function. The number saved is
            // the one the function yields as the statement runs, not one read earlier through
            // stp_calcolaProtocolloTableAdapter. RETURNING hands the new idxfile to scalare, and
            // it goes out through the ref idxFile. The method itself returns the constant 1, so
            // callers read the id from idxFile.
            idxFile = Convert.ToInt32(scalare("INSERT INTO tbdocumenti (nomefile, fullpath, userid, dataric, datadoc, numerocommessa," +
                " annocommessa, fase, fonte, oggetto, inout, redattore, isred, anno, numero) SELECT @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7," +
                " @p8, @p9, @p10, @p11, @p12, p.anno, CASE WHEN @p13 THEN p.nextproto ELSE 0 END FROM stp_calcolaprotocollo() p" +
                " RETURNING idxfile", NomeFile, fullPath, userId, DataRic, DataDoc, NumeroCommessa, AnnoCommessa, Fase, Fonte, Oggetto,
                InOut, Redattore, isRed, reqProto));
            return 1;
        }

        public int updateFile(int idxFile, string userId, string NomeFile, string fullPath)
        {
            // idxFile is the first argument, so it binds to @p0 even though it appears last in the
            // SQL. Only userid, nomefile and fullpath change.
            return esegui("UPDATE tbdocumenti SET userid = @p1, nomefile = @p2, fullpath = @p3 WHERE idxfile = @p0",
                idxFile, userId, NomeFile, fullPath);
        }

        /// <summary>
        /// This changes metadata only: nomefile, fullpath, anno and numero stay as they are, so a
        /// document keeps its protocol number.
        /// </summary>
        public int updateQuery(int Original_idxFile, string userId, DateTime DataRic, DateTime DataDoc, string NumeroCommessa,
            string AnnoCommessa, string Fase, string Fonte, string Oggetto, string InOut, bool isRed)
        {
            return esegui("UPDATE tbdocumenti SET userid = @p1, dataric = @p2, datadoc = @p3, numerocommessa = @p4, annocommessa = @p5," +
                " fase = @p6, fonte = @p7, oggetto = @p8, inout = @p9, isred = @p10 WHERE idxfile = @p0",
                Original_idxFile, userId, DataRic, DataDoc, NumeroCommessa, AnnoCommessa, Fase, Fonte, Oggetto, InOut, isRed);
        }
    }

    public class Tags2DocTableAdapter : TableAdapterBase
    {
        public Tags2DocDataTable getByIdxFile(int idxFile)
        {
            return riempi<Tags2DocDataTable>("SELECT * FROM tags2doc WHERE idxfile = @p0 ORDER BY idxtag", idxFile);
        }

        public int Insert(int idxFile, int idxTag)
        {
            // VALUES without a column list fills the columns in table order, which here must be
            // the file id first and the tag id second.
            return esegui("INSERT INTO tags2doc VALUES (@p0, @p1)", idxFile, idxTag);
        }

        public int deleteByIdxFile(int idxFile)
        {
            // This removes every tag link of the document in a single statement.
            return esegui("DELETE FROM tags2doc WHERE idxfile = @p0", idxFile);
        }
    }

    public class tbMetaDataSetTableAdapter : TableAdapterBase
    {
        public int Insert(string userId, string setName, string Commessa, string Fase, string Fonte, string Oggetto, DateTime DataRic,
            DateTime DataDoc, string path, string InOut, bool isProto, bool isRed, string tags)
        {
            // Thirteen positional values go in table column order. The parameter order matches the
            // tbMetaDataSetDataTable columns, with userId and setName first.
            return esegui("INSERT INTO tbmetadataset VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)",
                userId, setName, Commessa, Fase, Fonte, Oggetto, DataRic, DataDoc, path, InOut, isProto, isRed, tags);
        }

        public tbMetaDataSetDataTable getByKey(string userId, string setName)
        {
            // A set is identified by the pair of user and set name.
            return riempi<tbMetaDataSetDataTable>("SELECT * FROM tbmetadataset WHERE userid = @p0 AND setname = @p1", userId, setName);
        }

        public tbMetaDataSetDataTable getByUserId(string userId)
        {
            // One user's sets, listed alphabetically by name.
            return riempi<tbMetaDataSetDataTable>("SELECT * FROM tbmetadataset WHERE userid = @p0 ORDER BY setname", userId);
        }

        public int deleteQuery(string userId, string setName)
        {
            // This deletes by the same pair that getByKey uses.
            return esegui("DELETE FROM tbmetadataset WHERE userid = @p0 AND setname = @p1", userId, setName);
        }
    }

    public class stp_userLoginRefreshDbTableAdapter : TableAdapterBase
    {
        public stp_userLoginRefreshDbDataTable GetData()
        {
            // Runs the database function and returns its result as rows, with msecExec read as a
            // string.
            return riempi<stp_userLoginRefreshDbDataTable>("SELECT * FROM stp_userloginrefreshdb()");
        }
    }
}
