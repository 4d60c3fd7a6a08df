<%@ Page Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="AnagTags.aspx.cs" Inherits="MELVIVAN.AnagTags" %>
<%@ Register Src="~/WebUserControls/mod_anagTags.ascx" TagPrefix="uc" TagName="mod_anagTags" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_anagTags ID="mod_anagTags1" runat="server" />
</asp:Content>
