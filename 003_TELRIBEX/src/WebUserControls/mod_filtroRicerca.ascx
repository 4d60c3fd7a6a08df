<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_filtroRicerca.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_filtroRicerca" %>
<%@ Register TagPrefix="uc" TagName="mod_periodoAnalisi" Src="~/mod_periodoAnalisi.ascx" %>
<%@ Register TagPrefix="uc" TagName="mod_textAutocomplete" Src="~/WebUserControls/mod_textAutocomplete.ascx" %>
<div>
    <uc:mod_periodoAnalisi ID="mod_periodoAnalisi1" runat="server" />
</div>
<table>
    <tr>
        <td><asp:CheckBox ID="chkCommessa" runat="server" Text="Filtra Commessa" AutoPostBack="true" OnCheckedChanged="chkCommessa_CheckedChanged" /></td>
        <td><uc:mod_textAutocomplete ID="tacCommesse" runat="server" Visible="false" ServicePath="~/WS/GenerazioneWS.asmx" ServiceMethod="elencoCommesseByDoc" /></td>
    </tr>
    <tr>
        <td><asp:CheckBox ID="chkFase" runat="server" Text="Filtra Fase" AutoPostBack="true" OnCheckedChanged="chkFase_CheckedChanged" /></td>
        <td><uc:mod_textAutocomplete ID="tacFasi" runat="server" Visible="false" ServicePath="~/WS/GenerazioneWS.asmx" ServiceMethod="elencoFasiByDoc" /></td>
    </tr>
    <tr>
        <td><asp:CheckBox ID="chkFonte" runat="server" Text="Filtra Da/A" AutoPostBack="true" OnCheckedChanged="chkFonte_CheckedChanged" /></td>
        <td><uc:mod_textAutocomplete ID="tacFonti" runat="server" Visible="false" ServicePath="~/WS/GenerazioneWS.asmx" ServiceMethod="elencoFontiByDoc" /></td>
    </tr>
    <tr>
        <td><asp:CheckBox ID="chkInOut" runat="server" Text="Filtra In/Out" AutoPostBack="true" OnCheckedChanged="chkInOut_CheckedChanged" /></td>
        <td>
            <asp:RadioButtonList ID="rblInOut" runat="server" Visible="false" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblInOut_SelectedIndexChanged">
                <asp:ListItem Text="In" Value="In" Selected="True" />
                <asp:ListItem Text="Out" Value="Out" />
            </asp:RadioButtonList>
        </td>
    </tr>
    <tr>
        <td><asp:CheckBox ID="chkRedattore" runat="server" Text="Elim. Redattore" AutoPostBack="true" OnCheckedChanged="chkRedattore_CheckedChanged" /></td>
        <td><uc:mod_textAutocomplete ID="tacRedattore" runat="server" ServicePath="~/WS/GenerazioneWS.asmx" ServiceMethod="elencoRedattoriByDoc" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="lblCerca" runat="server" Text="Cerca" /></td>
        <td>
            <asp:TextBox ID="txtSearchAll" runat="server" Width="20em" AutoPostBack="true" OnTextChanged="txtSearchAll_TextChanged" autocomplete="off" />
            <ajaxToolkit:AutoCompleteExtender ID="txtSearchAllAce" runat="server" TargetControlID="txtSearchAll" ServicePath="~/WS/GenerazioneWS.asmx" ServiceMethod="elencoTagRicerca" />
            <asp:Button ID="btnUpdate" runat="server" Text="Cerca" OnClick="btnUpdate_Click" />
        </td>
    </tr>
</table>
<div>
    <asp:Label ID="LabelblPageSize" runat="server" Text="Righe per pagina" />
    <asp:DropDownList ID="ddlPageSize" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged">
        <asp:ListItem>10</asp:ListItem>
        <asp:ListItem>20</asp:ListItem>
        <asp:ListItem>50</asp:ListItem>
        <asp:ListItem>100</asp:ListItem>
    </asp:DropDownList>
    Documenti trovati: <asp:Label ID="lblTotRec" runat="server" />
    <asp:UpdateProgress ID="updtRicerca" runat="server">
        <ProgressTemplate>Ricerca in corso...</ProgressTemplate>
    </asp:UpdateProgress>
</div>
