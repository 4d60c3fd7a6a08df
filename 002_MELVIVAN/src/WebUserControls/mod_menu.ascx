<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_menu.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_menu" %>
<asp:Image ID="logoPRIVALIN" runat="server" ImageUrl="~/images/logo.png" AlternateText="logo" />
<table>
    <tr>
        <td><asp:ImageButton ID="btnClienti" runat="server" ImageUrl="~/images/mydocs.png" PostBackUrl="~/MyDocs.aspx" AlternateText="I miei documenti" /></td>
        <td><asp:Label ID="lblMyTemp" runat="server" Text="I miei documenti" /></td>
    </tr>
    <tr>
        <td><asp:ImageButton ID="btnOfferte" runat="server" ImageUrl="~/images/archivio.png" PostBackUrl="~/GestioneDocumenti.aspx" AlternateText="Archivio" /></td>
        <td><asp:Label ID="lblArchivio" runat="server" Text="Archivio" /></td>
    </tr>
    <tr>
        <td><asp:HyperLink ID="hlHelp" runat="server" NavigateUrl="~/Manuale.htm" Text="Istruzioni" /></td>
        <td><asp:Label ID="lblIstruzioni" runat="server" Text="Istruzioni" /></td>
    </tr>
    <tr>
        <td><asp:ImageButton ID="btnAdmin" runat="server" ImageUrl="~/images/admin.png" PostBackUrl="~/Admin.aspx" AlternateText="Amministrazione" /></td>
        <td><asp:Label ID="lblAdmin" runat="server" Text="Amministrazione" /></td>
    </tr>
</table>
