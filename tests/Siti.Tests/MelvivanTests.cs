/*
 * Binds the shared document tests to one site and adds tests that only this site has. These cover
 * the login and redirect to the menu, the phase registry, lookup of a document by protocol number
 * and the autocomplete service. Each test uses the same Browser and Sito.sql helpers as the shared
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Xunit;

namespace Siti.Tests
{
    /// <summary>
    /// The fixture type: its constructor only passes its arguments to Sito, and xUnit shares one
    /// instance across the class.
    /// </summary>
    public class SitoMelvivan : Sito { public SitoMelvivan() : base("002_MELVIVAN/src", 8190, "WS/AutoCompletamento.asmx") { } }

    /// <summary>
    /// Inheriting runs every shared document test against this site as well as the tests below.
    /// </summary>
    public class MelvivanTests : DocumentiTests<SitoMelvivan>
    {
        public MelvivanTests(SitoMelvivan sito) : base(sito) { }

        [Fact]
        public void AccessoRichiedeUtenteEPortaAlMenu()
        {
            // A browser with no account gets 401 instead of the page.
            Browser anonimo = sito.browser(null);
            anonimo.get("Default.aspx");
            Assert.Equal(HttpStatusCode.Unauthorized, anonimo.risposta.StatusCode);

            Browser b = sito.browser();
            b.get("Default.aspx");
            // A known account is sent on to the menu. The login is written to the site log with
            // full name and account.
            Assert.Equal("/Menu.aspx", b.Indirizzo);
            Assert.Contains("Rossi Mario", b.Pagina);
            Assert.Contains("User login: Rossi Mario (TEST\\mrossi)", System.IO.File.ReadAllText(sito.Cartella + "/logs/site.log"));
        }

        [Fact]
        public void AnagraficaFasiInserisceModificaElimina()
        {
            Browser b = sito.browser();
            b.get("AnagFasi.aspx");
            Assert.Contains("PROGETTO", b.Pagina);
            // The code "ZZX" is stored as "ZZ", so later queries look for the first two
            // characters.
            b.post(new Dictionary<string, string> { { b.campo("txtCodFase"), "ZZX" }, { b.campo("txtDescrizione"), "Collaudo" },
                { b.campo("txtFolderName"), "COLLAUDO" } }, b.target("lblIns"));
            Assert.Equal("COLLAUDO", Sito.sql("SELECT foldername FROM anagfasi WHERE codfase = 'ZZ'"));

            // Rows are found by their folder name, which changes from COLLAUDO to COLLAUDI in
            // between.
            b.post(new Dictionary<string, string>(), b.target("lnkEdit", "COLLAUDO"));
            b.post(new Dictionary<string, string> { { b.campo("txtFolderNameEdit"), "COLLAUDI" } }, b.target("lnkUpdate"));
            Assert.Equal("COLLAUDI", Sito.sql("SELECT foldername FROM anagfasi WHERE codfase = 'ZZ'"));

            b.post(new Dictionary<string, string>(), b.target("lnkDelete", "COLLAUDI"));
            Assert.Equal(0L, Sito.sql("SELECT count(*) FROM anagfasi WHERE codfase = 'ZZ'"));

            // senza codice non si inserisce nulla, con un solo carattere sì
            b.post(new Dictionary<string, string> { { b.campo("txtCodFase"), "" }, { b.campo("txtDescrizione"), "Collaudo" },
                { b.campo("txtFolderName"), "COLLAUDO" } }, b.target("lblIns"));
            // An empty code inserts nothing.
            Assert.Equal(0L, Sito.sql("SELECT count(*) FROM anagfasi WHERE foldername = 'COLLAUDO'"));
            b.post(new Dictionary<string, string> { { b.campo("txtCodFase"), "X" }, { b.campo("txtDescrizione"), "Collaudo" },
                { b.campo("txtFolderName"), "COLLAUDO" } }, b.target("lblIns"));
            // DELETE … RETURNING 1 cleans up and proves at once that the one-character row
            // existed.
            Assert.Equal(1, Sito.sql("DELETE FROM anagfasi WHERE codfase = 'X' RETURNING 1"));
        }

        [Fact]
        public void DocumentoDaProtocollo()
        {
            Browser b = sito.browser();
            b.get("getDocByProto.aspx?nrProto=senzatrattino");
            // A number without a dash leads straight to the NotFound file.
            Assert.Equal("/DocTemplates/NotFound.txt", b.Indirizzo);

            b.get("getDocByProto.aspx?nrProto=1999-0001");
            Assert.Contains("non è stato possibile trovare il doc con nr. proto 1999-0001", b.Pagina);
            // A well-formed but unknown number gives a message page declared as utf-8.
            Assert.Contains("<meta charset=\"utf-8\" />", b.Pagina);

            // un numero illeggibile resta 0, e 0 è "senza protocollo": nessun documento
            Sito.sql("INSERT INTO tbdocumenti (nomefile, fullpath, numero, anno, datadoc, dataric) VALUES " +
                "('p.txt', '~/DocTemplates/', 7, 1999, now(), now()), ('senzaproto.txt', '~/DocTemplates/', 0, 1999, now(), now())");
            // The row numbered 0 must not be returned for this request.
            b.get("getDocByProto.aspx?nrProto=1999-84");
            Assert.Contains("non è stato possibile trovare il doc con nr. proto 1999-84", b.Pagina);
            b.get("getDocByProto.aspx?nrProto=1999-0007");
            // Rows are deleted before the assertion, so they go even if it fails.
            Sito.sql("DELETE FROM tbdocumenti WHERE anno = 1999");
            // A found document redirects to its stored folder plus year, four-digit number and
            // name.
            Assert.Equal("/DocTemplates/1999-0007_p.txt", b.Indirizzo);
        }

        [Fact]
        public void ServizioSuggerimenti()
        {
            Browser b = sito.browser();
            // The lowercase prefix finds a name that starts with a capital, and names without it
            // are left out.
            b.json("WS/AutoCompletamento.asmx/elencoFonti", "{\"prefixText\":\"alfa\",\"count\":10}");
            Assert.Contains("Fornitore Alfa S.p.A.", b.Pagina);
            Assert.DoesNotContain("Studio Beta", b.Pagina);
            b.json("WS/AutoCompletamento.asmx/elencoFonti", "{\"prefixText\":\"alfa\",\"count\":1}");
            // With count 1 the service returns an empty list.
            Assert.Equal("{\"d\":[]}", b.Pagina);
        }
    }
}
