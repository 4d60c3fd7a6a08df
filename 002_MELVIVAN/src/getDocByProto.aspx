<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="getDocByProto.aspx.cs" Inherits="MELVIVAN.getDocByProto" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>getDocByProto</title></head>
<body>
    <asp:Label ID="lblNumProto" runat="server" />
</body>
</html>
