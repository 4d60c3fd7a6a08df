/*
 * Looks up a document from the nrProto query value in YEAR-NUMBER form, asks
 * DataProxy_TELRIBEX.DP.fullPathDoc for its URL and redirects there, or shows an error in
 * lblNumProto when no URL comes back. A missing value or one without a hyphen redirects to the
 * NotFound text file instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LantaRel;

namespace MELVIVAN
{
    public partial class getDocByProto : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // reperisce nr_proto
            string _nrProto = "";
            try
            {
                _nrProto = Request.QueryString["nrProto"];
            }
            catch
            { }

            if (_nrProto != null && _nrProto.Length > 0 && _nrProto.IndexOf('-') >= 0)
            {
                Int32 _year = 0;
                Int32 _rProto = 0;
                try
                {
                    _year = Convert.ToInt32(_nrProto.Substring(0, _nrProto.IndexOf('-')));
                    // Exactly four characters after the first hyphen are taken, so "7-0123" gives
                    // year 7 and number 123; a shorter tail throws, sets the error text, and the
                    // lookup below still runs with the values parsed so far.
                    _rProto = Convert.ToInt32(_nrProto.Substring(_nrProto.IndexOf('-') + 1, 4));
                }
                catch
                {
                    lblNumProto.Text = String.Format("Errore! non è stato possibile trovare il doc con nr. proto {0}", HttpUtility.HtmlEncode(_nrProto));
                }
                // QUI chiamata server x avere direttamente URL doc
                string _url = DataProxy_TELRIBEX.DP.fullPathDoc(_year, _rProto);
                // An empty URL means no document was found, so the label shows the HTML-encoded
                // input instead of redirecting.
                if (_url != "")
                {
                    Response.Redirect(_url);
                }
                else
                {
                    lblNumProto.Text = String.Format("Errore! non è stato possibile trovare il doc con nr. proto {0}", HttpUtility.HtmlEncode(_nrProto));
                }
            }
            else
            {
                // redirect su not-found
                Response.Redirect("~/DocTemplates/NotFound.txt");
            }
        }
    }
}
