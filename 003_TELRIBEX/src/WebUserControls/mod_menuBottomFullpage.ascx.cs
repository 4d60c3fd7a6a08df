namespace TELRIBEX.WebUserControls
{
    using System;
    using System.Configuration;

    public class mod_menuBottomFullpage : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label lblDateTime;
        protected System.Web.UI.WebControls.Label lblApp;
        protected System.Web.UI.WebControls.Label lblrev;
        protected System.Web.UI.WebControls.Label lblCopyRight;
        protected System.Web.UI.Timer Timer1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The version is built from appName, mainRev and minRev. With mainRev "2" and minRev
            // "3" the text is "v.2.3". A missing key shows as empty text.
            this.lblApp.Text = string.Format("<b>{0}</b> v.{1}.{2}", ConfigurationManager.AppSettings.Get("appName"), ConfigurationManager.AppSettings.Get("mainRev"), ConfigurationManager.AppSettings.Get("minRev"));
            this.lblCopyRight.Text = string.Format("<b>{0}</b>", ConfigurationManager.AppSettings.Get("copyRight"));
            this.setTimer();
            this.setClock();
        }

        protected void Timer1_Tick(object sender, EventArgs e)
        {
            this.setClock();
        }
        private void setClock()
        {
            // Server time in 24-hour format.
            this.lblDateTime.Text = DateTime.Now.ToString("HH:mm:ss");
        }

        private void setTimer()
        {
            // The setting is in milliseconds. A value that is not a number makes Convert.ToInt32
            // throw on load.
            this.Timer1.Interval = Convert.ToInt32(ConfigurationManager.AppSettings.Get("intUpdatePagina_ms"));
        }
    }
}
