<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_anagFasi.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_anagFasi" %>
<asp:Button ID="btnNew" runat="server" Text="Nuova fase" OnClick="btnNew_Click" />
<asp:Button ID="btnReset" runat="server" Text="Annulla selezione" OnClick="btnReset_Click" />
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="codFase" AutoGenerateColumns="false" ShowFooter="true">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" Text="Modifica" />
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Delete" Text="Elimina" Visible='<%# delEnabled(Eval("codFase")) %>' />
            </ItemTemplate>
            <EditItemTemplate>
                <asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="Salva" />
                <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" Text="Annulla" />
            </EditItemTemplate>
            <FooterTemplate>
                <asp:LinkButton ID="lblIns" runat="server" Text="Inserisci" OnClick="lblIns_click" />
            </FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Codice">
            <ItemTemplate><%# Eval("codFase") %></ItemTemplate>
            <EditItemTemplate><%# Eval("codFase") %></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtCodFase" runat="server" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Descrizione">
            <ItemTemplate><%# Eval("descrizione") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtDescrizione" runat="server" Text='<%# Bind("descrizione") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtDescrizione" runat="server" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Cartella">
            <ItemTemplate><%# Eval("folderName") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtFolderName" runat="server" Text='<%# Bind("folderName") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtFolderName" runat="server" /></FooterTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="LantaRel.DS_docTableAdapters.AnagFasiTableAdapter"
    SelectMethod="GetData" InsertMethod="Insert" UpdateMethod="Update" DeleteMethod="Delete"
    OldValuesParameterFormatString="Original_{0}"
    OnInserting="recuperaFooter" OnUpdated="ods_Updated" OnDeleted="ods_Deleted">
    <InsertParameters>
        <asp:Parameter Name="codFase" Type="String" />
        <asp:Parameter Name="descrizione" Type="String" />
        <asp:Parameter Name="folderName" Type="String" />
    </InsertParameters>
    <UpdateParameters>
        <asp:Parameter Name="descrizione" Type="String" />
        <asp:Parameter Name="folderName" Type="String" />
        <asp:Parameter Name="Original_codFase" Type="String" />
    </UpdateParameters>
    <DeleteParameters>
        <asp:Parameter Name="Original_codFase" Type="String" />
    </DeleteParameters>
</asp:ObjectDataSource>
