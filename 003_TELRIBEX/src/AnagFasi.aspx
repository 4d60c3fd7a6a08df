<%@ Page Title="Anagrafica fasi" Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="AnagFasi.aspx.cs" Inherits="TELRIBEX.AnagFasi" %>
<%@ Register TagPrefix="uc" TagName="mod_anagFasi" Src="~/WebUserControls/mod_anagFasi.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_anagFasi ID="mod_anagFasi1" runat="server" />
</asp:Content>
