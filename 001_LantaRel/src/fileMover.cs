using System;
using System.IO;
using System.Web;
using NLog;

namespace LantaRel
{
    /// <summary>
    /// Copia, spostamento ed eliminazione dei file dell'archivio; i percorsi sono virtuali del sito
    /// (~/...) e vengono mappati con il Server.MapPath della richiesta corrente.
    /// </summary>
    public class fileMover
    {
        public static fileMover obj = new fileMover();

        protected static Logger lg = LogManager.GetCurrentClassLogger();

        protected static string percorsoFisico(string percorso)
        {
            return HttpContext.Current.Server.MapPath(percorso);
        }

        /// <summary>
        /// verifica che la directory esista, creandola se serve; null se non è possibile
        /// </summary>
        public static DirectoryInfo checkDir(string percorso)
        {
            DirectoryInfo di = null;
            try
            {
                di = Directory.CreateDirectory(percorsoFisico(percorso));
            }
            catch (Exception ex)
            {
                lg.Error("Errore verifica directory {0}: {1}", percorso, ex);
            }
            return di;
        }

        /// <summary>
        /// vero se un file può avere questo percorso (nome senza caratteri non ammessi, lunghezze nei limiti)
        /// </summary>
        public static bool fileCouldExist(string percorsoCompleto)
        {
            bool ok = false;
            try
            {
                string nome = Path.GetFileName(Path.GetFullPath(percorsoFisico(percorsoCompleto)));
                ok = nome != "" && nome.Length <= 255 && nome.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
            }
            catch { }
            return ok;
        }

        /// <summary>
        /// copia (eliminaOrigine false) o sposta (true) il file mantenendo il nome
        /// </summary>
        public bool muoviFile(string daDir, string aDir, string nome, bool eliminaOrigine)
        {
            return muoviFile(daDir, aDir, nome, nome, eliminaOrigine);
        }

        /// <summary>
        /// copia (eliminaOrigine false) o sposta (true) il file con il nuovo nome, sovrascrivendo la destinazione
        /// </summary>
        public bool muoviFile(string daDir, string aDir, string nome, string nuovoNome, bool eliminaOrigine)
        {
            bool ok = false;
            try
            {
                string origine = Path.Combine(percorsoFisico(daDir), nome);
                string destinazione = Path.Combine(checkDir(aDir).FullName, nuovoNome);
                if (origine != destinazione)
                {
                    File.Copy(origine, destinazione, true);
                    if (eliminaOrigine)
                    {
                        File.Delete(origine);
                    }
                }
                ok = true;
            }
            catch (Exception ex)
            {
                lg.Error("Errore spostamento file {0} da {1} a {2} ({3}): {4}", nome, daDir, aDir, nuovoNome, ex);
            }
            return ok;
        }

        public bool eliminaFile(string dir, string nome)
        {
            bool ok = false;
            try
            {
                File.Delete(Path.Combine(percorsoFisico(dir), nome));
                ok = true;
            }
            catch (Exception ex)
            {
                lg.Error("Errore eliminazione file {0} in {1}: {2}", nome, dir, ex);
            }
            return ok;
        }
    }
}
