<%@ Page Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="GestioneDocumenti.aspx.cs" Inherits="MELVIVAN.GestioneDocumenti" %>
<%@ Register Src="~/WebUserControls/mod_filtroRicerca.ascx" TagPrefix="uc" TagName="mod_filtroRicerca" %>
<%@ Register Src="~/WebUserControls/mod_archivioDocumenti.ascx" TagPrefix="uc" TagName="mod_archivioDocumenti" %>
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
