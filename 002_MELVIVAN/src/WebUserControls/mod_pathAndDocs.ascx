<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_pathAndDocs.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_pathAndDocs" %>
<asp:Panel ID="pnlPath" runat="server">
    <asp:Label ID="lblPath" runat="server" Text="Percorso in archivio:" />
    <asp:Label ID="lblFullPath" runat="server" />
</asp:Panel>
<asp:Panel ID="pnlGenDocs" runat="server">
    <asp:Button ID="btnStaccaProto" runat="server" Text="Protocollo" OnClick="btnStaccaProto_Click" />
    <asp:Button ID="btnGenLettera" runat="server" Text="Lettera" OnClick="btnGenLettera_Click" />
    <asp:Button ID="btnGenFax" runat="server" Text="Fax" OnClick="btnGenFax_Click" />
    <asp:Button ID="btnGenMail" runat="server" Text="Mail" OnClick="btnGenMail_Click" />
</asp:Panel>
<asp:UpdateProgress ID="updtRicerca" runat="server">
    <ProgressTemplate>attendere...</ProgressTemplate>
</asp:UpdateProgress>
<asp:Button ID="btnUpdate" runat="server" Text="Aggiorna" OnClick="btnUpdate_Click" />
<asp:Button ID="btnSubmit" runat="server" Text="Archivia i file selezionati" OnClick="btnSubmit_Click" />
