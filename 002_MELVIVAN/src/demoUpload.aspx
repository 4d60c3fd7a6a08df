<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="demoUpload.aspx.cs" Inherits="MELVIVAN.demoUpload" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>demoUpload</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
