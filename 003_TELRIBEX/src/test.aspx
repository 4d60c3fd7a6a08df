<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="test.aspx.cs" Inherits="TELRIBEX.test" %>
<%@ Register TagPrefix="uc" TagName="mod_singleFileUpload" Src="~/WebUserControls/mod_singleFileUpload.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Test</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="src" runat="server" />
        <asp:UpdatePanel ID="upd" runat="server">
            <ContentTemplate>
                <uc:mod_singleFileUpload ID="mod_singleFileUpload1" runat="server" />
                <asp:Label ID="lblOut" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:Label ID="lblTest" runat="server" />
    </form>
</body>
</html>
