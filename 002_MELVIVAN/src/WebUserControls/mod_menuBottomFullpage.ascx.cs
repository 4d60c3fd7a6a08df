using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LantaRel;
using NLog;

namespace MELVIVAN.WebUserControls
{
    public partial class mod_menuBottomFullpage : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            lblApp.Text = String.Format("<b>{0}</b> v.{1}.{2}", System.Configuration.ConfigurationManager.AppSettings.Get("appName"),
                                                                System.Configuration.ConfigurationManager.AppSettings.Get("mainRev"),
                                                                System.Configuration.ConfigurationManager.AppSettings.Get("minRev"));
            
            lblCopyRight.Text = String.Format("<b>{0}-{1}</b>", System.Configuration.ConfigurationManager.AppSettings.Get("copyRight"),
                                                                DateTime.Now.Year);
            setTimer();
            setClock();
        }


        private void setTimer()
        {
            // The setting is in milliseconds. A missing key yields null, which Convert.ToInt32
            // turns into 0; a non-numeric value throws.
            Timer1.Interval = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings.Get("intUpdatePagina_ms"));
        }

        protected void Timer1_Tick(object sender, EventArgs e)
        {
            setClock();
        }

        private void setClock()
        {
            // Server time in 24-hour form, for example 14:05:09.
            lblDateTime.Text = DateTime.Now.ToString("HH:mm:ss");
        }
    }
}
