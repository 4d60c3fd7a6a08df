<%@ Page Title="Istruzioni" Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="Help.aspx.cs" Inherits="TELRIBEX.Help" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HyperLink ID="hlHelp" runat="server" NavigateUrl="~/Manuale.htm" Target="_blank" Text="Manuale d&#39;uso" />
</asp:Content>
