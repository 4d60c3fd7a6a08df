<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_gestioneDati.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_gestioneDati" %>
<%@ Register Src="~/WebUserControls/mod_inputDati.ascx" TagPrefix="uc" TagName="mod_inputDati" %>
<uc:mod_inputDati ID="mod_inputDati1" runat="server" />
