<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_periodoAnalisi.ascx.cs" Inherits="mod_periodoAnalisi" %>
<asp:Label ID="lblPeriodo" runat="server" Text="Periodo" />
<asp:DropDownList ID="ddlTipoPeriodo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DddlTipoPeriodo_SelectedIndexChanged">
    <asp:ListItem Value="libero">libero</asp:ListItem>
    <asp:ListItem Value="oggi">oggi</asp:ListItem>
    <asp:ListItem Value="ieri">ieri</asp:ListItem>
    <asp:ListItem Value="ultimi 7gg">ultimi 7gg</asp:ListItem>
    <asp:ListItem Value="questa settimana">questa settimana</asp:ListItem>
    <asp:ListItem Value="ultimi 30gg">ultimi 30gg</asp:ListItem>
    <asp:ListItem Value="questo mese">questo mese</asp:ListItem>
    <asp:ListItem Value="1 anno">1 anno</asp:ListItem>
</asp:DropDownList>
dal
<asp:TextBox ID="txtInizio" runat="server" Width="7em" AutoPostBack="true" OnTextChanged="txtInizio_TextChanged" />
<asp:DropDownList ID="ddlOraInizio" runat="server">
    <asp:ListItem Value="00">00</asp:ListItem>
    <asp:ListItem Value="01">01</asp:ListItem>
    <asp:ListItem Value="02">02</asp:ListItem>
    <asp:ListItem Value="03">03</asp:ListItem>
    <asp:ListItem Value="04">04</asp:ListItem>
    <asp:ListItem Value="05">05</asp:ListItem>
    <asp:ListItem Value="06">06</asp:ListItem>
    <asp:ListItem Value="07">07</asp:ListItem>
    <asp:ListItem Value="08">08</asp:ListItem>
    <asp:ListItem Value="09">09</asp:ListItem>
    <asp:ListItem Value="10">10</asp:ListItem>
    <asp:ListItem Value="11">11</asp:ListItem>
    <asp:ListItem Value="12">12</asp:ListItem>
    <asp:ListItem Value="13">13</asp:ListItem>
    <asp:ListItem Value="14">14</asp:ListItem>
    <asp:ListItem Value="15">15</asp:ListItem>
    <asp:ListItem Value="16">16</asp:ListItem>
    <asp:ListItem Value="17">17</asp:ListItem>
    <asp:ListItem Value="18">18</asp:ListItem>
    <asp:ListItem Value="19">19</asp:ListItem>
    <asp:ListItem Value="20">20</asp:ListItem>
    <asp:ListItem Value="21">21</asp:ListItem>
    <asp:ListItem Value="22">22</asp:ListItem>
    <asp:ListItem Value="23">23</asp:ListItem>
</asp:DropDownList>
<ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtInizio" />
al
<asp:TextBox ID="txtFine" runat="server" Width="7em" AutoPostBack="true" OnTextChanged="txtFine_TextChanged" />
<asp:DropDownList ID="ddlOraFine" runat="server">
    <asp:ListItem Value="00">00</asp:ListItem>
    <asp:ListItem Value="01">01</asp:ListItem>
    <asp:ListItem Value="02">02</asp:ListItem>
    <asp:ListItem Value="03">03</asp:ListItem>
    <asp:ListItem Value="04">04</asp:ListItem>
    <asp:ListItem Value="05">05</asp:ListItem>
    <asp:ListItem Value="06">06</asp:ListItem>
    <asp:ListItem Value="07">07</asp:ListItem>
    <asp:ListItem Value="08">08</asp:ListItem>
    <asp:ListItem Value="09">09</asp:ListItem>
    <asp:ListItem Value="10">10</asp:ListItem>
    <asp:ListItem Value="11">11</asp:ListItem>
    <asp:ListItem Value="12">12</asp:ListItem>
    <asp:ListItem Value="13">13</asp:ListItem>
    <asp:ListItem Value="14">14</asp:ListItem>
    <asp:ListItem Value="15">15</asp:ListItem>
    <asp:ListItem Value="16">16</asp:ListItem>
    <asp:ListItem Value="17">17</asp:ListItem>
    <asp:ListItem Value="18">18</asp:ListItem>
    <asp:ListItem Value="19">19</asp:ListItem>
    <asp:ListItem Value="20">20</asp:ListItem>
    <asp:ListItem Value="21">21</asp:ListItem>
    <asp:ListItem Value="22">22</asp:ListItem>
    <asp:ListItem Value="23">23</asp:ListItem>
</asp:DropDownList>
<ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtFine" />
<asp:Button ID="btnUpdate" runat="server" Text="Aggiorna" Visible="false" OnClick="btnUpdate_Click" />
<asp:Label ID="lblDurataMin" runat="server" Visible="false" />
<asp:TextBox ID="txtDurataMin" runat="server" Width="3em" Visible="false" />
