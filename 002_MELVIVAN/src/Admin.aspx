<%@ Page Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="Admin.aspx.cs" Inherits="MELVIVAN.Admin" %>
<%@ Register Src="~/WebUserControls/mod_admin.ascx" TagPrefix="uc" TagName="mod_admin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_admin ID="mod_admin1" runat="server" />
</asp:Content>
