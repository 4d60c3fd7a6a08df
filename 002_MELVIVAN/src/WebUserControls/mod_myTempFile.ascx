<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_myTempFile.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_myTempFile" %>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate><asp:CheckBox ID="chkSelAll" runat="server" ToolTip="Seleziona tutti" AutoPostBack="true" OnCheckedChanged="btnSelAll_Click" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField>
            <HeaderTemplate><asp:Button ID="btnDeleteSel" runat="server" Text="Elimina selezionati" OnClick="btnDeleteSel_Click" /></HeaderTemplate>
            <ItemTemplate>
                <asp:Image ID="imgTipo" runat="server" ImageUrl='<%# imgFromName(Eval("Name")) %>' />
                <asp:HyperLink ID="hlNome" runat="server" Text='<%# Eval("Name") %>' NavigateUrl='<%# downloadLink(Eval("Name")) %>' Target="_blank" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="TELRIBEX.WebShipUtils" SelectMethod="elencoFileTemp" />
