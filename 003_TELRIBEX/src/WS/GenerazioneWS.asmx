<%@ WebService Language="C#" CodeBehind="GenerazioneWS.asmx.cs" Class="TELRIBEX.WS.AutoCompletamento" %>
