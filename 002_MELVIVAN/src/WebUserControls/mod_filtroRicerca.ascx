<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_filtroRicerca.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_filtroRicerca" %>
<%@ Register Src="~/mod_periodoAnalisi.ascx" TagPrefix="uc" TagName="mod_periodoAnalisi" %>
<%@ Register Src="~/WebUserControls/mod_textAutocomplete.ascx" TagPrefix="uc" TagName="mod_textAutocomplete" %>
<div>
    <asp:Label ID="LabelblPageSize" runat="server" Text="Righe per pagina" />
    <asp:DropDownList ID="ddlPageSize" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged">
        <asp:ListItem>5</asp:ListItem>
        <asp:ListItem>10</asp:ListItem>
        <asp:ListItem>20</asp:ListItem>
        <asp:ListItem>50</asp:ListItem>
    </asp:DropDownList>
    Documenti trovati: <asp:Label ID="lblTotRec" runat="server" />
    <asp:UpdateProgress ID="updtRicerca" runat="server">
        <ProgressTemplate>ricerca...</ProgressTemplate>
    </asp:UpdateProgress>
</div>
<uc:mod_periodoAnalisi ID="mod_periodoAnalisi1" runat="server" />
<div>
    <asp:CheckBox ID="chkCommessa" runat="server" Text="Filtra <u>C</u>ommessa" AutoPostBack="true" OnCheckedChanged="chkCommessa_CheckedChanged" />
    <uc:mod_textAutocomplete ID="tacCommesse" runat="server" Visible="false" ServicePath="~/WS/AutoCompletamento.asmx" ServiceMethod="elencoCommesseByDoc" />
</div>
<div>
    <asp:CheckBox ID="chkFase" runat="server" Text="Filtra F<u>a</u>se" AutoPostBack="true" OnCheckedChanged="chkFase_CheckedChanged" />
    <uc:mod_textAutocomplete ID="tacFasi" runat="server" Visible="false" ServicePath="~/WS/AutoCompletamento.asmx" ServiceMethod="elencoFasiByDoc" />
</div>
<div>
    <asp:CheckBox ID="chkFonte" runat="server" Text="Fil<u>t</u>ra Da/A" AutoPostBack="true" OnCheckedChanged="chkFonte_CheckedChanged" />
    <uc:mod_textAutocomplete ID="tacFonti" runat="server" Visible="false" ServicePath="~/WS/AutoCompletamento.asmx" ServiceMethod="elencoFontiByDoc" />
</div>
<div>
    <asp:CheckBox ID="chkInOut" runat="server" Text="Filtra <u>I</u>n/Out" AutoPostBack="true" OnCheckedChanged="chkInOut_CheckedChanged" />
    <asp:RadioButtonList ID="rblInOut" runat="server" Visible="false" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblInOut_SelectedIndexChanged">
        <asp:ListItem Value="In" Selected="True">In</asp:ListItem>
        <asp:ListItem Value="Out">Out</asp:ListItem>
    </asp:RadioButtonList>
</div>
<div>
    <asp:CheckBox ID="chkRedattore" runat="server" Text="Filtra <u>R</u>edattore" AutoPostBack="true" OnCheckedChanged="chkRedattore_CheckedChanged" />
    <uc:mod_textAutocomplete ID="tacRedattore" runat="server" Visible="false" ServicePath="~/WS/AutoCompletamento.asmx" ServiceMethod="elencoRedattoriByDoc" />
</div>
<div>
    <asp:Label ID="lblCerca" runat="server" Text="Cerca" />
    <asp:TextBox ID="txtSearchAll" runat="server" AutoPostBack="true" OnTextChanged="txtSearchAll_TextChanged" autocomplete="off" />
    <ajaxToolkit:AutoCompleteExtender ID="txtSearchAllAce" runat="server" TargetControlID="txtSearchAll" ServicePath="~/WS/AutoCompletamento.asmx" ServiceMethod="elencoTagRicerca" />
    <asp:Button ID="btnUpdate" runat="server" Text="Cerca" OnClick="btnUpdate_Click" />
</div>
