/*
 * Shared xUnit tests for the document area, generic over a Sito fixture, so each [Fact] runs once
 * for every concrete site subclass. Each test drives a Browser through page loads and postbacks,
 * then checks the result in two places: the tbdocumenti and related tables through Sito.sql, and
 * the files under sito.Cartella. The helpers either prepare state (compilaMetadati fills the
 * archiving form, documento seeds a row plus its file) or read the page (tuttiIRedattori,
 * modificabile, testo). Tests that seed rows delete them in finally blocks so the shared database
 * stays reusable. Tests that count today's '0000' placeholder row delete it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using Xunit;

namespace Siti.Tests
{
    /// <summary>
    /// lavori dell'area documenti (MyDocs e GestioneDocumenti), gli stessi nei due siti: ogni test gira su entrambi
    /// </summary>
    public abstract class DocumentiTests<T> : IClassFixture<T> where T : Sito
    {
        /// <summary>
        /// The fixture instance, created by xUnit through IClassFixture and shared by every test of
        /// the concrete class.
        /// </summary>
        protected readonly T sito;
        protected DocumentiTests(T sito) { this.sito = sito; }

        /// <summary>
        /// Read once at type initialization, so every test in the run uses the same year in
        /// commessa codes like "0101-" + Anno, in folder names and in protocol suffixes.
        /// </summary>
        protected static readonly int Anno = DateTime.Now.Year;

        /// <summary>
        /// MyDocs, "Descrizione e archiviazione": i metadati scelti come da suggerimenti (commessa 0101, fase PR, Fornitore Alfa)
        /// </summary>
        protected void compilaMetadati(Browser b, string oggetto, string inOut = "Out", string fonte = "Fornitore Alfa S.p.A.",
            Dictionary<string, string> altri = null)
        {
            // The metadata fields only exist after this postback through lnkGestione, so they must
            // be reached before any value is posted.
            b.get("MyDocs.aspx");
            b.post(new Dictionary<string, string>(), b.target("lnkGestione"));
            // Commessa needs both the visible text and the hidden ID. rblProto True asks for a
            // protocol number. Including tacFonti$btnPost makes the single post below act as the
            // submit.
            Dictionary<string, string> valori = new Dictionary<string, string> {
                { b.campo("rblProto"), "True" }, { b.campo("rblInOut"), inOut },
                { b.campo("tacCommesse$txtValue"), "0101-" + Anno + " Ponte sul fiume" }, { b.campo("tacCommesse$hiddenFieldID"), "0101-" + Anno },
                { b.campo("tacFasi$txtValue"), "PR - Progettazione" }, { b.campo("tacFonti$txtValue"), fonte },
                { b.campo("txtOggetto"), oggetto }, { b.campo("tacFonti$btnPost"), "OK" } };
            // Extra entries go through b.campo like the defaults, so a key already present (such
            // as txtOggetto) is overwritten rather than duplicated. A null altri adds nothing.
            foreach (var v in altri ?? new Dictionary<string, string>()) valori[b.campo(v.Key)] = v.Value;
            // After this post the page shows lblNumProto and lblFullPath, which the archiving
            // tests read with testo.
            b.post(valori);
        }

        /// <summary>GestioneDocumenti senza il filtro sul redattore (all'apertura è l'utente corrente)</summary>
        protected static void tuttiIRedattori(Browser b)
        {
            b.get("GestioneDocumenti.aspx");
            // A null value leaves chkRedattore unchecked in the form, and naming it as event
            // target fires its postback, so the grid reloads without the editor filter.
            b.post(new Dictionary<string, string> { { b.campo("chkRedattore"), null } }, b.campo("chkRedattore"));
        }

        protected static bool modificabile(Browser b, string riga)
        {
            // b.riga yields the grid row containing the text, or null. The assert puts the missing
            // name in the failure message.
            string tr = b.riga(riga);
            Assert.True(tr != null, "riga non trovata: " + riga);
            // A row counts as editable exactly when its markup contains the lnkEdit link.
            return tr.Contains("lnkEdit");
        }

        protected static string testo(string pagina, string suffissoId)
        {
            // Matches the first element whose id ends with the suffix and captures its text up to
            // the next '<'. For example, <span id="x_lblTotRec">12</span> with suffix "lblTotRec"
            // gives "12". With no match, Groups[1].Value is "".
            return Regex.Match(pagina, "id=\"[^\"]*" + suffissoId + "\"[^>]*>([^<]*)<").Groups[1].Value;
        }

        /// <summary>documento inserito a mano, con il suo file in archivio (riservato se indicato)</summary>
        protected int documento(string nomeFile, string redattore, string oggetto = "da modificare", bool riservato = false)
        {
            // A path relative to the site root starting with "~". The reserved flag switches only
            // the root, ArchivioRed instead of Archivio.
            string cartella = (riservato ? "~/ArchivioRed" : "~/Archivio") + "/0101-" + Anno + "/PR_-_Progettazione/Out/Prova/";
            // datadoc is one minute past midnight today, so the row falls in the "today" period.
            // RETURNING idxfile gives the new id, which also prefixes the file name on disk.
            int idx = Convert.ToInt32(Sito.sql("INSERT INTO tbdocumenti (nomefile, fullpath, datadoc, dataric, numerocommessa, annocommessa, " +
                "fase, fonte, inout, oggetto, redattore, isred) VALUES (@p0, @p1, current_date + interval '1 minute', now(), '0101', @p2, 'PR - Progettazione', " +
                "'Prova', 'Out', @p3, @p4, @p5) RETURNING idxfile", nomeFile, cartella, Anno.ToString(), oggetto, redattore, riservato));
            // Substring(1) drops the "~", so "~/Archivio/..." becomes "/Archivio/..." appended to
            // the site folder.
            Directory.CreateDirectory(sito.Cartella + cartella.Substring(1));
            // Stored as idx + "_" + name: id 42 with "sposta.txt" gives "42_sposta.txt". The
            // content "originale" lets later tests recognise the file after a move or download.
            File.WriteAllText(sito.Cartella + cartella.Substring(1) + idx + "_" + nomeFile, "originale");
            return idx;
        }

        [Fact]
        public void MieiDocumentiCaricaEliminaFileTemporanei()
        {
            // Uploads land in TempUpload under a folder named from the domain and user. Deleting
            // it first keeps files from earlier runs out of the assertions.
            string temp = sito.Cartella + "/TempUpload/TEST.lbianchi";
            if (Directory.Exists(temp)) Directory.Delete(temp, true);
            Browser b = sito.browser("TEST\\lbianchi");
            b.get("MyDocs.aspx");
            // Both files go in one upload. They must be in the temp folder before the archiving
            // panel is even opened.
            b.carica(b.campo("fileUpload"), new Dictionary<string, string>(), "uno.txt", "due.pdf");
            Assert.True(File.Exists(temp + "/uno.txt") && File.Exists(temp + "/due.pdf"));
            b.post(new Dictionary<string, string>(), b.target("lnkGestione"));
            // Each uploaded file is listed with an icon chosen by its type, checked here for both
            // the text and the pdf file.
            Assert.Contains("office.png", b.Pagina);
            Assert.Contains("pdf.png", b.Pagina);
            // b.casella finds the checkbox in the row for uno.txt. Only that file is deleted, from
            // both the disk and the list.
            b.post(new Dictionary<string, string> { { b.casella("chkSelect", "uno.txt"), "on" }, { b.campo("btnDeleteSel"), "Elimina selezionati" } });
            Assert.False(File.Exists(temp + "/uno.txt"));
            Assert.True(File.Exists(temp + "/due.pdf"));
            Assert.DoesNotContain("uno.txt", b.Pagina);

            // un file che non si può salvare (al suo posto c'è una cartella) non risulta caricato
            Directory.CreateDirectory(temp + "/cartella.txt");
            // With a directory occupying the target name, saving the upload fails. The page
            // answers with status 500 instead of listing the file.
            b.get("MyDocs.aspx");
            b.carica(b.campo("fileUpload"), new Dictionary<string, string>(), "cartella.txt");
            Assert.Equal(System.Net.HttpStatusCode.InternalServerError, b.risposta.StatusCode);
        }

        [Fact]
        public void ArchiviaIFileSelezionatiConProtocolloTagERedattore()
        {
            // il numero di protocollo riparte a ogni anno: un numero alto dell'anno scorso non conta
            Sito.sql("INSERT INTO tbdocumenti (nomefile, numero, anno) VALUES ('vecchio.txt', 9000, @p0)", Anno - 1);
            // Clears today's placeholder row so the count at the end of the test sees only the one
            // created here.
            Sito.sql("DELETE FROM tbdocumenti WHERE numerocommessa = '0000' AND datadoc >= current_date");
            Browser servizio = sito.browser();
            // The autocomplete service must offer the commessa and phase that compilaMetadati
            // types, checked before relying on them.
            servizio.json(sito.Servizio + "/elencoCommesse", "{\"prefixText\":\"0101\",\"count\":10}");
            Assert.Contains("0101-" + Anno, servizio.Pagina);
            servizio.json(sito.Servizio + "/elencoFasi", "{\"prefixText\":\"PR\",\"count\":10}");
            Assert.Contains("PR - Progettazione", servizio.Pagina);
            try
            {
                Browser b = sito.browser();
                b.get("MyDocs.aspx");
                b.carica(b.campo("fileUpload"), new Dictionary<string, string>(), "relazione.txt", "resta.txt");
                // Read before compilaMetadati assigns the number. Only the current year counts, so
                // the 9000 row of last year is ignored: if this year's max is 41, atteso is 42.
                int atteso = Convert.ToInt32(Sito.sql("SELECT coalesce(max(numero), 0) + 1 FROM tbdocumenti WHERE anno = extract(year FROM now())"));
                // cblTags$0 is the first tag checkbox. Posting its value "2" checks the tag whose
                // id is 2, checked later in tags2doc.
                compilaMetadati(b, "Relazione di prova", altri: new Dictionary<string, string> { { "cblTags$0", "2" } });
                // The label joins number and year, e.g. "42-" followed by the year.
                Assert.Equal(atteso + "-" + Anno, testo(b.Pagina, "lblNumProto"));
                string percorso = testo(b.Pagina, "lblFullPath");
                // The source name is cleaned for the path: spaces become underscores and dots go,
                // so "S.p.A." becomes "SpA". The last folder is the date as yyMMdd plus the object
                // with underscores.
                Assert.Equal("/0101-" + Anno + "/PR_-_Progettazione/Out/Fornitore_Alfa_SpA/" + DateTime.Now.ToString("yyMMdd") + "_Relazione_di_prova/", percorso);

                // Only relazione.txt is selected; resta.txt stays in the temp folder for the
                // reserved round below.
                b.post(new Dictionary<string, string> { { b.casella("chkSelect", "relazione.txt"), "on" }, { b.campo("btnSubmit"), "Archivia i file selezionati" } });
                Assert.Equal("/GestioneDocumenti.aspx", b.Indirizzo);
                // One line per field: number, year, the default account's full name, the
                // "~/Archivio" path, and the tag ids joined by commas, here just "2".
                Assert.Equal(string.Format("{0}|{1}|Mario Rossi|~/Archivio{2}|2", atteso, Anno, percorso),
                    Sito.sql("SELECT numero || '|' || anno || '|' || redattore || '|' || fullpath || '|' || (SELECT string_agg(idxtag::text, ',') FROM tags2doc t WHERE t.idxfile = d.idxfile) " +
                        "FROM tbdocumenti d WHERE nomefile = 'relazione.txt'"));
                // The archived name is year, dash, four-digit number, underscore, original name:
                // atteso 42 gives "<year>-0042_relazione.txt".
                string archiviato = string.Format("{0}/Archivio{1}{2}-{3:0000}_relazione.txt", sito.Cartella, percorso, Anno, atteso);
                Assert.Equal("contenuto di relazione.txt", File.ReadAllText(archiviato));
                // Archiving moves the file, so the temp copy must be gone.
                Assert.False(File.Exists(sito.Cartella + "/TempUpload/TEST.mrossi/relazione.txt"));

                // riservato: nell'archivio riservato
                compilaMetadati(b, "Relazione di prova", altri: new Dictionary<string, string> { { "chkIsRed", "on" } });
                // The form was refilled with chkIsRed, so this file goes under ArchivioRed with
                // the same relative path.
                b.post(new Dictionary<string, string> { { b.casella("chkSelect", "resta.txt"), "on" }, { b.campo("btnSubmit"), "Archivia i file selezionati" } });
                Assert.Equal("~/ArchivioRed" + percorso, Sito.sql("SELECT fullpath FROM tbdocumenti WHERE nomefile = 'resta.txt' AND isred"));
                // The stored name is read from the view's nome column rather than rebuilt here.
                Assert.True(File.Exists(sito.Cartella + "/ArchivioRed" + percorso + Sito.sql("SELECT nome FROM v_tbdocumenti WHERE nomefile = 'resta.txt'")));
                // il protocollo segnaposto del giorno (dateIsOk), riservato
                Assert.Equal(1L, Sito.sql("SELECT count(*) FROM tbdocumenti WHERE numerocommessa = '0000' AND datadoc >= current_date AND isred AND numero > 0"));
            }
            finally
            {
                // Removes last year's row too, so the max computed by a later run is not affected.
                Sito.sql("DELETE FROM tbdocumenti WHERE nomefile IN ('vecchio.txt', 'relazione.txt', 'resta.txt')");
            }
        }

        [Fact]
        public void GeneraDocumentiDaiModelli()
        {
            // Cleared so that the final count of today's placeholder documents is exactly one.
            Sito.sql("DELETE FROM tbdocumenti WHERE numerocommessa = '0000' AND datadoc >= current_date");
            Browser b = sito.browser();
            try
            {
                // il fornitore si ritrova dal nome memorizzato dopo cleanPathName (punti e spazi tolti o cambiati)
                compilaMetadati(b, "Lettera");
                // Generating from the template saves and registers the document, then redirects to
                // the management page.
                b.post(new Dictionary<string, string> { { b.campo("btnGenLettera"), "x" } });
                Assert.Equal("/GestioneDocumenti.aspx", b.Indirizzo);
                // After the split, [0] is the full path with file name, [1] is "number-year", [2]
                // the commessa, [3] the object and [4] the source.
                string[] lettera = ((string)Sito.sql("SELECT fullpath || nome || '|' || numero || '-' || anno || '|' || commessa || '|' || oggetto || '|' || fonte " +
                    "FROM v_tbdocumenti WHERE nomefile = 'PRIVALIN-Lettera.docx'")).Split('|');
                Assert.Equal("0101-" + Anno + "|Lettera", lettera[2] + "|" + lettera[3]);
                // Substring(1) drops the leading "~" of the stored path.
                string docx = sito.Cartella + lettera[0].Substring(1);
                // A .docx is a zip archive; the body text is in word/document.xml.
                using (ZipArchive zip = ZipFile.OpenRead(docx))
                {
                    string xml = new StreamReader(zip.GetEntry("word/document.xml").Open()).ReadToEnd();
                    // Each value must appear as the whole text between two tags, so the template
                    // fields were replaced. No remaining "NumProt" shows the protocol field was
                    // filled too.
                    foreach (string valore in new[] { lettera[1], lettera[2], lettera[3], lettera[4], "Rossi Mario", "+39 06 0000002" })
                        Assert.Contains(">" + valore + "<", xml);
                    Assert.DoesNotContain("NumProt", xml);
                }

                // senza commessa: il modello _noPrj
                compilaMetadati(b, "Fax");
                // imgNoLink removes the link to the commessa, so the no-project template is used
                // and the record gets commessa '0000'.
                b.clicImmagine("imgNoLink");
                b.post(new Dictionary<string, string> { { b.campo("btnGenFax"), "x" } });
                Assert.Equal("0000", Sito.sql("SELECT numerocommessa FROM tbdocumenti WHERE nomefile = 'PRIVALIN-Fax_noPrj.docx'"));

                compilaMetadati(b, "Mail");
                b.post(new Dictionary<string, string> { { b.campo("btnGenMail"), "x" } });
                // The mail is saved as an .eml file; [0] is its path and [1] the protocol
                // "number-year" that must be in the subject.
                string[] mail = ((string)Sito.sql("SELECT fullpath || nome || '|' || numero || '-' || anno FROM v_tbdocumenti WHERE nomefile = 'email.eml'")).Split('|');
                string eml = File.ReadAllText(sito.Cartella + mail[0].Substring(1));
                Assert.StartsWith("X-Unsent: 1", eml);
                Assert.Contains("To: info@alfa.example", eml);
                Assert.Matches("Subject: .*" + mail[1], eml);
                Assert.Contains("Mail", eml);
                // un solo protocollo segnaposto nel giorno, per quanti documenti si generino
                Assert.Equal(1L, Sito.sql("SELECT count(*) FROM tbdocumenti WHERE numerocommessa = '0000' AND datadoc >= current_date AND nomefile = 'PRIVALIN-Proto.docx'"));
            }
            finally
            {
                // Cleanup by file name; the placeholder row is left and cleared at the start of
                // the next run.
                Sito.sql("DELETE FROM tbdocumenti WHERE nomefile IN ('PRIVALIN-Lettera.docx', 'PRIVALIN-Fax_noPrj.docx', 'email.eml')");
            }
        }

        [Fact]
        public void ModelliDiMetadatiSalvaCaricaElimina()
        {
            Browser b = sito.browser("TEST\\gverdi");
            // inout "In" is stored with the template and checked against tbmetadataset after
            // saving.
            compilaMetadati(b, "Modello", "In");
            b.clicImmagine("$img");
            b.post(new Dictionary<string, string> { { b.campo("txtNomeTMD"), "mio modello" } });
            // The name typed in txtNomeTMD is used by imgNewTMD to save the current form as a
            // template.
            b.clicImmagine("imgNewTMD");
            Assert.Equal("Modello|In", Sito.sql("SELECT oggetto || '|' || inout FROM tbmetadataset WHERE setname = 'mio modello'"));

            // Different values, including an old date, so loading the template shows which fields
            // it overwrites.
            compilaMetadati(b, "Altro", altri: new Dictionary<string, string> { { "txtDataDoc", "01/01/2001" } });
            b.clicImmagine("$img");
            b.post(new Dictionary<string, string> { { b.campo("dlElencoTemplate"), "mio modello" } });
            // Loading brings back the saved object. The date is not restored from the form: it is
            // reset to today.
            b.clicImmagine("imgLoad");
            Assert.Equal("Modello", b.campi()[b.campo("txtOggetto")]);
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), b.campi()[b.campo("txtDataDoc")]);

            // un tag del modello tolto nel frattempo dall'anagrafica non ne impedisce il caricamento
            Sito.sql("UPDATE tbmetadataset SET tags = '2#999' WHERE setname = 'mio modello'");
            // Tags are stored '#'-separated. Id 999 matches no tag, yet the load still checks tag
            // 2.
            b.clicImmagine("imgLoad");
            Assert.Equal("2", b.campi()[b.campo("cblTags$0")]);

            b.clicImmagine("imgDeleteTemplate");
            // imgDeleteTemplate removes the template chosen in dlElencoTemplate.
            Assert.Equal(0L, Sito.sql("SELECT count(*) FROM tbmetadataset WHERE setname = 'mio modello'"));
        }

        [Fact]
        public void GestioneDocumentiRiservatiSoloAUtentiAbilitati()
        {
            // All rows are an hour old, inside today's default period. Two rows share one editor,
            // one public and one reserved; the third row is reserved and has another editor.
            Sito.sql("INSERT INTO tbdocumenti (nomefile, fullpath, datadoc, dataric, redattore, isred, oggetto) VALUES " +
                "('a.txt', '~/Archivio/', now() - interval '1 hour', now(), 'Giuseppe Verdi', false, 'pubblico'), " +
                "('b.txt', '~/ArchivioRed/', now() - interval '1 hour', now(), 'Giuseppe Verdi', true, 'riservato'), " +
                "('c.txt', '~/ArchivioRed/', now() - interval '1 hour', now(), 'Laura Bianchi', true, 'riservato')");
            try
            {
                Browser verdi = sito.browser("TEST\\gverdi");
                verdi.get("GestioneDocumenti.aspx");
                // The editor filter starts on the current user, so this account sees only its own
                // rows. Its reserved b.txt is hidden, leaving the public one: total 1.
                Assert.Matches("lblTotRec\"[^>]*>1<", verdi.Pagina);
                Assert.Contains("a.txt", verdi.Pagina);
                Assert.DoesNotContain("b.txt", verdi.Pagina);

                Browser bianchi = sito.browser("TEST\\lbianchi");
                bianchi.get("GestioneDocumenti.aspx");
                // This account sees its reserved c.txt, so reserved rows are shown to it.
                Assert.Matches("lblTotRec\"[^>]*>1<", bianchi.Pagina);
                Assert.Contains("c.txt", bianchi.Pagina);
            }
            finally
            {
                Sito.sql("DELETE FROM tbdocumenti WHERE nomefile IN ('a.txt', 'b.txt', 'c.txt')");
            }
        }

        [Fact]
        public void RicercaPerPeriodoFiltriTestoEPagina()
        {
            // Twelve rows r1..r12 dated today, commessa 0102, all by the default account. r1 has
            // the unique object 'zafferano' for the text search.
            Sito.sql("INSERT INTO tbdocumenti (nomefile, datadoc, dataric, numerocommessa, annocommessa, inout, oggetto, redattore) " +
                "SELECT 'r' || i || '.txt', current_date + interval '1 minute', now(), '0102', extract(year FROM now()), 'Out', " +
                "CASE WHEN i = 1 THEN 'zafferano' ELSE 'Verbale ' || i END, 'Mario Rossi' FROM generate_series(1, 12) i");
            // Two rows kept out at first: verdi.txt by another editor, and vecchio.txt 60 days
            // old, outside today.
            Sito.sql("INSERT INTO tbdocumenti (nomefile, datadoc, dataric, numerocommessa, annocommessa, inout, oggetto, redattore) VALUES " +
                "('verdi.txt', current_date + interval '1 minute', now(), '0102', extract(year FROM now()), 'In', 'Verbale Verdi', 'Giuseppe Verdi'), " +
                "('vecchio.txt', now() - interval '60 days', now(), '0102', extract(year FROM now()), 'In', 'Verbale vecchio', 'Mario Rossi')");
            // Tag 2 only on r5, found later through the search field.
            Sito.sql("INSERT INTO tags2doc SELECT idxfile, 2 FROM tbdocumenti WHERE nomefile = 'r5.txt'");
            try
            {
                Browser b = sito.browser();
                b.get("GestioneDocumenti.aspx");
                // The commessa filter must be enabled by its own postback before the commessa
                // value is posted.
                b.post(new Dictionary<string, string> { { b.campo("chkCommessa"), "on" } }, b.campo("chkCommessa"));
                b.post(new Dictionary<string, string> { { b.campo("tacCommesse$hiddenFieldID"), "0102-" + Anno }, { b.campo("tacCommesse$btnPost"), "OK" } });
                // Counts the grid cells showing the commessa, i.e. the rows rendered on the
                // current page.
                Func<int> righe = () => Regex.Matches(b.Pagina, ">0102-" + Anno + "\\s*<").Count;
                // 12, because the current-editor filter excludes verdi.txt and the period excludes
                // vecchio.txt.
                Assert.Equal("12", testo(b.Pagina, "lblTotRec"));
                // Page size 10 renders 10 of the 12 rows; with 20, all 12 fit on one page.
                b.post(new Dictionary<string, string> { { b.campo("ddlPageSize"), "10" } }, b.campo("ddlPageSize"));
                Assert.Equal(10, righe());
                b.post(new Dictionary<string, string> { { b.campo("ddlPageSize"), "20" } }, b.campo("ddlPageSize"));
                Assert.Equal(12, righe());

                // Dropping the editor filter adds verdi.txt: 13 total and 13 rendered.
                b.post(new Dictionary<string, string> { { b.campo("chkRedattore"), null } }, b.campo("chkRedattore"));
                Assert.Equal("13", testo(b.Pagina, "lblTotRec"));
                Assert.Equal(13, righe());
                b.post(new Dictionary<string, string> { { b.campo("chkInOut"), "on" } }, b.campo("chkInOut"));
                // Only "In" rows: vecchio.txt is "In" too, but it is still outside the period,
                // leaving verdi.txt.
                b.post(new Dictionary<string, string> { { b.campo("$rblInOut"), "In" } }, b.campo("$rblInOut"));
                Assert.Equal("1", testo(b.Pagina, "lblTotRec"));
                Assert.Contains("verdi.txt", b.Pagina);

                b.post(new Dictionary<string, string> { { b.campo("ddlTipoPeriodo"), "1 anno" } }, b.campo("ddlTipoPeriodo"));
                // il periodo si applica con il suo pulsante Aggiorna
                b.post(new Dictionary<string, string> { { b.campo("mod_periodoAnalisi1$btnUpdate"), "Aggiorna" } });
                // Over one year both "In" rows count: verdi.txt and vecchio.txt.
                Assert.Equal("2", testo(b.Pagina, "lblTotRec"));
                // A range from 70 to 50 days ago contains only the 60-day-old row.
                b.post(new Dictionary<string, string> { { b.campo("txtInizio"), DateTime.Now.AddDays(-70).ToString("dd/MM/yyyy") },
                    { b.campo("txtFine"), DateTime.Now.AddDays(-50).ToString("dd/MM/yyyy") } }, b.campo("txtFine"));
                b.post(new Dictionary<string, string> { { b.campo("mod_periodoAnalisi1$btnUpdate"), "Aggiorna" } });
                Assert.Equal("1", testo(b.Pagina, "lblTotRec"));
                Assert.Contains("vecchio.txt", b.Pagina);
                // una data illeggibile (e una durata minima cancellata, dove la casella c'è) è scartata: resta il periodo
                b.post(new Dictionary<string, string> { { b.campo("txtInizio"), "31/02/x" } }, b.campo("txtInizio"));
                Dictionary<string, string> aggiorna = new Dictionary<string, string> { { b.campo("mod_periodoAnalisi1$btnUpdate"), "Aggiorna" } };
                // The minimum-duration box exists only on some pages, so it is cleared only when
                // present.
                if (b.Pagina.Contains("txtDurataMin")) aggiorna[b.campo("txtDurataMin")] = "";
                b.post(aggiorna);
                Assert.Equal("1", testo(b.Pagina, "lblTotRec"));
                // The unreadable start date was discarded and the box shows the previous value
                // again.
                Assert.Equal(DateTime.Now.AddDays(-70).ToString("dd/MM/yyyy"), b.campi()[b.campo("txtInizio")]);

                // Back to today with no In/Out filter, so the text search runs over the twelve
                // rows of today and verdi.txt.
                b.post(new Dictionary<string, string> { { b.campo("ddlTipoPeriodo"), "oggi" }, { b.campo("chkInOut"), null } }, b.campo("ddlTipoPeriodo"));
                b.post(new Dictionary<string, string> { { b.campo("mod_periodoAnalisi1$btnUpdate"), "Aggiorna" } });
                // A partial word matches: "zaffer" finds r1 through its object.
                b.post(new Dictionary<string, string> { { b.campo("txtSearchAll"), "zaffer" } }, b.campo("txtSearchAll"));
                Assert.Equal("1", testo(b.Pagina, "lblTotRec"));
                Assert.Contains("r1.txt", b.Pagina);
                Assert.Equal(1, righe());
                // un tag suggerito dal campo di ricerca
                b.post(new Dictionary<string, string> { { b.campo("txtSearchAll"), "contratto" } }, b.campo("txtSearchAll"));
                Assert.Equal("1", testo(b.Pagina, "lblTotRec"));
                Assert.Contains("r5.txt", b.Pagina);
            }
            finally
            {
                // Deleting by commessa 0102 removes all fourteen seeded rows.
                Sito.sql("DELETE FROM tbdocumenti WHERE numerocommessa = '0102'");
            }
        }

        [Fact]
        public void PulsanteModificaAlRedattoreEAiPowerUser()
        {
            // Two rows by one editor, one of them reserved, and one row by another editor, each
            // with its file on disk.
            int[] doc = { documento("pubblico.txt", "Giuseppe Verdi"), documento("riservato.txt", "Giuseppe Verdi", riservato: true),
                documento("dibianchi.txt", "Laura Bianchi") };
            try
            {
                Browser verdi = sito.browser("TEST\\gverdi");
                // Without the editor filter, every row visible to the account appears and can be
                // checked.
                tuttiIRedattori(verdi);
                Assert.True(modificabile(verdi, "pubblico.txt"));
                Assert.False(modificabile(verdi, "dibianchi.txt"));
                // A reserved row is not even listed for this account, although it is that row's
                // editor.
                Assert.DoesNotContain("riservato.txt", verdi.Pagina);

                Browser bianchi = sito.browser("TEST\\lbianchi");
                tuttiIRedattori(bianchi);
                // This account sees the reserved row but is not its editor, so it has no edit
                // link.
                Assert.False(modificabile(bianchi, "riservato.txt"));
                Assert.True(modificabile(bianchi, "dibianchi.txt"));

                Browser rossi = sito.browser();
                tuttiIRedattori(rossi);
                // The default account gets the edit link on every row, its own or not, reserved or
                // not.
                Assert.True(modificabile(rossi, "pubblico.txt") && modificabile(rossi, "riservato.txt") && modificabile(rossi, "dibianchi.txt"));
            }
            finally
            {
                // The array is bound as a single parameter and matched with ANY.
                Sito.sql("DELETE FROM tbdocumenti WHERE idxfile = ANY(@p0)", doc);
            }
        }

        [Fact]
        public void ModificaDelRecordSpostaIlFile()
        {
            int idx = documento("sposta.txt", "Mario Rossi", "Vecchio");
            try
            {
                Browser b = sito.browser();
                b.get("GestioneDocumenti.aspx");
                // The download link ends in the stored file name; fetching it returns the seeded
                // content.
                string link = Regex.Match(b.Pagina, "href=\"([^\"]*" + idx + "_sposta\\.txt)\"").Groups[1].Value;
                Assert.Equal("originale", sito.browser().get(link));

                b.post(new Dictionary<string, string>(), b.target("lnkEdit", idx + "_sposta.txt"));
                // Changing the object moves the record: the last folder becomes the date plus
                // "_Nuovo" under the same commessa, phase, In/Out and source.
                b.post(new Dictionary<string, string> { { b.campo("txtOggetto"), "Nuovo" } }, b.target("lnkUpdate"));
                string percorso = string.Format("/Archivio/0101-{0}/PR_-_Progettazione/Out/Prova/{1:yyMMdd}_Nuovo/", Anno, DateTime.Now);
                Assert.Equal("Nuovo|~" + percorso, Sito.sql("SELECT oggetto || '|' || fullpath FROM tbdocumenti WHERE idxfile = @p0", idx));
                Assert.Equal("originale", File.ReadAllText(sito.Cartella + percorso + idx + "_sposta.txt"));
                // The file was moved, not copied, so the old folder no longer holds it.
                Assert.False(File.Exists(string.Format("{0}/Archivio/0101-{1}/PR_-_Progettazione/Out/Prova/{2}_sposta.txt", sito.Cartella, Anno, idx)));
            }
            finally
            {
                Sito.sql("DELETE FROM tbdocumenti WHERE idxfile = @p0", idx);
            }
        }

        [Fact]
        public void SostituisceIlFileCambiaITagESvuotaIlRecord()
        {
            // documento riservato: il file sostituito resta nell'archivio riservato
            int idx = documento("sostituito.txt", "Mario Rossi", riservato: true);
            // A second record with tags 2 and 3, opened first to check that its checkboxes do not
            // carry over.
            int conTag = documento("contag.txt", "Mario Rossi");
            Sito.sql("INSERT INTO tags2doc VALUES (@p0, 2), (@p0, 3)", conTag);
            // Folder of the reserved record plus the id prefix; the file names are appended to it.
            string cartella = string.Format("{0}/ArchivioRed/0101-{1}/PR_-_Progettazione/Out/Prova/{2}_", sito.Cartella, Anno, idx);
            try
            {
                Browser b = sito.browser();
                b.get("GestioneDocumenti.aspx");
                // i tag del record modificato prima non restano spuntati
                b.post(new Dictionary<string, string>(), b.target("lnkEdit", conTag + "_contag.txt"));
                // Both tags of this record show as checked.
                Assert.Equal(2, Regex.Matches(b.Pagina, "cblTags[^>]*checked").Count);
                b.post(new Dictionary<string, string>(), b.target("lnkCancel"));
                b.post(new Dictionary<string, string>(), b.target("lnkEdit", idx + "_sostituito.txt"));
                // After cancelling and editing the other record, no tag stays checked.
                Assert.DoesNotMatch("cblTags[^>]*checked", b.Pagina);
                // The async upload replaces the file: the record keeps its reserved folder and
                // only the file name changes.
                b.carica(b.campo("fileUplAsync"), new Dictionary<string, string>(), "nuovo.pdf");
                Assert.Equal("nuovo.pdf|~/ArchivioRed/0101-" + Anno + "/PR_-_Progettazione/Out/Prova/", Sito.sql("SELECT nomefile || '|' || fullpath FROM tbdocumenti WHERE idxfile = @p0", idx));
                Assert.Equal("contenuto di nuovo.pdf", File.ReadAllText(cartella + "nuovo.pdf"));
                Assert.False(File.Exists(cartella + "sostituito.txt"));

                // Checking the second tag box (value 3) saves at once on postback, replacing the
                // tag list.
                b.post(new Dictionary<string, string> { { b.campo("cblTags$1"), "3" } }, b.campo("cblTags$1"));
                Assert.Equal("3", Sito.sql("SELECT string_agg(idxtag::text, ',') FROM tags2doc WHERE idxfile = @p0", idx));

                b.clicImmagine("imgSvuota");
                // imgSvuota resets the record to the placeholder: object n.d., commessa 0000,
                // still reserved, moved under 0000-year/ALTRE/Out and a dated "_nd" folder.
                Assert.Equal(string.Format("PRIVALIN-Proto.docx|n.d.|0000|true|~/ArchivioRed/0000-{0}/ALTRE/Out/Azienda_Esempio_Srl/{1:yyMMdd}_nd/", Anno, DateTime.Now),
                    Sito.sql("SELECT nomefile || '|' || oggetto || '|' || numerocommessa || '|' || isred || '|' || fullpath FROM tbdocumenti WHERE idxfile = @p0", idx));
                // The replaced file is removed and the placeholder document takes its id-prefixed
                // name in the new folder.
                Assert.False(File.Exists(cartella + "nuovo.pdf"));
                Assert.True(File.Exists(string.Format("{0}/ArchivioRed/0000-{1}/ALTRE/Out/Azienda_Esempio_Srl/{2:yyMMdd}_nd/{3}_PRIVALIN-Proto.docx",
                    sito.Cartella, Anno, DateTime.Now, idx)));
            }
            finally
            {
                Sito.sql("DELETE FROM tbdocumenti WHERE idxfile IN (@p0, @p1)", idx, conTag);
            }
        }
    }
}
