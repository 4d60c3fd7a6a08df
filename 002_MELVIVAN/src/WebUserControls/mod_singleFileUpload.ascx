<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_singleFileUpload.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_singleFileUpload" %>
<asp:Button ID="btnShowSostFile" runat="server" Text="sostituisci file" />
<asp:Panel ID="pnlSostFile" runat="server">
    <asp:Label ID="lblTitolo" runat="server" Text="Nuovo file" />
    <ajaxToolkit:AsyncFileUpload ID="fileUplAsync" runat="server" ThrobberID="myThrobber" />
    <asp:Image ID="myThrobber" runat="server" ImageUrl="~/images/throbber.png" />
    <asp:Button ID="CancelButton" runat="server" Text="chiudi" />
</asp:Panel>
<ajaxToolkit:ModalPopupExtender ID="MPE" runat="server" TargetControlID="btnShowSostFile" PopupControlID="pnlSostFile" CancelControlID="CancelButton" />
