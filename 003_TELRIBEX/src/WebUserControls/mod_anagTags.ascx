<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_anagTags.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_anagTags" %>
<asp:Button ID="btnNew" runat="server" Text="Nuovo tag" OnClick="btnNew_Click" />
<asp:Button ID="btnReset" runat="server" Text="Annulla selezione" OnClick="btnReset_Click" />
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxTag" AutoGenerateColumns="false" ShowFooter="true">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" Text="Modifica" />
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Delete" Text="Elimina" Visible='<%# delEnabled(Eval("idxTag")) %>' />
            </ItemTemplate>
            <EditItemTemplate>
                <asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="Salva" />
                <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" Text="Annulla" />
            </EditItemTemplate>
            <FooterTemplate>
                <asp:LinkButton ID="lblIns" runat="server" Text="Inserisci" OnClick="lblIns_click" />
            </FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Id">
            <ItemTemplate><%# Eval("idxTag") %></ItemTemplate>
            <EditItemTemplate><%# Eval("idxTag") %></EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Tag">
            <ItemTemplate><%# Eval("tag") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtTag" runat="server" Text='<%# Bind("tag") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtTag" runat="server" /></FooterTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="LantaRel.DS_docTableAdapters.AnagTagsTableAdapter"
    SelectMethod="GetData" InsertMethod="Insert" UpdateMethod="Update" DeleteMethod="Delete"
    OldValuesParameterFormatString="Original_{0}"
    OnInserting="recuperaFooter" OnUpdated="ods_Updated" OnDeleted="ods_Deleted">
    <InsertParameters>
        <asp:Parameter Name="tag" Type="String" />
    </InsertParameters>
    <UpdateParameters>
        <asp:Parameter Name="tag" Type="String" />
        <asp:Parameter Name="Original_idxTag" Type="Int32" />
    </UpdateParameters>
    <DeleteParameters>
        <asp:Parameter Name="Original_idxTag" Type="Int32" />
    </DeleteParameters>
</asp:ObjectDataSource>
