<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_testata.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_testata" %>
<div>
    <a href="Menu.aspx"><asp:Image ID="ibHome" runat="server" ImageUrl="~/images/home.png" AlternateText="home" /></a>
    <asp:Label ID="lblTitolo" runat="server" Text="MELVIVAN" />
    <asp:Label ID="lblUser" runat="server" />
    <asp:LinkButton ID="btnUpdate" runat="server" Text="aggiorna" OnClick="btnUpdate_Click" />
    <asp:Label ID="lblDataOra" runat="server" />
</div>
<asp:Menu ID="Menu1" runat="server" DataSourceID="SiteMapDS" Orientation="Horizontal" RenderingMode="Table" />
<asp:SiteMapDataSource ID="SiteMapDS" runat="server" />
