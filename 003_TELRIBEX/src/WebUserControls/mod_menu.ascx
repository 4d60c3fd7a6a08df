<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_menu.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_menu" %>
<asp:Image ID="logoPRIVALIN" runat="server" ImageUrl="~/images/logo.png" AlternateText="Logo" />
<table>
    <tr>
        <td><asp:ImageButton ID="btnClienti" runat="server" ImageUrl="~/images/myDocs.png" AlternateText="I miei documenti" PostBackUrl="~/MyDocs.aspx" /></td>
        <td><asp:Label ID="lblMyTemp" runat="server" Text="I miei documenti: caricamento e archiviazione" /></td>
    </tr>
    <tr>
        <td><asp:ImageButton ID="btnOfferte" runat="server" ImageUrl="~/images/archivio.png" AlternateText="Archivio" PostBackUrl="~/GestioneDocumenti.aspx" /></td>
        <td><asp:Label ID="lblArchivio" runat="server" Text="Archivio: ricerca e modifica documenti" /></td>
    </tr>
    <tr>
        <td><asp:HyperLink ID="hlHelp" runat="server" ImageUrl="~/images/help.png" NavigateUrl="~/Help.aspx" Text="Istruzioni" /></td>
        <td><asp:Label ID="lblIstruzioni" runat="server" Text="Istruzioni" /></td>
    </tr>
    <tr>
        <td><asp:ImageButton ID="btnAdmin" runat="server" ImageUrl="~/images/admin.png" AlternateText="Amministrazione" PostBackUrl="~/Admin.aspx" /></td>
        <td><asp:Label ID="lblAdmin" runat="server" Text="Amministrazione: fasi e tag" /></td>
    </tr>
</table>
