// Stand-in di AjaxControlToolkit: base comune degli extender (il controllo esteso è TargetControlID).
using System.Web.UI;

namespace AjaxControlToolkit
{
    public abstract class ExtenderControlBase : Control
    {
        public string TargetControlID
        {
            get { return (string)ViewState["TargetControlID"] ?? ""; }
            set { ViewState["TargetControlID"] = value; }
        }

        protected Control TargetControl
        {
            get { return Strumenti.Trova(this, TargetControlID); }
        }
    }
}
