namespace MELVIVAN.WebUserControls
{
    public partial class mod_gestioneDati
    {
        protected global::MELVIVAN.WebUserControls.mod_inputDati mod_inputDati1;
    }
}
