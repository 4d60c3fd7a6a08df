<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_menuBottomFullpage.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_menuBottomFullpage" %>
<div>
    <asp:Label ID="lblApp" runat="server" />
    <asp:Label ID="lblrev" runat="server" />
    <asp:Label ID="lblCopyRight" runat="server" />
    <asp:Label ID="lblDateTime" runat="server" />
    <asp:Timer ID="Timer1" runat="server" OnTick="Timer1_Tick" />
</div>
