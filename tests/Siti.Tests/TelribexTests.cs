/*
 * Drives the archive site through Browser. Each test logs in as a Basic user, reads or posts
 * pages, then checks the HTML, the site log, or database rows read with Sito.sql. Tests that add
 * rows remove them again, through the UI, a DELETE ... RETURNING or a finally block, so later
 * tests see the same data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Siti.Tests
{
    public class SitoTelribex : Sito { public SitoTelribex() : base("003_TELRIBEX/src", 8180, "WS/GenerazioneWS.asmx") { } }

    public class TelribexTests : DocumentiTests<SitoTelribex>
    {
        public TelribexTests(SitoTelribex sito) : base(sito) { }

        [Fact]
        public void AccessoMasterPageEMenu()
        {
            // A browser built with a null user sends no Authorization header, so the site must
            // answer 401.
            Browser anonimo = sito.browser(null);
            anonimo.get("default.aspx");
            Assert.Equal(HttpStatusCode.Unauthorized, anonimo.risposta.StatusCode);

            Browser b = sito.browser();
            b.get("default.aspx");
            // get follows redirects, so Indirizzo holds the final path reached from default.aspx.
            Assert.Equal("/Menu.aspx", b.Indirizzo);
            Assert.Contains("User login: Rossi Mario (TEST\\mrossi)", File.ReadAllText(sito.Cartella + "/logs/site.log"));
            Assert.Contains("<title>", b.Pagina);
            Assert.Contains("TELRIBEX - Archivio documenti", b.Pagina);
            Assert.Contains("Rossi Mario (TEST\\mrossi)", b.Pagina);
            foreach (string pagina in new[] { "MyDocs.aspx", "GestioneDocumenti.aspx", "Help.aspx", "Admin.aspx" })
            {
                Assert.Contains(pagina, b.Pagina);
                // Each page linked from the menu must open with 200; Pagina is overwritten each
                // time, so the next check reads the last page, Admin.aspx.
                b.get(pagina);
                Assert.Equal(HttpStatusCode.OK, b.risposta.StatusCode);
            }
            Assert.Contains("AnagTags.aspx", b.Pagina);
        }

        [Fact]
        public void AnagraficaTagInserisceModificaElimina()
        {
            Browser b = sito.browser();
            b.get("AnagTags.aspx");
            Assert.Contains("contratto", b.Pagina);
            // campo finds the generated name ending in txtTag, and the insert link is posted as
            // __EVENTTARGET.
            b.post(new Dictionary<string, string> { { b.campo("txtTag"), "collaudo" } }, b.target("lblIns"));
            // count(*) comes back from Npgsql as a long, hence 1L.
            Assert.Equal(1L, Sito.sql("SELECT count(*) FROM anagtags WHERE tag = 'collaudo'"));

            // The edit link is searched only inside the table row containing "collaudo".
            b.post(new Dictionary<string, string>(), b.target("lnkEdit", "collaudo"));
            b.post(new Dictionary<string, string> { { b.campo("txtTag"), "collaudi" } }, b.target("lnkUpdate"));
            Assert.Equal(1L, Sito.sql("SELECT count(*) FROM anagtags WHERE tag = 'collaudi'"));

            b.post(new Dictionary<string, string>(), b.target("lnkDelete", "collaudi"));
            // LIKE matches both names, so zero proves that neither the old nor the renamed tag
            // remains.
            Assert.Equal(0L, Sito.sql("SELECT count(*) FROM anagtags WHERE tag LIKE 'collaud%'"));
        }

        [Fact]
        public void AnagraficaFasiInserisceCodiceCorto()
        {
            Browser b = sito.browser();
            b.get("AnagFasi.aspx");
            b.post(new Dictionary<string, string> { { b.campo("txtCodFase"), "X" }, { b.campo("txtDescrizione"), "Collaudo" },
                { b.campo("txtFolderName"), "COLLAUDO" } }, b.target("lblIns"));
            // RETURNING 1 makes the delete both the check and the cleanup: ExecuteScalar yields
            // the int 1 if the row existed, null otherwise.
            Assert.Equal(1, Sito.sql("DELETE FROM anagfasi WHERE codfase = 'X' AND foldername = 'COLLAUDO' RETURNING 1"));
        }

        [Fact]
        public void ServizioSuggerimentiPeriodoLimiteEMinimo()
        {
            // Twelve documents dated 2001-05-10, with sources "Fonte 1" to "Fonte 12" and objects
            // "Verbale 1" to "Verbale 12".
            Sito.sql("INSERT INTO tbdocumenti (nomefile, datadoc, dataric, fonte, oggetto) SELECT 'x.txt', '2001-05-10', '2001-05-10', " +
                "'Fonte ' || i, 'Verbale ' || i FROM generate_series(1, 12) i");
            try
            {
                Browser b = sito.browser();
                // contextKey is a date range "dd/MM/yyyy#dd/MM/yyyy": May contains the inserted
                // date, while June below does not and yields an empty d array.
                b.json("WS/GenerazioneWS.asmx/elencoFontiByDoc", "{\"prefixText\":\"Fonte 1\",\"count\":10,\"contextKey\":\"01/05/2001#31/05/2001\"}");
                Assert.Contains("Fonte 12", b.Pagina);
                b.json("WS/GenerazioneWS.asmx/elencoFontiByDoc", "{\"prefixText\":\"Fonte 1\",\"count\":10,\"contextKey\":\"01/06/2001#30/06/2001\"}");
                Assert.Equal("{\"d\":[]}", b.Pagina);

                b.json("WS/GenerazioneWS.asmx/elencoOggettiByDoc", "{\"prefixText\":\"Verbale\",\"count\":10}");
                Assert.Equal(12, Regex.Matches(b.Pagina, "\"\\{|\"\\+").Count);
                // Twelve matches against a count of 10 must yield the marker "+2..." for the two
                // left out.
                Assert.Contains("\"+2...\"", b.Pagina);

                b.json("WS/GenerazioneWS.asmx/elencoOggettiByDoc", "{\"prefixText\":\"Verbale\",\"count\":1}");
                Assert.Equal("{\"d\":[]}", b.Pagina);
            }
            finally
            {
                // Runs even when an assertion fails, removing the rows by their date.
                Sito.sql("DELETE FROM tbdocumenti WHERE datadoc = '2001-05-10'");
            }
        }

        [Fact]
        public void PaginaDiProvaAccorciaECarica()
        {
            Browser b = sito.browser();
            b.get("test.aspx");
            Assert.Contains("012...789", b.Pagina);
            // carica sends the file as multipart, and the check below expects it under a folder
            // named for the user, with the backslash turned into a dot.
            b.carica(b.campo("fileUplAsync"), new Dictionary<string, string>(), "prova.txt");
            Assert.Contains("file Caricato! nome: prova.txt", b.Pagina);
            Assert.True(File.Exists(sito.Cartella + "/TempUpload/TEST.mrossi/prova.txt"));
        }

        [Fact]
        public void SceltaDaAutocompletamento()
        {
            Browser b = sito.browser();
            b.get("testMast.aspx");
            Assert.Contains("WS/GenerazioneWS.asmx", b.Pagina);
            // Setting the hidden field and including the button's name posts the same data as a
            // click after picking a suggestion.
            b.post(new Dictionary<string, string> { { b.campo("hiddenFieldID"), "0101-2026" }, { b.campo("btnPost"), "OK" } });
            // Attribute order inside the input tag may vary, so both orders are accepted.
            Assert.Matches("name=\"[^\"]*txtSel\"[^>]*value=\"0101-2026\"|value=\"0101-2026\"[^>]*name=\"[^\"]*txtSel\"", b.Pagina);
        }

        [Fact]
        public void PercorsoInArchivioEntroILimitiDiLunghezza()
        {
            // oggetto accorciato a maxPathLenght (50); se il percorso supera maxFullPathLenght (200) l'oggetto cede la differenza
            string oggetto = new string('A', 40) + new string('B', 40);
            string inizio = "/0101-" + Anno + "/PR_-_Progettazione/Out/";
            Browser b = sito.browser("TEST\\gverdi");
            compilaMetadati(b, oggetto, fonte: "Studio Beta");
            // An 80-character object is cut to 50: 23 A, "...", then 24 B.
            Assert.Equal(inizio + "Studio_Beta/" + DateTime.Now.ToString("yyMMdd_") + new string('A', 23) + "..." + new string('B', 24) + "/", testo(b.Pagina, "lblFullPath"));

            string fonte = new string('F', 140);
            compilaMetadati(b, oggetto, fonte: fonte);
            string percorso = testo(b.Pagina, "lblFullPath");
            // With a four-digit year, the start takes 34 characters, the source plus "/" 141, and
            // the date prefix 7, making 182. The object shrinks to 17 (7 + 3 + 7), and the final
            // "/" brings the path to exactly 200.
            Assert.Equal(inizio + fonte + "/" + DateTime.Now.ToString("yyMMdd_") + "AAAAAAA...BBBBBBB/", percorso);
            Assert.Equal(200, percorso.Length);
        }
    }
}
