/*
 * Serves autocomplete suggestions to client script. Each web method compares the count argument
 * with the MinCharAutocomplete setting and returns an empty array if count is lower. Otherwise it
 * calls a LantaRel table adapter's getByLikeSearch with the typed prefix and turns each row into
 * an AutoCompleteExtender text/value item. Every method except the tag search caps its list
 * through maxResults and appends a plain "+N..." entry once the cap is reached. The ByDoc methods
 * that take a contextKey also parse a date range from it and pass that range to the query. No
 * state is kept between calls beyond what configuration supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Services;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Configuration;

namespace MELVIVAN.WS
{
    /// <summary>
    /// ScriptService lets ASP.NET AJAX client script call these web methods and receive the string
    /// arrays as JSON, which is how a page's autocomplete extender reaches them.
    /// </summary>
    [WebService(Namespace = "http://www.webservices.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class AutoCompletamento : System.Web.Services.WebService
    {
        /// <summary>
        /// Max n° risultati ammessi nell'autocomplete (da chiave cnfig)
        /// </summary>
        protected int maxResults
        {
            // The setting is read again on every access, so inside the loops below it is fetched
            // once per row.
            get
            {
                // Stays 0 when the key is missing, because Convert.ToInt32 turns a null string
                // into 0. With 0, each capped list holds one suggestion followed by the "+N..."
                // entry.
                int maxNum = 0;
                // A non-numeric value throws a FormatException here, which the empty catch
                // swallows, leaving 0.
                try
                {
                    maxNum = Convert.ToInt32(ConfigurationManager.AppSettings.Get("MaxRowToDisplay"));
                }
                catch
                { }
                return maxNum;
            }
        }

        /// <summary>
        /// Suggestions come from taSelFonti rows matching prefixText, with label as the shown text
        /// and value as the returned value.
        /// </summary>
        [WebMethod]
        public string[] elencoFonti(string prefixText, int count)
        {
            List<string> items = new List<string>();
            // The threshold is read outside any try, so a non-numeric MinCharAutocomplete makes
            // the call fail. A missing key gives 0 and lets any non-negative count through.
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.v_selFontiDataTable dTab = LantaRel.utils.obj.taSelFonti.getByLikeSearch(prefixText);
                // idx counts rows already added, and the cap check runs after each add. With
                // maxResults 10 and 25 rows, rows 0 to 10 are added (11 items) and then "+15..."
                // (25 - 10).
                int idx = 0;
                foreach (LantaRel.DS_utils.v_selFontiRow dRow in dTab)
                {
                    // CreateAutoCompleteItem pairs the displayed text with a separate value, so
                    // the extender can show one and hand back the other.
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.label, dRow.value));
                    // se c'è qalche dato da nascondere mostro msg...
                    if (idx == maxResults)
                    {
                        // The overflow marker is a bare string, not a text/value pair, and the
                        // break stops reading further rows once it is added.
                        items.Add(string.Format("+{0}...", dTab.Rows.Count - maxResults));
                        break;
                    }
                    idx++;
                }
            }
            // Empty when the threshold is not met or the query returns no rows.
            return items.ToArray();
        }

        /// <summary>
        /// Same flow as elencoFonti, over taSelCommesse rows.
        /// </summary>
        [WebMethod]
        public string[] elencoCommesse(string prefixText, int count)
        {
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.v_selCommesseDataTable dTab = LantaRel.utils.obj.taSelCommesse.getByLikeSearch(prefixText);
                int idx = 0;
                foreach (LantaRel.DS_utils.v_selCommesseRow dRow in dTab)
                {
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.label, dRow.value));
                    // se c'è qalche dato da nascondere mostro msg...
                    if (idx == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dTab.Rows.Count - maxResults));
                        break;
                    }
                    idx++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Runs the same taSelCommesse query as elencoCommesse but uses value for both the shown
        /// text and the returned value, so the list displays the value column instead of label.
        /// </summary>
        [WebMethod]
        public string[] elencoCommesseSoloCod(string prefixText, int count)
        {
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.v_selCommesseDataTable dTab = LantaRel.utils.obj.taSelCommesse.getByLikeSearch(prefixText);
                int idx = 0;
                foreach (LantaRel.DS_utils.v_selCommesseRow dRow in dTab)
                {
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.value, dRow.value));
                    // se c'è qalche dato da nascondere mostro msg...
                    if (idx == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dTab.Rows.Count - maxResults));
                        break;
                    }
                    idx++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Same flow as elencoFonti, over taSelFasi rows.
        /// </summary>
        [WebMethod]
        public string[] elencoFasi(string prefixText, int count)
        {
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.v_selFasiDataTable dTab = LantaRel.utils.obj.taSelFasi.getByLikeSearch(prefixText);
                int idx = 0;
                foreach (LantaRel.DS_utils.v_selFasiRow dRow in dTab)
                {
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.label, dRow.value));
                    // se c'è qalche dato da nascondere mostro msg...
                    if (idx == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dTab.Rows.Count - maxResults));
                        break;
                    }
                    idx++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Same flow as elencoFonti, over taSelAutori rows.
        /// </summary>
        [WebMethod]
        public string[] elencoAutori(string prefixText, int count)
        {
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.v_selAutoriDataTable dTab = LantaRel.utils.obj.taSelAutori.getByLikeSearch(prefixText);
                int idx = 0;
                foreach (LantaRel.DS_utils.v_selAutoriRow dRow in dTab)
                {
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.label, dRow.value));
                    // se c'è qalche dato da nascondere mostro msg...
                    if (idx == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dTab.Rows.Count - maxResults));
                        break;
                    }
                    idx++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Like elencoFonti, but the query through taTDSelFonti is also bounded by the date range
        /// parsed from contextKey.
        /// </summary>
        [WebMethod]
        public string[] elencoFontiByDoc(string prefixText, int count, string contextKey)
        {
            // These defaults cover the past year up to now and are kept whenever contextKey cannot
            // be parsed.
            DateTime dtFrom = DateTime.Now.AddYears(-1);
            DateTime dtTo = DateTime.Now;
            try
            {
                // recupero parametri possibili dal contextKey...
                int fIdx = contextKey.IndexOf("#");
                // contextKey is read as "from#to". With no '#', IndexOf gives -1 and Substring
                // throws, and a null contextKey throws as well. Both exceptions are caught, so the
                // defaults stay.
                dtFrom = Convert.ToDateTime(contextKey.Substring(0, fIdx));
                // If the first part parsed but this one fails, dtFrom keeps the parsed date and
                // dtTo stays at now.
                dtTo = Convert.ToDateTime(contextKey.Substring(fIdx + 1));
            }
            catch
            { }

            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.v_tbDocs_selFontiDataTable dTab = LantaRel.utils.obj.taTDSelFonti.getByLikeSearch(dtFrom, dtTo, prefixText);
                int idx = 0;
                foreach (LantaRel.DS_utils.v_tbDocs_selFontiRow dRow in dTab)
                {
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.label, dRow.value));
                    // se c'è qalche dato da nascondere mostro msg...
                    if (idx == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dTab.Rows.Count - maxResults));
                        break;
                    }
                    idx++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Same as elencoFontiByDoc, including the contextKey date parsing, over taTDSelCommesse.
        /// </summary>
        [WebMethod]
        public string[] elencoCommesseByDoc(string prefixText, int count, string contextKey)
        {
            DateTime dtFrom = DateTime.Now.AddYears(-1);
            DateTime dtTo = DateTime.Now;
            try
            {
                // recupero parametri possibili dal contextKey...
                int fIdx = contextKey.IndexOf("#");
                dtFrom = Convert.ToDateTime(contextKey.Substring(0, fIdx));
                dtTo = Convert.ToDateTime(contextKey.Substring(fIdx + 1));
            }
            catch
            { }

            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.v_tbDocs_selCommesseDataTable dTab = LantaRel.utils.obj.taTDSelCommesse.getByLikeSearch(dtFrom, dtTo, prefixText);
                int idx = 0;
                foreach (LantaRel.DS_utils.v_tbDocs_selCommesseRow dRow in dTab)
                {
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.label, dRow.value));
                    // se c'è qalche dato da nascondere mostro msg...
                    if (idx == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dTab.Rows.Count - maxResults));
                        break;
                    }
                    idx++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Same as elencoFontiByDoc, including the contextKey date parsing, over taTDSelFasi.
        /// </summary>
        [WebMethod]
        public string[] elencoFasiByDoc(string prefixText, int count, string contextKey)
        {
            DateTime dtFrom = DateTime.Now.AddYears(-1);
            DateTime dtTo = DateTime.Now;
            try
            {
                // recupero parametri possibili dal contextKey...
                int fIdx = contextKey.IndexOf("#");
                dtFrom = Convert.ToDateTime(contextKey.Substring(0, fIdx));
                dtTo = Convert.ToDateTime(contextKey.Substring(fIdx + 1));
            }
            catch
            { }

            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.v_tbDocs_selFasiDataTable dTab = LantaRel.utils.obj.taTDSelFasi.getByLikeSearch(dtFrom, dtTo, prefixText);
                int idx = 0;
                foreach (LantaRel.DS_utils.v_tbDocs_selFasiRow dRow in dTab)
                {
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.label, dRow.value));
                    // se c'è qalche dato da nascondere mostro msg...
                    if (idx == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dTab.Rows.Count - maxResults));
                        break;
                    }
                    idx++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Takes no contextKey, so unlike the other ByDoc methods it passes only prefixText to
        /// taTDSelOggetti and applies no date range.
        /// </summary>
        [WebMethod]
        public string[] elencoOggettiByDoc(string prefixText, int count)
        {
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.v_tbDocs_selOggettoDataTable dTab = LantaRel.utils.obj.taTDSelOggetti.getByLikeSearch(prefixText);
                int idx = 0;
                foreach (LantaRel.DS_utils.v_tbDocs_selOggettoRow dRow in dTab)
                {
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.label, dRow.value));
                    // se c'è qalche dato da nascondere mostro msg...
                    if (idx == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dTab.Rows.Count - maxResults));
                        break;
                    }
                    idx++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Same as elencoFontiByDoc, including the contextKey date parsing, over taTDSelRedattore.
        /// </summary>
        [WebMethod]
        public string[] elencoRedattoriByDoc(string prefixText, int count, string contextKey)
        {
            DateTime dtFrom = DateTime.Now.AddYears(-1);
            DateTime dtTo = DateTime.Now;
            try
            {
                // recupero parametri possibili dal contextKey...
                int fIdx = contextKey.IndexOf("#");
                dtFrom = Convert.ToDateTime(contextKey.Substring(0, fIdx));
                dtTo = Convert.ToDateTime(contextKey.Substring(fIdx + 1));
            }
            catch
            { }

            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.v_tbDocs_selRedattoreDataTable dTab = LantaRel.utils.obj.taTDSelRedattore.getByLikeSearch(dtFrom, dtTo, prefixText);
                int idx = 0;
                foreach (LantaRel.DS_utils.v_tbDocs_selRedattoreRow dRow in dTab)
                {
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.label, dRow.value));
                    // se c'è qalche dato da nascondere mostro msg...
                    if (idx == maxResults)
                    {
                        items.Add(string.Format("+{0}...", dTab.Rows.Count - maxResults));
                        break;
                    }
                    idx++;
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Returns every matching taAST row, with no maxResults cap and no overflow entry.
        /// </summary>
        [WebMethod]
        public string[] elencoTagRicerca(string prefixText, int count)
        {
            List<string> items = new List<string>();
            if (count >= Convert.ToInt32(ConfigurationManager.AppSettings.Get("MinCharAutocomplete")))
            {
                // carico lista da invocare
                LantaRel.DS_utils.AnagSuggestTagsDataTable dTab = LantaRel.utils.obj.taAST.getByLikeSearch(prefixText);
                foreach (LantaRel.DS_utils.AnagSuggestTagsRow dRow in dTab)
                {
                    // TagAutocomplete serves as both the shown text and the returned value.
                    items.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(dRow.TagAutocomplete, dRow.TagAutocomplete));
                }
            }
            return items.ToArray();
        }


    }
}
