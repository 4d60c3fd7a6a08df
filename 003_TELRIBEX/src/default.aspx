<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="TELRIBEX.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>TELRIBEX</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
