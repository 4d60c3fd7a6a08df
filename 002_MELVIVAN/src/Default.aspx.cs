/*
 * Entry page: logs the user's login, runs the database refresh query and logs the execution time
 * it returns, then redirects to Menu.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LantaRel;

namespace MELVIVAN
{
    public partial class Default : System.Web.UI.Page
    {
        NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        protected void Page_Load(object sender, EventArgs e)
        {
            // segnalo login
            _logger.Info("User login: {0} ({1})", utils.obj.currUserCognomeNome, utils.obj.currUserAD);

            // ripristino db data...
            DS_WebScip.stp_userLoginRefreshDbDataTable _tabUsr = utils.obj.taDBRefresh.GetData();
            try
            {
                // Row 0 is read directly, so an empty result throws and is only logged here,
                // letting the redirect below still run.
                _logger.Info("Refresh DB: {0}", _tabUsr[0].msecExec.Trim());
            }
            catch (Exception exc)
            {
                _logger.ErrorException("Errore in refresh DB: {0}", exc);
            }


            Response.Redirect("~/Menu.aspx");
        }
    }
}
