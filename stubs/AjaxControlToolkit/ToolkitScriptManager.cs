// Stand-in di AjaxControlToolkit (non servito dal registro NuGet qui): ToolkitScriptManager è un semplice ScriptManager.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : ScriptManager
    {
    }
}
