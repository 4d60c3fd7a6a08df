<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_inputDati.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_inputDati" %>
<%@ Register TagPrefix="uc" TagName="mod_textAutocomplete" Src="~/WebUserControls/mod_textAutocomplete.ascx" %>
<asp:ImageButton ID="img" runat="server" ImageUrl="~/images/template.png" AlternateText="Template" ToolTip="Mostra/nascondi i template" OnClick="img_Click" />
<asp:Panel ID="pnlTemplateMetaDati" runat="server">
    <asp:Label ID="Label2" runat="server" Text="Salva come template:" />
    <asp:TextBox ID="txtNomeTMD" runat="server" />
    <asp:ImageButton ID="imgNewTMD" runat="server" ImageUrl="~/images/addDisTMD_m.png" AlternateText="Salva template" OnClick="imgNewTMD_Click" />
    <asp:Label ID="Label3" runat="server" Text="Template salvati:" />
    <asp:DropDownList ID="dlElencoTemplate" runat="server" DataSourceID="odsTMD" DataTextField="setName" DataValueField="setName" />
    <asp:ImageButton ID="imgLoad" runat="server" ImageUrl="~/images/loadTMD_m.png" AlternateText="Carica template" OnClick="imgLoad_Click" />
    <asp:ImageButton ID="imgDeleteTemplate" runat="server" ImageUrl="~/images/delTMD_m.png" AlternateText="Elimina template" OnClick="imgDeleteTemplate_Click" />
    <asp:ObjectDataSource ID="odsTMD" runat="server" TypeName="LantaRel.DS_WebScipTableAdapters.tbMetaDataSetTableAdapter" SelectMethod="getByUserId">
        <SelectParameters>
            <asp:SessionParameter Name="userId" SessionField="currUserId" Type="String" />
        </SelectParameters>
    </asp:ObjectDataSource>
</asp:Panel>
<table>
    <tr>
        <td><asp:Label ID="lblProtocollo" runat="server" Text="Protocollo" /></td>
        <td>
            <asp:RadioButtonList ID="rblProto" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblProto_SelectedIndexChanged">
                <asp:ListItem Text="Si" Value="True" />
                <asp:ListItem Text="No" Value="False" />
            </asp:RadioButtonList>
            <asp:Label ID="lblNumProto" runat="server" />
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="lblInOut" runat="server" Text="In/Out" /></td>
        <td>
            <asp:RadioButtonList ID="rblInOut" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblInOut_SelectedIndexChanged">
                <asp:ListItem Text="In" Value="In" />
                <asp:ListItem Text="Out" Value="Out" />
            </asp:RadioButtonList>
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="lblCommessa" runat="server" Text="Commessa" /></td>
        <td>
            <uc:mod_textAutocomplete ID="tacCommesse" runat="server" ServicePath="~/WS/GenerazioneWS.asmx" ServiceMethod="elencoCommesse" />
            <asp:ImageButton ID="imgNoLink" runat="server" ImageUrl="~/images/noLink.png" AlternateText="Senza commessa" ToolTip="Documento senza commessa" OnClick="imgNoLink_Click" />
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="lblFase" runat="server" Text="Fase" /></td>
        <td><uc:mod_textAutocomplete ID="tacFasi" runat="server" ServicePath="~/WS/GenerazioneWS.asmx" ServiceMethod="elencoFasi" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="lblFonte" runat="server" Text="Da/A" /></td>
        <td><uc:mod_textAutocomplete ID="tacFonti" runat="server" ServicePath="~/WS/GenerazioneWS.asmx" ServiceMethod="elencoFonti" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="lblOggetto" runat="server" Text="Oggetto" /></td>
        <td><asp:TextBox ID="txtOggetto" runat="server" Width="30em" AutoPostBack="true" OnTextChanged="txtOggetto_TextChanged" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="lblDataDoc" runat="server" Text="Data documento" /></td>
        <td>
            <asp:TextBox ID="txtDataDoc" runat="server" AutoPostBack="true" OnTextChanged="txtDataDoc_TextChanged" />
            <ajaxToolkit:CalendarExtender ID="ceDataDoc" runat="server" TargetControlID="txtDataDoc" />
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="lblDataRic" runat="server" Text="Data ricezione" /></td>
        <td>
            <asp:TextBox ID="txtDataRic" runat="server" AutoPostBack="true" OnTextChanged="txtDataRic_TextChanged" />
            <ajaxToolkit:CalendarExtender ID="ceDataRic" runat="server" TargetControlID="txtDataRic" />
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="Label1" runat="server" Text="Tag" /></td>
        <td>
            <asp:CheckBoxList ID="cblTags" runat="server" DataSourceID="odsTags" DataTextField="tag" DataValueField="idxTag" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="cblTags_SelectedIndexChanged" />
            <asp:ObjectDataSource ID="odsTags" runat="server" TypeName="LantaRel.DS_docTableAdapters.AnagTagsTableAdapter" SelectMethod="GetData" />
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="Label4" runat="server" Text="Riservato" /></td>
        <td><asp:CheckBox ID="chkIsRed" runat="server" AutoPostBack="true" OnCheckedChanged="chkIsRed_CheckedChanged" /></td>
    </tr>
</table>
