<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="demoUpload.aspx.cs" Inherits="TELRIBEX.demoUpload" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Demo upload</title>
</head>
<body>
    <form id="form1" runat="server">
        <ajaxToolkit:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
        <ajaxToolkit:AjaxFileUpload ID="AjaxFileUpload1" runat="server" />
    </form>
</body>
</html>
