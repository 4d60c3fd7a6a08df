namespace TELRIBEX
{
    public partial class AnagFasi
    {
        protected global::TELRIBEX.WebUserControls.mod_anagFasi mod_anagFasi1;
    }
}
