<%@ Page Title="Menu" Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="Menu.aspx.cs" Inherits="TELRIBEX.Menu" %>
<%@ Register TagPrefix="uc" TagName="mod_menu" Src="~/WebUserControls/mod_menu.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_menu ID="mod_menu1" runat="server" />
</asp:Content>
