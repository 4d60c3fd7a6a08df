<%@ Page Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="MyDocs.aspx.cs" Inherits="MELVIVAN.MyDocs" %>
<%@ Register Src="~/WebUserControls/mod_fileUpload.ascx" TagPrefix="uc" TagName="mod_fileUpload" %>
<%@ Register Src="~/WebUserControls/mod_inputDati.ascx" TagPrefix="uc" TagName="mod_inputDati" %>
<%@ Register Src="~/WebUserControls/mod_pathAndDocs.ascx" TagPrefix="uc" TagName="mod_pathAndDocs" %>
<%@ Register Src="~/WebUserControls/mod_myTempFile.ascx" TagPrefix="uc" TagName="mod_myTempFile" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:LinkButton ID="lnkUpload" runat="server" Text="Carica file" OnClick="lnkUpload_Click" />
    <asp:LinkButton ID="lnkGestione" runat="server" Text="Descrivi e archivia" OnClick="lnkGestione_Click" />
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
