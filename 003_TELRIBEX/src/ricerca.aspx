<%@ Page Title="Ricerca" Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="ricerca.aspx.cs" Inherits="TELRIBEX.ricerca" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
</asp:Content>
