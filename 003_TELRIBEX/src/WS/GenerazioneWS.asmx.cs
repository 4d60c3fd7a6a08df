using AjaxControlToolkit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Services;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LantaRel;
using LantaRel.DS_utilsTableAdapters;
using LantaRel.DS_docTableAdapters;

namespace TELRIBEX.WS
{
    /// <summary>
    /// Summary description for autoComplete
    /// </summary>
    [WebService(Namespace = "http://services.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class AutoCompletamento : System.Web.Services.WebService
    {
        /// <summary>
        /// Reads "MaxRowToDisplay" on every access; a missing or non-numeric setting yields 0, so
        /// each list then stops after its first row.
        /// </summary>
        protected int maxResults
        {
            get
            {
                int answ = 0;
                try
                {
                    answ = Convert.ToInt32(ConfigurationManager.AppSettings.Get("MaxRowToDisplay"));
                }
                catch { }
                return answ;
            }
        }
        /// <summary>
        /// metodo x selezionare elenco fonti x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoFonti(string prefixText, int count)
        {
            // Returns an empty array, not null, when the typed count is below
            // "MinCharAutocomplete" or nothing matches.
            List<string> items = new List<string>();
            // Convert.ToInt32 of a missing "MinCharAutocomplete" gives 0, so every request passes;
            // a non-numeric value throws.
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                var dt = LantaRel.utils.obj.taSelFonti.getByLikeSearch(prefixText);
                int conta = 0;
                foreach (var row in dt)
                {
                    // The row is added before the limit check, so up to maxResults + 1 real items
                    // are returned. With maxResults 10 and 25 rows: 11 items plus "+15...".
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.label, row.value));
                    // se supero numero di elementi da visualizzare esco...
                    if (conta == maxResults)
                    {
                        // The overflow marker is an ordinary string with no value pair, and it
                        // counts rows beyond maxResults, not beyond the rows shown.
                        items.Add(string.Format("+{0}...", dt.Rows.Count - maxResults));
                        break;
                    }
                    conta++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// metodo x selezionare elenco commesse x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoCommesse(string prefixText, int count)
        {
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                var dt = LantaRel.utils.obj.taSelCommesse.getByLikeSearch(prefixText);
                int conta = 0;
                foreach (var row in dt)
                {
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.label, row.value));
                    // se supero numero di elementi da visualizzare esco...
                    if (conta == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dt.Rows.Count - maxResults));
                        break;
                    }
                    conta++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// metodo x selezionare elenco commesse x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoCommesseSoloCod(string prefixText, int count)
        {
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                var dt = LantaRel.utils.obj.taSelCommesse.getByLikeSearch(prefixText);
                int conta = 0;
                foreach (var row in dt)
                {
                    // Unlike elencoCommesse, the code is used as both the shown text and the
                    // value.
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.value, row.value));
                    // se supero numero di elementi da visualizzare esco...
                    if (conta == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dt.Rows.Count - maxResults));
                        break;
                    }
                    conta++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// metodo x selezionare elenco fasi x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoFasi(string prefixText, int count)
        {
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                var dt = LantaRel.utils.obj.taSelFasi.getByLikeSearch(prefixText);
                int conta = 0;
                foreach (var row in dt)
                {
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.label, row.value));
                    // se supero numero di elementi da visualizzare esco...
                    if (conta == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dt.Rows.Count - maxResults));
                        break;
                    }
                    conta++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// metodo x selezionare elenco autori x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoAutori(string prefixText, int count)
        {
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                var dt = LantaRel.utils.obj.taSelAutori.getByLikeSearch(prefixText);
                int conta = 0;
                foreach (var row in dt)
                {
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.label, row.value));
                    // se supero numero di elementi da visualizzare esco...
                    if (conta == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dt.Rows.Count - maxResults));
                        break;
                    }
                    conta++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// metodo x selezionare elenco fonti x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoFontiByDoc(string prefixText, int count, string contextKey)
        {
            // Default range is the last year up to now, used when contextKey is missing or
            // unparsable.
            DateTime dtIn = DateTime.Now.AddYears(-1);
            DateTime dtOut = DateTime.Now;
            // contextKey must be "start#end". A null key, a missing "#" (Substring with -1 throws)
            // or a bad date is swallowed. If only the end part fails, dtIn keeps the parsed start
            // and dtOut stays now.
            try
            {
                // cerco separatore
                int separatorIndex = contextKey.IndexOf("#");
                // seleziono data min (prima parte fino al separatore)
                dtIn = Convert.ToDateTime(contextKey.Substring(0, separatorIndex));
                // seleziono data max (Dalla parte successiva)
                dtOut = Convert.ToDateTime(contextKey.Substring(separatorIndex + 1));
            }
            catch
            { }
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // Both dates pass to the query together with the typed text, so suggestions come
                // only from documents in the range.
                DS_utils.v_tbDocs_selFontiDataTable dt = LantaRel.utils.obj.taTDSelFonti.getByLikeSearch(dtIn, dtOut, prefixText);
                int conta = 0;
                foreach (var row in dt)
                {
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.label, row.value));
                    // se supero numero di elementi da visualizzare esco...
                    if (conta == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dt.Rows.Count - maxResults));
                        break;
                    }
                    conta++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// metodo x selezionare elenco commesse x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoCommesseByDoc(string prefixText, int count, string contextKey)
        {
            // Same "start#end" contextKey rule as elencoFontiByDoc, with the same one-year
            // fallback.
            DateTime dtIn = DateTime.Now.AddYears(-1);
            DateTime dtOut = DateTime.Now;
            try
            {
                // cerco separatore
                int separatorIndex = contextKey.IndexOf("#");
                // seleziono data min (prima parte fino al separatore)
                dtIn = Convert.ToDateTime(contextKey.Substring(0, separatorIndex));
                // seleziono data max (Dalla parte successiva)
                dtOut = Convert.ToDateTime(contextKey.Substring(separatorIndex + 1));
            }
            catch
            { }
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                DS_utils.v_tbDocs_selCommesseDataTable dt = LantaRel.utils.obj.taTDSelCommesse.getByLikeSearch(dtIn, dtOut, prefixText);
                int conta = 0;
                foreach (var row in dt)
                {
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.label, row.value));
                    // se supero numero di elementi da visualizzare esco...
                    if (conta == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dt.Rows.Count - maxResults));
                        break;
                    }
                    conta++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// metodo x selezionare elenco fasi x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoFasiByDoc(string prefixText, int count, string contextKey)
        {
            // Same "start#end" contextKey rule as elencoFontiByDoc, with the same one-year
            // fallback.
            DateTime dtIn = DateTime.Now.AddYears(-1);
            DateTime dtOut = DateTime.Now;
            try
            {
                // cerco separatore
                int separatorIndex = contextKey.IndexOf("#");
                // seleziono data min (prima parte fino al separatore)
                dtIn = Convert.ToDateTime(contextKey.Substring(0, separatorIndex));
                // seleziono data max (Dalla parte successiva)
                dtOut = Convert.ToDateTime(contextKey.Substring(separatorIndex + 1));
            }
            catch
            { }
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                DS_utils.v_tbDocs_selFasiDataTable dt = LantaRel.utils.obj.taTDSelFasi.getByLikeSearch(dtIn, dtOut, prefixText);
                int conta = 0;
                foreach (var row in dt)
                {
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.label, row.value));
                    // se supero numero di elementi da visualizzare esco...
                    if (conta == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dt.Rows.Count - maxResults));
                        break;
                    }
                    conta++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// metodo x selezionare elenco Oggetti x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoOggettiByDoc(string prefixText, int count)
        {
            // Takes no contextKey, so subjects are not limited by date range.
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                DS_utils.v_tbDocs_selOggettoDataTable dt = LantaRel.utils.obj.taTDSelOggetti.getByLikeSearch(prefixText);
                int conta = 0;
                foreach (var row in dt)
                {
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.label, row.value));
                    // se supero numero di elementi da visualizzare esco...
                    if (conta == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dt.Rows.Count - maxResults));
                        break;
                    }
                    conta++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// metodo x selezionare elenco redattori x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoRedattoriByDoc(string prefixText, int count, string contextKey)
        {
            // Same "start#end" contextKey rule as elencoFontiByDoc, with the same one-year
            // fallback.
            DateTime dtIn = DateTime.Now.AddYears(-1);
            DateTime dtOut = DateTime.Now;
            try
            {
                // cerco separatore
                int separatorIndex = contextKey.IndexOf("#");
                // seleziono data min (prima parte fino al separatore)
                dtIn = Convert.ToDateTime(contextKey.Substring(0, separatorIndex));
                // seleziono data max (Dalla parte successiva)
                dtOut = Convert.ToDateTime(contextKey.Substring(separatorIndex + 1));
            }
            catch
            { }
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                DS_utils.v_tbDocs_selRedattoreDataTable dt = LantaRel.utils.obj.taTDSelRedattore.getByLikeSearch(dtIn, dtOut, prefixText);
                int conta = 0;
                foreach (var row in dt)
                {
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.label, row.value));
                    // se supero numero di elementi da visualizzare esco...
                    if (conta == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dt.Rows.Count - maxResults));
                        break;
                    }
                    conta++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// metodo x selezionare elenco Oggetti TAG x AutoComplete con filtro testo
        /// </summary>
        /// <param name="prefixText"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public string[] elencoTagRicerca(string prefixText, int count)
        {
            // No maxResults cap and no overflow marker: every matching tag is returned.
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                DS_utils.AnagSuggestTagsDataTable dt = LantaRel.utils.obj.taAST.getByLikeSearch(prefixText);
                foreach (var row in dt)
                {
                    items.Add(AutoCompleteExtender.CreateAutoCompleteItem(row.TagAutocomplete, row.TagAutocomplete));
                }
            }
            return items.ToArray();
        }

    }
}
