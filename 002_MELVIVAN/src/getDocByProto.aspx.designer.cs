namespace MELVIVAN
{
    public partial class getDocByProto
    {
        protected global::System.Web.UI.WebControls.Label lblNumProto;
    }
}
