<%@ Page Title="Archivio documenti" Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="gestioneDocumenti.aspx.cs" Inherits="TELRIBEX.GestioneDocumenti" %>
<%@ Register TagPrefix="uc" TagName="mod_filtroRicerca" Src="~/WebUserControls/mod_filtroRicerca.ascx" %>
<%@ Register TagPrefix="uc" TagName="mod_archivioDocumenti" Src="~/WebUserControls/mod_archivioDocumenti.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updPnlRicerca" runat="server">
        <ContentTemplate>
            <uc:mod_filtroRicerca ID="mod_filtroRicerca1" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="updPnlDocumenti" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <uc:mod_archivioDocumenti ID="mod_archivioDocumenti1" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
