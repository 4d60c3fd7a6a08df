<%@ WebService Language="C#" CodeBehind="AutoCompletamento.asmx.cs" Class="MELVIVAN.WS.AutoCompletamento" %>
