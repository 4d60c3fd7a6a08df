namespace MELVIVAN
{
    public partial class Menu
    {
        protected global::MELVIVAN.WebUserControls.mod_menu mod_menu1;
    }
}
