<%@ Page Title="Anagrafica tag" Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="AnagTags.aspx.cs" Inherits="TELRIBEX.AnagTags" %>
<%@ Register TagPrefix="uc" TagName="mod_anagTags" Src="~/WebUserControls/mod_anagTags.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_anagTags ID="mod_anagTags1" runat="server" />
</asp:Content>
