<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="MELVIVAN.Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>MELVIVAN</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
