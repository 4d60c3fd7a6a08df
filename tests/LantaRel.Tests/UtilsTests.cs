/*
 * xUnit tests of the helpers in utils and of related classes. They cover cleaning and shortening
 * strings, readers of session and config values with their defaults, date intervals from datario,
 * the hour sums of oreWeek, sending email to a small SMTP server on loopback, replacing text
 * inside a docx zip, and the storage path of a document inserted into the database. Tests that
 * touch the session, config or database call Contesto.nuovo first. The datario, oreWeek and docx
 * tests do not need a request.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Xunit;

namespace LantaRel.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void PulituraEAccorciamentoStringhe()
        {
            Contesto.nuovo("TEST\\mrossi");
            // The text is trimmed, the dot and the colon are dropped, "/" becomes "-", "&" becomes
            // "e", and each run of spaces becomes a single underscore; with true the spaces are
            // kept.
            Assert.Equal("Rel_3-4_A_e_B_ok", utils.cleanPathName(" Rel. 3/4: A & B  ok "));
            Assert.Equal("Rel 3-4 A e B ok", utils.cleanPathName(" Rel. 3/4: A & B  ok ", true));
            // 26 characters are longer than 20, so the first 8 and the last 9 are kept around
            // "...", giving exactly 20.
            Assert.Equal("abcdefgh...rstuvwxyz", utils.shrinkString("abcdefghijklmnopqrstuvwxyz", 20));
            Assert.Equal("corto", utils.shrinkString("corto", 20));
            // The third argument drops 4 characters from the end before the tail is taken, so the
            // tail ends at "v" instead of "z".
            Assert.Equal("abcdefgh...nopqrstuv", utils.shrinkString("abcdefghijklmnopqrstuvwxyz", 20, 4));
            // Text longer than the limit is cut to 3 characters plus "..."; text of exactly 3
            // characters is left unchanged, and null gives "".
            Assert.Equal("abc...", utils.obj.trimChar("abcdef", 3));
            Assert.Equal("abc", utils.obj.trimChar("abc", 3));
            Assert.Equal("", utils.obj.trimChar(null, 3));
            Assert.Equal("...", utils.obj.trimChar("abc", "x"));
            Assert.Equal("*", utils.emptyToStar(null));
            Assert.Equal("*", utils.emptyToStar(""));
            Assert.Equal("x", utils.emptyToStar("x"));
        }

        [Fact]
        public void LettoriDiSessioneEConfigurazione()
        {
            Contesto.nuovo("TEST\\mrossi");
            utils u = utils.obj;
            // Missing keys give the defaults of each reader: "", -1, 0 and false.
            Assert.Equal("", u.objSessionObj("manca"));
            Assert.Equal(-1, u.IntSessionObj("manca"));
            Assert.Equal(0, u.LongSessionObj("manca"));
            Assert.False(u.BoolSessionObj("manca"));
            Assert.True(u.setSessionVal("vuoto", ""));
            // A value stored as an empty string does not count as present.
            Assert.False(u.isInSessionObject("vuoto"));
            Assert.False(u.isInSessionObject("manca"));
            u.setSessionVal("num", "42");
            Assert.True(u.isInSessionObject("num"));
            // The string "42" is parsed, so the integer reader returns 42.
            Assert.Equal(42, u.IntSessionObj("num"));
            Assert.True(u.emptySessionVal("num"));
            // After the value is emptied, the integer reader falls back to -1.
            Assert.Equal(-1, u.IntSessionObj("num"));

            // pageSize is kept in the session key "pageSize" and gives 20 when that value is
            // missing or not a number, as "abc" below shows.
            Assert.Equal(20, utils.pageSize);
            utils.pageSize = 50;
            Assert.Equal(50, utils.pageSize);
            u.setSessionVal("pageSize", "abc");
            Assert.Equal(20, utils.pageSize);
            // pageSizeConf is a separate value from the configuration and is not affected by the
            // session.
            Assert.Equal(15, utils.pageSizeConf);

            Assert.Equal(-1, u.confReadInt("manca"));
            // CodModulo exists but is not a number, so the integer reader gives -1 and the bool
            // reader gives false.
            Assert.Equal(-1, u.confReadInt("CodModulo"));
            Assert.False(u.confReadBool("CodModulo"));
            Assert.Equal("", u.confReadString("manca"));

            // richiesta senza sessione
            HttpContext.Current = new HttpContext(HttpContext.Current.Request, HttpContext.Current.Response);
            Assert.False(u.setSessionVal("x", 1));
            Assert.False(u.emptySessionVal("x"));
        }

        [Fact]
        public void IntervalliDelDatario()
        {
            // 15 March 2026 is a Sunday. The intervals run from midnight to midnight, with the end
            // excluded, so a single day runs from 15 to 16.
            datario d = datario.mngr;
            DateTime dom = new DateTime(2026, 3, 15, 10, 30, 0);
            Assert.Equal((new DateTime(2026, 3, 15), new DateTime(2026, 3, 16)), intervallo(d.giornata(dom)));
            // The last 7 days include today: from 9 up to the start of 16.
            Assert.Equal((new DateTime(2026, 3, 9), new DateTime(2026, 3, 16)), intervallo(d.ultimiGiorni(dom, 7)));
            // The week starts on Monday and runs up to the end of today: on Sunday 15 that is 9 to
            // 16, on Wednesday 11 it is 9 to 12.
            Assert.Equal((new DateTime(2026, 3, 9), new DateTime(2026, 3, 16)), intervallo(d.questaSett(dom)));
            Assert.Equal((new DateTime(2026, 3, 9), new DateTime(2026, 3, 12)), intervallo(d.questaSett(new DateTime(2026, 3, 11, 8, 0, 0))));
            // From the start of the month up to the end of today; estremiMese instead gives the
            // whole month, up to 1 April.
            Assert.Equal((new DateTime(2026, 3, 1), new DateTime(2026, 3, 16)), intervallo(d.questoMese(dom)));
            Assert.Equal((new DateTime(2026, 3, 1), new DateTime(2026, 4, 1)), intervallo(d.estremiMese(dom)));
            Assert.Equal((new DateTime(2026, 1, 1), new DateTime(2027, 1, 1)), intervallo(d.estremiAnno(dom)));
            Assert.Equal((new DateTime(2026, 2, 1), new DateTime(2026, 3, 1)), intervallo(d.mesePrecedente(dom)));
            // From 31 March the previous month is still February, 1 to 1 March, with no overflow
            // into a day that does not exist.
            Assert.Equal((new DateTime(2026, 2, 1), new DateTime(2026, 3, 1)), intervallo(d.mesePrecedente(new DateTime(2026, 3, 31, 10, 30, 0))));
            // meseCorrente stops at the start of today, so today is not included, unlike
            // questoMese.
            Assert.Equal((new DateTime(2026, 3, 1), new DateTime(2026, 3, 15)), intervallo(d.meseCorrente(dom)));
            Assert.True(d.stessoMese(dom, new DateTime(2026, 3, 1)));
            Assert.False(d.stessoMese(dom, new DateTime(2025, 3, 15)));

            intervalloDate mese = d.estremiMese(dom);
            // The overlap of March and 15 March is that day.
            Assert.Equal((new DateTime(2026, 3, 15), new DateTime(2026, 3, 16)), intervallo(d.intersecaIntervalli(mese, d.giornata(dom))));
            // Intervals that do not overlap give a start in the year 9999.
            Assert.Equal(9999, d.intersecaIntervalli(mese, d.estremiMese(new DateTime(2026, 6, 1))).inizio.Year);
            Assert.True(mese.isValid);
            // An interval whose start is after its end, and a default intervalloDate, are not
            // valid.
            Assert.False(d.setIntervallo(mese.fine, mese.inizio).isValid);
            Assert.False(new intervalloDate().isValid);

            // 1 January 2026 is a Thursday, so it is in week 1. 1 January 2027 is a Friday, so it
            // still belongs to week 53 of 2026.
            Assert.Equal(1, datario.WeekOfYearISO8601(new DateTime(2026, 1, 1)));
            Assert.Equal(53, datario.WeekOfYearISO8601(new DateTime(2027, 1, 1)));
        }

        /// <summary>
        /// Turns the interval into a tuple, so that one Assert.Equal checks both ends.
        /// </summary>
        static (DateTime, DateTime) intervallo(intervalloDate i)
        {
            return (i.inizio, i.fine);
        }

        [Fact]
        public void SommaOreSettimanali()
        {
            // Digits are added position by position. An X stays X, and a sum above the limit
            // becomes X: 3+4=7 is above 4, while 1+2=3 is kept.
            Assert.Equal("33XX1", oreWeek.addOre("12X30", "21041", 4));
            // A character that is not a digit turns into X.
            Assert.Equal("1X000", oreWeek.addOre("1a000", "00000", 8));
            // Strings of different lengths give question marks only.
            Assert.Equal("?????", oreWeek.addOre("123", "12345", 8));
        }

        [Fact]
        public void InvioEmailAdUnServerSmtpLocale()
        {
            Contesto.nuovo("TEST\\mrossi");
            // Port 25 on loopback must be free and open to this process; otherwise AcceptTcpClient
            // never gets the mail connection.
            TcpListener srv = new TcpListener(IPAddress.Loopback, 25);
            srv.Start();
            // The server runs on another thread and is already listening before mandaEmail
            // connects; Result waits until the session ends.
            Task<string> ricevuto = Task.Run(() => smtp(srv));
            Assert.True(utils.gestEmail.ge.mandaEmail("da@example.com", "a@example.com", "Oggetto prova", "Corpo <b>prova</b>"));
            string dati = ricevuto.Result;
            srv.Stop();
            // The checks cover the envelope recipient, the Subject header and the HTML content
            // type of the body.
            Assert.Contains("RCPT TO:<a@example.com>", dati);
            Assert.Contains("Subject: Oggetto prova", dati);
            Assert.Contains("text/html", dati);
        }

        /// <summary>server SMTP minimo: una sola sessione, restituisce i comandi e il messaggio ricevuti</summary>
        static string smtp(TcpListener srv)
        {
            // Every line received, commands and message body alike, is recorded in order.
            StringBuilder sb = new StringBuilder();
            // Only the first connection is accepted; the loop also ends if the client closes
            // without QUIT.
            using (TcpClient cli = srv.AcceptTcpClient())
            using (NetworkStream ns = cli.GetStream())
            using (StreamReader rd = new StreamReader(ns))
            using (StreamWriter wr = new StreamWriter(ns) { AutoFlush = true, NewLine = "\r\n" })
            {
                // The greeting must come first, because the client waits for 220 before it sends
                // EHLO.
                wr.WriteLine("220 localhost");
                string riga;
                bool dati = false;
                while ((riga = rd.ReadLine()) != null)
                {
                    sb.AppendLine(riga);
                    // Between DATA and the lone "." line, the message lines are only recorded, not
                    // answered.
                    if (dati)
                    {
                        if (riga == ".") { dati = false; wr.WriteLine("250 OK"); }
                    }
                    else if (riga.StartsWith("EHLO")) wr.WriteLine("250 localhost");
                    else if (riga == "DATA") { dati = true; wr.WriteLine("354 avanti"); }
                    else if (riga == "QUIT") { wr.WriteLine("221 ciao"); break; }
                    else wr.WriteLine("250 OK");
                }
            }
            return sb.ToString();
        }

        [Fact]
        public void SostituzioneTestoInDocx()
        {
            // A minimal docx: a zip that holds only word/document.xml, which is the part the
            // replacement works on.
            string docx = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".docx");
            using (ZipArchive zip = ZipFile.Open(docx, ZipArchiveMode.Create))
            using (StreamWriter sw = new StreamWriter(zip.CreateEntry("word/document.xml").Open()))
            {
                sw.Write("<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" +
                    "<w:p><w:r><w:t>Protocollo NumProt del DataDoc</w:t></w:r></w:p><w:p><w:r><w:t>Testo fisso</w:t></w:r></w:p></w:body></w:document>");
            }
            // The new text contains <, & and >, to check that they are written as XML entities;
            // each call rewrites the same file.
            officeXmlMan.replaceDocxText(docx, "NumProt", "2026-0007 <A&B>");
            officeXmlMan.replaceDocxText(docx, "DataDoc", "13/12/2026");
            string xml;
            using (ZipArchive zip = ZipFile.OpenRead(docx))
            using (StreamReader sr = new StreamReader(zip.GetEntry("word/document.xml").Open()))
            {
                xml = sr.ReadToEnd();
            }
            // The temporary file is deleted before the assertions, so a failing check leaves no
            // file behind.
            File.Delete(docx);
            Assert.Contains("Protocollo 2026-0007 &lt;A&amp;B&gt; del 13/12/2026", xml);
            // The paragraph that has no placeholders must come through unchanged.
            Assert.Contains("Testo fisso", xml);
        }

        [Fact]
        public void DocumentoPerProtocollo()
        {
            Contesto.nuovo("TEST\\mrossi");
            // idx is passed by ref, and insertQuery fills it with the idxfile of the new row.
            int? idx = 0;
            utils.obj.taDoc.insertQuery("lettera.pdf", "~/Archivio/0101-2026/PROGETTO/In/Studio_Beta/261213_prova/", "TEST\\mrossi",
                true, DateTime.Now, DateTime.Now, "0101", "2026", "PROGETTO", "Studio Beta", "prova", "In", "", "Mario Rossi", false, ref idx);
            DS_WebScip.tbDocumentiRow doc = utils.obj.taDoc.getByIdxFile(idx.Value)[0];
            // The document gets a positive sequence number when it is inserted.
            Assert.True(doc.Numero > 0);
            // The path is the folder plus year, number padded to four digits and file name, for
            // example year 2026 and number 7 give 2026-0007_lettera.pdf.
            Assert.Equal(string.Format("~/Archivio/0101-2026/PROGETTO/In/Studio_Beta/261213_prova/{0}-{1:0000}_lettera.pdf", doc.Anno, doc.Numero),
                DataProxy_TELRIBEX.DP.fullPathDoc(doc.Anno, doc.Numero));
            // A number that has no document gives an empty path.
            Assert.Equal("", DataProxy_TELRIBEX.DP.fullPathDoc(doc.Anno, 9999));
            // Removes the inserted row by its idxfile, so that repeated runs do not pile up
            // documents.
            Contesto.sql("DELETE FROM tbdocumenti WHERE idxfile = " + idx.Value);
        }
    }
}
