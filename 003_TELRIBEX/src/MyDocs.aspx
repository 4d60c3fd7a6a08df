<%@ Page Title="I miei documenti" Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="MyDocs.aspx.cs" Inherits="TELRIBEX.MyDocs" %>
<%@ Register TagPrefix="uc" TagName="mod_fileUpload" Src="~/WebUserControls/mod_fileUpload.ascx" %>
<%@ Register TagPrefix="uc" TagName="mod_inputDati" Src="~/WebUserControls/mod_inputDati.ascx" %>
<%@ Register TagPrefix="uc" TagName="mod_pathAndDocs" Src="~/WebUserControls/mod_pathAndDocs.ascx" %>
<%@ Register TagPrefix="uc" TagName="mod_myTempFile" Src="~/WebUserControls/mod_myTempFile.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div>
        <asp:LinkButton ID="lnkUpload" runat="server" Text="Caricamento file" OnClick="lnkUpload_Click" />
        |
        <asp:LinkButton ID="lnkGestione" runat="server" Text="Descrizione e archiviazione" OnClick="lnkGestione_Click" />
    </div>
    <asp:Panel ID="pnlFileUpload" runat="server">
        <uc:mod_fileUpload ID="mod_fileUpload1" runat="server" />
    </asp:Panel>
    <asp:Panel ID="pnlInputDati" runat="server">
        <uc:mod_inputDati ID="mod_inputDati1" runat="server" />
    </asp:Panel>
    <asp:UpdatePanel ID="upMain" runat="server">
        <ContentTemplate>
            <uc:mod_pathAndDocs ID="mod_pathAndDocs1" runat="server" />
            <uc:mod_myTempFile ID="mod_myTempFile1" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
