/*
 * Holds the lookup lists of phases and tags. Typed tables are used to read them, and the adapters
 * list, add, change and delete entries in anagfasi and anagtags. Each adapter method passes its
 * SQL and arguments, in @p0, @p1… order, to riempi or esegui from TableAdapterBase.
 */
using System;
using System.Data;

namespace LantaRel
{
    /// <summary>
    /// anagrafiche di fasi e tag gestite dalle pagine di amministrazione
    /// </summary>
    public class DS_doc : DataSet
    {
        public class AnagFasiDataTable : TabellaTipizzata<AnagFasiRow>
        {
            public AnagFasiDataTable() : base("AnagFasi", b => new AnagFasiRow(b),
                "codFase", typeof(string), "descrizione", typeof(string), "folderName", typeof(string)) { }
        }
        public class AnagFasiRow : RigaTipizzata { internal AnagFasiRow(DataRowBuilder b) : base(b) { } }

        public class AnagTagsDataTable : TabellaTipizzata<AnagTagsRow>
        {
            public AnagTagsDataTable() : base("AnagTags", b => new AnagTagsRow(b), "idxTag", typeof(int), "tag", typeof(string)) { }
        }
        public class AnagTagsRow : RigaTipizzata { internal AnagTagsRow(DataRowBuilder b) : base(b) { } }
    }
}

namespace LantaRel.DS_docTableAdapters
{
    using static LantaRel.DS_doc;

    public class AnagFasiTableAdapter : TableAdapterBase
    {
        public AnagFasiDataTable GetData()
        {
            return riempi<AnagFasiDataTable>("SELECT * FROM anagfasi ORDER BY codfase");
        }

        public int Insert(string codFase, string descrizione, string folderName)
        {
            // Positional VALUES: the arguments must follow the anagfasi column order of code,
            // description and folder name.
            return esegui("INSERT INTO anagfasi VALUES (@p0, @p1, @p2)", codFase, descrizione, folderName);
        }

        public int Update(string descrizione, string folderName, string Original_codFase)
        {
            // Only the description and the folder name change; the code only selects the row.
            return esegui("UPDATE anagfasi SET descrizione = @p0, foldername = @p1 WHERE codfase = @p2", descrizione, folderName, Original_codFase);
        }

        public int Delete(string Original_codFase)
        {
            return esegui("DELETE FROM anagfasi WHERE codfase = @p0", Original_codFase);
        }
    }

    public class AnagTagsTableAdapter : TableAdapterBase
    {
        public AnagTagsDataTable GetData()
        {
            // Tags are ordered by their text, not by id.
            return riempi<AnagTagsDataTable>("SELECT * FROM anagtags ORDER BY tag");
        }

        public int Insert(string tag)
        {
            // Only the text is inserted, and idxtag is left to the column's database default.
            return esegui("INSERT INTO anagtags (tag) VALUES (@p0)", tag);
        }

        public int Update(string tag, int Original_idxTag)
        {
            // This changes the text of one tag, while its id, which tags2doc rows refer to, stays
            // the same.
            return esegui("UPDATE anagtags SET tag = @p0 WHERE idxtag = @p1", tag, Original_idxTag);
        }

        public int Delete(int Original_idxTag)
        {
            return esegui("DELETE FROM anagtags WHERE idxtag = @p0", Original_idxTag);
        }
    }
}
