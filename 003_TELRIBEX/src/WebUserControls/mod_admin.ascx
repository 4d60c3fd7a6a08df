<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_admin.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_admin" %>
<ul>
    <li><asp:HyperLink ID="hlFasi" runat="server" NavigateUrl="~/AnagFasi.aspx" Text="Anagrafica fasi" /></li>
    <li><asp:HyperLink ID="hlTags" runat="server" NavigateUrl="~/AnagTags.aspx" Text="Anagrafica tag" /></li>
</ul>
