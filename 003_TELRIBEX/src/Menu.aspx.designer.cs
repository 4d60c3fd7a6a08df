namespace TELRIBEX
{
    public partial class Menu
    {
        protected global::TELRIBEX.WebUserControls.mod_menu mod_menu1;
    }
}
