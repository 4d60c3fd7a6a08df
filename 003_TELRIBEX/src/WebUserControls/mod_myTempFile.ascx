<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_myTempFile.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_myTempFile" %>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" AutoGenerateColumns="false" EmptyDataText="Nessun file caricato">
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate>
                <asp:CheckBox ID="chkSelAll" runat="server" AutoPostBack="true" OnCheckedChanged="btnSelAll_Click" ToolTip="Seleziona tutti" />
            </HeaderTemplate>
            <ItemTemplate>
                <asp:CheckBox ID="chkSelect" runat="server" />
            </ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="File">
            <ItemTemplate>
                <asp:Image runat="server" ImageUrl='<%# imgFromName(Eval("Name")) %>' />
                <asp:HyperLink ID="hlNome" runat="server" Text='<%# Eval("Name") %>' NavigateUrl='<%# downloadLink(Eval("Name")) %>' Target="_blank" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:Button ID="btnDeleteSel" runat="server" Text="Elimina selezionati" OnClick="btnDeleteSel_Click" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="TELRIBEX.WebShipUtils" SelectMethod="elencoFileTemp" />
