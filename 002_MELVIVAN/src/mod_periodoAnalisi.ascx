<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_periodoAnalisi.ascx.cs" Inherits="mod_periodoAnalisi" %>
<asp:Label ID="lblPeriodo" runat="server" Text="Periodo" />
<asp:DropDownList ID="ddlTipoPeriodo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DddlTipoPeriodo_SelectedIndexChanged">
    <asp:ListItem Value="libero">periodo libero</asp:ListItem>
    <asp:ListItem>oggi</asp:ListItem>
    <asp:ListItem>ieri</asp:ListItem>
    <asp:ListItem>ultimi 7gg</asp:ListItem>
    <asp:ListItem>questa settimana</asp:ListItem>
    <asp:ListItem>ultimi 30gg</asp:ListItem>
    <asp:ListItem>questo mese</asp:ListItem>
    <asp:ListItem>1 anno</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="txtInizio" runat="server" AutoPostBack="true" OnTextChanged="txtInizio_TextChanged" />
<asp:DropDownList ID="ddlOraInizio" runat="server">
    <asp:ListItem>00</asp:ListItem>
    <asp:ListItem>01</asp:ListItem>
    <asp:ListItem>02</asp:ListItem>
    <asp:ListItem>03</asp:ListItem>
    <asp:ListItem>04</asp:ListItem>
    <asp:ListItem>05</asp:ListItem>
    <asp:ListItem>06</asp:ListItem>
    <asp:ListItem>07</asp:ListItem>
    <asp:ListItem>08</asp:ListItem>
    <asp:ListItem>09</asp:ListItem>
    <asp:ListItem>10</asp:ListItem>
    <asp:ListItem>11</asp:ListItem>
    <asp:ListItem>12</asp:ListItem>
    <asp:ListItem>13</asp:ListItem>
    <asp:ListItem>14</asp:ListItem>
    <asp:ListItem>15</asp:ListItem>
    <asp:ListItem>16</asp:ListItem>
    <asp:ListItem>17</asp:ListItem>
    <asp:ListItem>18</asp:ListItem>
    <asp:ListItem>19</asp:ListItem>
    <asp:ListItem>20</asp:ListItem>
    <asp:ListItem>21</asp:ListItem>
    <asp:ListItem>22</asp:ListItem>
    <asp:ListItem>23</asp:ListItem>
</asp:DropDownList>
<ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtInizio" />
<asp:TextBox ID="txtFine" runat="server" AutoPostBack="true" OnTextChanged="txtFine_TextChanged" />
<asp:DropDownList ID="ddlOraFine" runat="server">
    <asp:ListItem>00</asp:ListItem>
    <asp:ListItem>01</asp:ListItem>
    <asp:ListItem>02</asp:ListItem>
    <asp:ListItem>03</asp:ListItem>
    <asp:ListItem>04</asp:ListItem>
    <asp:ListItem>05</asp:ListItem>
    <asp:ListItem>06</asp:ListItem>
    <asp:ListItem>07</asp:ListItem>
    <asp:ListItem>08</asp:ListItem>
    <asp:ListItem>09</asp:ListItem>
    <asp:ListItem>10</asp:ListItem>
    <asp:ListItem>11</asp:ListItem>
    <asp:ListItem>12</asp:ListItem>
    <asp:ListItem>13</asp:ListItem>
    <asp:ListItem>14</asp:ListItem>
    <asp:ListItem>15</asp:ListItem>
    <asp:ListItem>16</asp:ListItem>
    <asp:ListItem>17</asp:ListItem>
    <asp:ListItem>18</asp:ListItem>
    <asp:ListItem>19</asp:ListItem>
    <asp:ListItem>20</asp:ListItem>
    <asp:ListItem>21</asp:ListItem>
    <asp:ListItem>22</asp:ListItem>
    <asp:ListItem>23</asp:ListItem>
</asp:DropDownList>
<ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtFine" />
<asp:Button ID="btnUpdate" runat="server" Text="aggiorna" Visible="false" OnClick="btnUpdate_Click" />
<asp:Label ID="lblDurataMin" runat="server" />
<asp:TextBox ID="txtDurataMin" runat="server" />
