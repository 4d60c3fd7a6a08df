<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_pathAndDocs.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_pathAndDocs" %>
<asp:Label ID="lblPath" runat="server" Text="Percorso in archivio:" />
<asp:Panel ID="pnlPath" runat="server">
    <asp:Label ID="lblFullPath" runat="server" />
    <asp:Button ID="btnUpdate" runat="server" Text="Aggiorna" OnClick="btnUpdate_Click" />
</asp:Panel>
<asp:Panel ID="pnlGenDocs" runat="server">
    <asp:Button ID="btnStaccaProto" runat="server" Text="Stacca protocollo" OnClick="btnStaccaProto_Click" />
    <asp:Button ID="btnGenLettera" runat="server" Text="Genera lettera" OnClick="btnGenLettera_Click" />
    <asp:Button ID="btnGenFax" runat="server" Text="Genera fax" OnClick="btnGenFax_Click" />
    <asp:Button ID="btnGenMail" runat="server" Text="Genera e-mail" OnClick="btnGenMail_Click" />
</asp:Panel>
<asp:Button ID="btnSubmit" runat="server" Text="Archivia i file selezionati" OnClick="btnSubmit_Click" />
<asp:UpdateProgress ID="updtRicerca" runat="server">
    <ProgressTemplate>Attendere...</ProgressTemplate>
</asp:UpdateProgress>
