namespace TELRIBEX.WebUserControls
{
    public partial class mod_gestioneDati
    {
        protected global::TELRIBEX.WebUserControls.mod_inputDati mod_inputDati1;
    }
}
