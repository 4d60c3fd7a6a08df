<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_textAutocomplete.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_textAutocomplete" %>
<asp:TextBox ID="hiddenFieldID" runat="server" OnTextChanged="hiddenFieldID_TextChanged" />
<asp:TextBox ID="txtValue" runat="server" AutoPostBack="true" OnTextChanged="txtValue_TextChanged" autocomplete="off" />
<ajaxToolkit:AutoCompleteExtender ID="txtValueAce" runat="server" TargetControlID="txtValue" />
<asp:Button ID="btnPost" runat="server" OnClick="btnPost_Click" style="display:none" />
