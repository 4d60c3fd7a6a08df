namespace MELVIVAN
{
    public partial class AnagTags
    {
        protected global::MELVIVAN.WebUserControls.mod_anagTags mod_anagTags1;
    }
}
