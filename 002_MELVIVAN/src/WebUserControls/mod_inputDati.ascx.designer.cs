namespace MELVIVAN.WebUserControls
{
    public partial class mod_inputDati
    {
        protected global::System.Web.UI.WebControls.Panel pnlTemplateMetaDati;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtNomeTMD;
        protected global::System.Web.UI.WebControls.ImageButton imgNewTMD;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.ImageButton imgDeleteTemplate;
        protected global::System.Web.UI.WebControls.DropDownList dlElencoTemplate;
        protected global::System.Web.UI.WebControls.ObjectDataSource odsTMD;
        protected global::System.Web.UI.WebControls.ImageButton imgLoad;
        protected global::System.Web.UI.WebControls.Label lblProtocollo;
        protected global::System.Web.UI.WebControls.RadioButtonList rblProto;
        protected global::System.Web.UI.WebControls.Label lblNumProto;
        protected global::System.Web.UI.WebControls.ImageButton img;
        protected global::System.Web.UI.WebControls.Label lblInOut;
        protected global::System.Web.UI.WebControls.RadioButtonList rblInOut;
        protected global::System.Web.UI.WebControls.Label lblCommessa;
        protected global::System.Web.UI.WebControls.ImageButton imgNoLink;
        protected global::MELVIVAN.WebUserControls.mod_textAutocomplete tacCommesse;
        protected global::System.Web.UI.WebControls.Label lblFase;
        protected global::MELVIVAN.WebUserControls.mod_textAutocomplete tacFasi;
        protected global::System.Web.UI.WebControls.Label lblFonte;
        protected global::MELVIVAN.WebUserControls.mod_textAutocomplete tacFonti;
        protected global::System.Web.UI.WebControls.Label lblOggetto;
        protected global::System.Web.UI.WebControls.TextBox txtOggetto;
        protected global::System.Web.UI.WebControls.Label lblDataDoc;
        protected global::System.Web.UI.WebControls.TextBox txtDataDoc;
        protected global::AjaxControlToolkit.CalendarExtender ceDataDoc;
        protected global::System.Web.UI.WebControls.Label lblDataRic;
        protected global::System.Web.UI.WebControls.TextBox txtDataRic;
        protected global::AjaxControlToolkit.CalendarExtender ceDataRic;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.CheckBoxList cblTags;
        protected global::System.Web.UI.WebControls.ObjectDataSource odsTags;
        protected global::System.Web.UI.WebControls.CheckBox chkIsRed;
    }
}
