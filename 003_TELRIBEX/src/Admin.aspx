<%@ Page Title="Amministrazione" Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="admin.aspx.cs" Inherits="TELRIBEX.Admin" %>
<%@ Register TagPrefix="uc" TagName="mod_admin" Src="~/WebUserControls/mod_admin.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_admin ID="mod_admin1" runat="server" />
</asp:Content>
