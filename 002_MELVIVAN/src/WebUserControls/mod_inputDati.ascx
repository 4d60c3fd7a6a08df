<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_inputDati.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_inputDati" %>
<%@ Register Src="~/WebUserControls/mod_textAutocomplete.ascx" TagPrefix="uc" TagName="mod_textAutocomplete" %>
<asp:Panel ID="pnlTemplateMetaDati" runat="server">
    <asp:Label ID="Label4" runat="server" Text="Modelli di metadati" />
    <div>
        <asp:Label ID="Label2" runat="server" Text="Salva come" />
        <asp:TextBox ID="txtNomeTMD" runat="server" />
        <asp:ImageButton ID="imgNewTMD" runat="server" ImageUrl="~/images/addTMD_m.png" AlternateText="salva modello" OnClick="imgNewTMD_Click" />
    </div>
    <div>
        <asp:Label ID="Label3" runat="server" Text="Modelli salvati" />
        <asp:DropDownList ID="dlElencoTemplate" runat="server" DataSourceID="odsTMD" DataTextField="setName" DataValueField="setName" />
        <asp:ImageButton ID="imgLoad" runat="server" ImageUrl="~/images/loadTMD_m.png" AlternateText="carica modello" OnClick="imgLoad_Click" />
        <asp:ImageButton ID="imgDeleteTemplate" runat="server" ImageUrl="~/images/delTMD_m.png" AlternateText="elimina modello" OnClick="imgDeleteTemplate_Click" />
        <asp:ObjectDataSource ID="odsTMD" runat="server" TypeName="LantaRel.DS_WebScipTableAdapters.tbMetaDataSetTableAdapter" SelectMethod="getByUserId">
            <SelectParameters>
                <asp:SessionParameter Name="userId" SessionField="currUserId" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </div>
</asp:Panel>
<table>
    <tr>
        <td><asp:Label ID="lblProtocollo" runat="server" Text="Protocollo" /></td>
        <td>
            <asp:RadioButtonList ID="rblProto" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblProto_SelectedIndexChanged">
                <asp:ListItem Value="True">sì</asp:ListItem>
                <asp:ListItem Value="False">no</asp:ListItem>
            </asp:RadioButtonList>
            <asp:Label ID="lblNumProto" runat="server" />
            <asp:ImageButton ID="img" runat="server" ImageUrl="~/images/TMD_m.png" AlternateText="modelli" OnClick="img_Click" />
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="lblInOut" runat="server" Text="In/Out" /></td>
        <td>
            <asp:RadioButtonList ID="rblInOut" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblInOut_SelectedIndexChanged">
                <asp:ListItem Value="In">In</asp:ListItem>
                <asp:ListItem Value="Out">Out</asp:ListItem>
            </asp:RadioButtonList>
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="lblCommessa" runat="server" Text="Commessa" /></td>
        <td>
            <uc:mod_textAutocomplete ID="tacCommesse" runat="server" ServicePath="~/WS/AutoCompletamento.asmx" ServiceMethod="elencoCommesse" />
            <asp:ImageButton ID="imgNoLink" runat="server" ImageUrl="~/images/noLink.png" AlternateText="senza commessa" OnClick="imgNoLink_Click" />
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="lblFase" runat="server" Text="Fase" /></td>
        <td><uc:mod_textAutocomplete ID="tacFasi" runat="server" ServicePath="~/WS/AutoCompletamento.asmx" ServiceMethod="elencoFasi" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="lblFonte" runat="server" Text="Da/A" /></td>
        <td><uc:mod_textAutocomplete ID="tacFonti" runat="server" ServicePath="~/WS/AutoCompletamento.asmx" ServiceMethod="elencoFonti" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="lblOggetto" runat="server" Text="Oggetto" /></td>
        <td><asp:TextBox ID="txtOggetto" runat="server" AutoPostBack="true" OnTextChanged="txtOggetto_TextChanged" /></td>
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
        <td><asp:Label ID="Label1" runat="server" Text="Tags" /></td>
        <td>
            <asp:CheckBoxList ID="cblTags" runat="server" DataSourceID="odsTags" DataTextField="tag" DataValueField="idxTag" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="cblTags_SelectedIndexChanged" />
            <asp:ObjectDataSource ID="odsTags" runat="server" TypeName="LantaRel.DS_docTableAdapters.AnagTagsTableAdapter" SelectMethod="GetData" />
        </td>
    </tr>
    <tr>
        <td></td>
        <td><asp:CheckBox ID="chkIsRed" runat="server" Text="riservato" AutoPostBack="true" OnCheckedChanged="chkIsRed_CheckedChanged" /></td>
    </tr>
</table>
