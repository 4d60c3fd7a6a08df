// Stand-in di AjaxControlToolkit: CalendarExtender senza calendario. Le pagine leggono la data scritta nella
// casella; l'extender aggiunge solo un suggerimento del formato (placeholder) alla casella.
using System;
using System.Globalization;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : ExtenderControlBase
    {
        /// <summary>
        /// formato della data ("d" = data breve della cultura corrente)
        /// </summary>
        public string Format
        {
            get { return (string)ViewState["Format"] ?? "d"; }
            set { ViewState["Format"] = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            WebControl casella = TargetControl as WebControl;
            if (casella != null && casella.Attributes["placeholder"] == null)
            {
                string formato = Format == "d" ? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern : Format;
                casella.Attributes["placeholder"] = formato;
            }
        }
    }
}
