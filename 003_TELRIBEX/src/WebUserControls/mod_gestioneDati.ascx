<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_gestioneDati.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_gestioneDati" %>
<%@ Register TagPrefix="uc" TagName="mod_inputDati" Src="~/WebUserControls/mod_inputDati.ascx" %>
<uc:mod_inputDati ID="mod_inputDati1" runat="server" />
