<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_anagTags.ascx.cs" Inherits="MELVIVAN.WebUserControls.mod_anagTags" %>
<asp:Button ID="btnNew" runat="server" Text="Nuovo" OnClick="btnNew_Click" />
<asp:Button ID="btnReset" runat="server" Text="Annulla" OnClick="btnReset_Click" />
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxTag" AutoGenerateColumns="false" ShowFooter="true">
    <Columns>
        <asp:TemplateField HeaderText="Tag">
            <ItemTemplate><%# Eval("tag") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtTagEdit" runat="server" Text='<%# Bind("tag") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtTag" runat="server" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" Text="modifica" />
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Delete" Text="elimina" Visible='<%# delEnabled(Eval("idxTag")) %>' />
            </ItemTemplate>
            <EditItemTemplate>
                <asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="salva" />
                <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" Text="annulla" />
            </EditItemTemplate>
            <FooterTemplate><asp:LinkButton ID="lblIns" runat="server" Text="inserisci" OnClick="lblIns_click" /></FooterTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="LantaRel.DS_docTableAdapters.AnagTagsTableAdapter"
    SelectMethod="GetData" InsertMethod="Insert" UpdateMethod="Update" DeleteMethod="Delete"
    OldValuesParameterFormatString="Original_{0}" OnInserting="recuperaFooter" OnUpdated="ods_Updated" OnDeleted="ods_Deleted">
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
