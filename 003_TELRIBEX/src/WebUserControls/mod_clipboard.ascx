<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_clipboard.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_clipboard" %>
