using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace LantaRel
{
    /// <summary>
    /// Gestione dei documenti Office Open XML
    /// </summary>
    public class officeXmlMan
    {
        /// <summary>
        /// sostituisce il segnaposto nel testo del corpo del documento .docx e salva il file
        /// </summary>
        public static void replaceDocxText(string docxPath, string segnaposto, string testo)
        {
            using (ZipArchive zip = ZipFile.Open(docxPath, ZipArchiveMode.Update))
            {
                ZipArchiveEntry voce = zip.GetEntry("word/document.xml");
                XDocument doc;
                using (Stream s = voce.Open())
                {
                    doc = XDocument.Load(s);
                }
                XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                foreach (XElement t in doc.Descendants(w + "t").Where(t => t.Value.Contains(segnaposto)))
                {
                    t.Value = t.Value.Replace(segnaposto, testo);
                }
                voce.Delete();
                using (Stream s = zip.CreateEntry("word/document.xml").Open())
                {
                    doc.Save(s);
                }
            }
        }
    }
}
