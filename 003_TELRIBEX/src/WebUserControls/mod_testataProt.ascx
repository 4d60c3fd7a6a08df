<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_testataProt.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_testataProt" %>
<div id="_RadioButtons" runat="server">
    <asp:CheckBox ID="chkDoProtocol" runat="server" AutoPostBack="true" OnCheckedChanged="chkDoProtocol_CheckedChanged" />
    <asp:TextBox ID="txtDataProt" runat="server" Width="7em" />
    <ajaxToolkit:CalendarExtender ID="ceDataProt" runat="server" TargetControlID="txtDataProt" />
    <asp:Label ID="lblNumProt" runat="server" />
</div>
