namespace TELRIBEX
{
    public partial class AnagTags
    {
        protected global::TELRIBEX.WebUserControls.mod_anagTags mod_anagTags1;
    }
}
