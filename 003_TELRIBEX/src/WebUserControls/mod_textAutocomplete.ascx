<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_textAutocomplete.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_textAutocomplete" %>
<asp:TextBox ID="txtValue" runat="server" AutoPostBack="true" OnTextChanged="txtValue_TextChanged" autocomplete="off" />
<ajaxToolkit:AutoCompleteExtender ID="txtValueAce" runat="server" TargetControlID="txtValue" />
<asp:TextBox ID="hiddenFieldID" runat="server" Width="6em" OnTextChanged="hiddenFieldID_TextChanged" />
<asp:Button ID="btnPost" runat="server" Text="OK" OnClick="btnPost_Click" style="display:none" />
