<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_testata.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_testata" %>
<div>
    <a href="Menu.aspx"><asp:Image ID="ibHome" runat="server" ImageUrl="~/images/home.png" AlternateText="Home" /></a>
    <asp:Label ID="lblTitolo" runat="server" Text="TELRIBEX - Archivio documenti" />
    <asp:Label ID="lblUser" runat="server" />
    <asp:Label ID="lblDataOra" runat="server" />
    <asp:LinkButton ID="btnUpdate" runat="server" Text="Aggiorna" OnClick="btnUpdate_Click" />
</div>
<asp:Menu ID="Menu1" runat="server" DataSourceID="SiteMapDS" Orientation="Horizontal" RenderingMode="Table" />
<asp:SiteMapDataSource ID="SiteMapDS" runat="server" />
