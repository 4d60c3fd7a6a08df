namespace MELVIVAN
{
    public partial class Admin
    {
        protected global::MELVIVAN.WebUserControls.mod_admin mod_admin1;
    }
}
