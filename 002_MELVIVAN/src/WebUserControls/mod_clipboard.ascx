<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_clipboard.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_clipboard" %>
