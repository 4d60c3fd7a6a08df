<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_singleFileUpload.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_singleFileUpload" %>
<asp:Button ID="btnShowSostFile" runat="server" Text="Sostituisci file" />
<asp:Panel ID="pnlSostFile" runat="server" style="display:none">
    <asp:Label ID="lblTitolo" runat="server" Text="Scegli il file da caricare" />
    <ajaxToolkit:AsyncFileUpload ID="fileUplAsync" runat="server" ThrobberID="myThrobber" />
    <asp:Image ID="myThrobber" runat="server" ImageUrl="~/images/throbber.png" AlternateText="..." />
    <asp:Button ID="CancelButton" runat="server" Text="Annulla" />
</asp:Panel>
<ajaxToolkit:ModalPopupExtender ID="MPE" runat="server" TargetControlID="btnShowSostFile" PopupControlID="pnlSostFile" CancelControlID="CancelButton" />
