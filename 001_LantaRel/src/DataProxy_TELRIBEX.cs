namespace LantaRel
{
    /// <summary>
    /// Accesso ai documenti archiviati per numero di protocollo
    /// </summary>
    public class DataProxy_TELRIBEX
    {
        public static DataProxy_TELRIBEX DP = new DataProxy_TELRIBEX();

        /// <summary>
        /// URL del documento archiviato con anno e numero di protocollo indicati, "" se non esiste
        /// </summary>
        public string fullPathDoc(int anno, int numero)
        {
            string url = "";
            DS_WebScip.tbDocumentiDataTable tab = utils.obj.taDoc.getByProto(anno, numero);
            if (tab.Rows.Count > 0)
            {
                url = string.Format("{0}/{1}", tab[0].fullPath, tab[0].Nome).Replace("//", "/");
            }
            return url;
        }
    }
}
