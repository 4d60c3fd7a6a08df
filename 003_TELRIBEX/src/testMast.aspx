<%@ Page Title="Test master" Language="C#" MasterPageFile="~/CYVEVO/WebMasterPages/AjaxSimpleFull.Master" AutoEventWireup="true" CodeBehind="testMast.aspx.cs" Inherits="TELRIBEX.testMast" %>
<%@ Register TagPrefix="uc" TagName="mod_textAutocomplete" Src="~/WebUserControls/mod_textAutocomplete.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_textAutocomplete ID="mod_textAutocomplete3" runat="server" ServicePath="~/WS/GenerazioneWS.asmx" ServiceMethod="elencoCommesse" />
    <asp:TextBox ID="txtSel" runat="server" />
    <asp:Button ID="btnOk" runat="server" Text="OK" />
</asp:Content>
