namespace MELVIVAN
{
    public partial class AnagFasi
    {
        protected global::MELVIVAN.WebUserControls.mod_anagFasi mod_anagFasi1;
    }
}
