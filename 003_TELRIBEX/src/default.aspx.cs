/*
 * Entry page that logs the user's login and runs taDBRefresh.GetData. It logs the refresh's
 * msecExec text and always ends by redirecting to Menu.aspx.
 */
namespace TELRIBEX
{
    using System;

    public class Default : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            NLog.Logger lg = NLog.LogManager.GetCurrentClassLogger();
            lg.Info("User login: {0} ({1})", LantaRel.utils.obj.currUserCognomeNome, LantaRel.utils.obj.currUserAD);
            LantaRel.DS_WebScip.stp_userLoginRefreshDbDataTable dt = LantaRel.utils.obj.taDBRefresh.GetData();
            // Only reading the first row is guarded. An empty result is logged as an error and the
            // redirect still follows.
            try
            {
                lg.Info("Refresh DB: {0}", dt[0].msecExec.Trim());
            }
            catch (Exception ex)
            {
                lg.ErrorException("Errore in refresh DB: {0}", ex);
            }
            base.Response.Redirect("~/Menu.aspx");
        }
    }
}
