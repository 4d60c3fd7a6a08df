namespace TELRIBEX.WebUserControls
{
    public partial class mod_inputDati
    {
        protected AjaxControlToolkit.CalendarExtender ceDataDoc;
        protected AjaxControlToolkit.CalendarExtender ceDataRic;
        protected System.Web.UI.WebControls.Panel pnlTemplateMetaDati;
        protected System.Web.UI.WebControls.Label lblProtocollo;
        protected System.Web.UI.WebControls.RadioButtonList rblProto;
        protected System.Web.UI.WebControls.Label lblNumProto;
        protected System.Web.UI.WebControls.ImageButton img;
        protected System.Web.UI.WebControls.Label lblInOut;
        protected System.Web.UI.WebControls.RadioButtonList rblInOut;
        protected System.Web.UI.WebControls.Label lblCommessa;
        protected mod_textAutocomplete tacCommesse;
        protected System.Web.UI.WebControls.ImageButton imgNoLink;
        protected System.Web.UI.WebControls.Label lblFase;
        protected mod_textAutocomplete tacFasi;
        protected System.Web.UI.WebControls.Label lblFonte;
        protected mod_textAutocomplete tacFonti;
        protected System.Web.UI.WebControls.Label lblOggetto;
        protected System.Web.UI.WebControls.TextBox txtOggetto;
        protected System.Web.UI.WebControls.Label lblDataDoc;
        protected System.Web.UI.WebControls.TextBox txtDataDoc;
        protected System.Web.UI.WebControls.Label lblDataRic;
        protected System.Web.UI.WebControls.TextBox txtDataRic;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.CheckBoxList cblTags;
        protected System.Web.UI.WebControls.ObjectDataSource odsTags;
        protected System.Web.UI.WebControls.CheckBox chkIsRed;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtNomeTMD;
        protected System.Web.UI.WebControls.ImageButton imgNewTMD;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.ImageButton imgDeleteTemplate;
        protected System.Web.UI.WebControls.DropDownList dlElencoTemplate;
        protected System.Web.UI.WebControls.ObjectDataSource odsTMD;
        protected System.Web.UI.WebControls.ImageButton imgLoad;
    }
}
