<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="mod_archivioDocumenti.ascx.cs" Inherits="TELRIBEX.WebUserControls.mod_archivioDocumenti" %>
<%@ Register TagPrefix="uc" TagName="mod_singleFileUpload" Src="~/WebUserControls/mod_singleFileUpload.ascx" %>
<asp:Panel ID="pnlRTUpdate" runat="server">
    <uc:mod_singleFileUpload ID="mod_singleFileUpload1" runat="server" />
    <asp:CheckBoxList ID="cblTags" runat="server" DataSourceID="odsTags" DataTextField="tag" DataValueField="idxTag" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="cblTags_SelectedIndexChanged" />
    <asp:ObjectDataSource ID="odsTags" runat="server" TypeName="LantaRel.DS_docTableAdapters.AnagTagsTableAdapter" SelectMethod="GetData" />
</asp:Panel>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxFile" AutoGenerateColumns="false" AllowPaging="true"
    EmptyDataText="Nessun documento trovato"
    OnRowEditing="grView_RowEditing" OnRowUpdated="grView_RowUpdated" OnRowCancelingEdit="grView_RowCancelingEdit">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" Text="Modifica" Visible='<%# showEditButton(Eval("idxFile")) %>' />
            </ItemTemplate>
            <EditItemTemplate>
                <asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="Salva" />
                <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" Text="Annulla" />
                <asp:ImageButton ID="imgSvuota" runat="server" ImageUrl="~/images/svuota.png" AlternateText="Svuota" ToolTip="Svuota il record" CommandArgument='<%# Eval("idxFile") %>' OnClick="imgSvuota_Click" />
            </EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Protocollo">
            <ItemTemplate><%# nrProtoAnno(Eval("Numero"), Eval("Anno")) %></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="File">
            <ItemTemplate>
                <asp:Image runat="server" ImageUrl='<%# imgFromName(Eval("Nome")) %>' />
                <asp:HyperLink ID="hlFile" runat="server" Target="_blank"
                    NavigateUrl='<%# filePath(accoda("{0}/{1}", new object[] { Eval("fullPath"), Eval("Nome") }), true) %>'
                    Text='<%# shortMe(Eval("Nome"), 40, 10) %>' ToolTip='<%# Eval("Nome") %>' />
            </ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Commessa">
            <ItemTemplate><%# Eval("Commessa") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtCommessa" runat="server" Width="8em" Text='<%# Bind("Commessa") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Fase">
            <ItemTemplate><%# Eval("Fase") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtFase" runat="server" Width="6em" Text='<%# Bind("Fase") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Da/A">
            <ItemTemplate><%# Eval("Fonte") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtFonte" runat="server" Text='<%# Bind("Fonte") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="In/Out">
            <ItemTemplate><%# Eval("InOut") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtInOut" runat="server" Width="3em" Text='<%# Bind("InOut") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Oggetto">
            <ItemTemplate><%# shortMe(Eval("Oggetto"), 40, 10) %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtOggetto" runat="server" Text='<%# Bind("Oggetto") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Data doc.">
            <ItemTemplate><%# Eval("DataDoc", "{0:d}") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtDataDoc" runat="server" Width="7em" Text='<%# Bind("DataDoc", "{0:d}") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Data ric.">
            <ItemTemplate><%# Eval("DataRic", "{0:d}") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtDataRic" runat="server" Width="7em" Text='<%# Bind("DataRic", "{0:d}") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Redattore">
            <ItemTemplate><%# Eval("Redattore") %></ItemTemplate>
            <EditItemTemplate><%# Eval("Redattore") %></EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Ris.">
            <ItemTemplate><asp:CheckBox runat="server" Enabled="false" Checked='<%# Eval("isRed") %>' /></ItemTemplate>
            <EditItemTemplate><asp:CheckBox ID="chkIsRed" runat="server" Checked='<%# Bind("isRed") %>' /></EditItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="LantaRel.DS_WebScipTableAdapters.tbDocumentiTableAdapter"
    SelectMethod="getBySearch" UpdateMethod="updateQuery" OldValuesParameterFormatString="Original_{0}"
    OnUpdating="ods_Updating" OnUpdated="ods_Updated">
    <SelectParameters>
        <asp:SessionParameter Name="dataInizio" SessionField="_inizio" Type="DateTime" />
        <asp:SessionParameter Name="dataFine" SessionField="_fine" Type="DateTime" />
        <asp:SessionParameter Name="showRed" SessionField="showRed" Type="Boolean" />
        <asp:SessionParameter Name="Commessa" SessionField="srcCommessa" Type="String" />
        <asp:SessionParameter Name="Fase" SessionField="srcFase" Type="String" />
        <asp:SessionParameter Name="Fonte" SessionField="srcFonte" Type="String" />
        <asp:SessionParameter Name="InOut" SessionField="srcInOut" Type="String" />
        <asp:SessionParameter Name="Redattore" SessionField="srcRedattore" Type="String" />
        <asp:SessionParameter Name="testo" SessionField="srcSearchAll" Type="String" />
    </SelectParameters>
    <%-- userId non dichiarato: lo aggiunge ods_Updating (Mono sceglie updateQuery prima di OnUpdating, contando i parametri) --%>
    <UpdateParameters>
        <asp:Parameter Name="Original_idxFile" Type="Int32" />
        <asp:Parameter Name="DataRic" Type="DateTime" />
        <asp:Parameter Name="DataDoc" Type="DateTime" />
        <asp:Parameter Name="NumeroCommessa" Type="String" />
        <asp:Parameter Name="AnnoCommessa" Type="String" />
        <asp:Parameter Name="Fase" Type="String" />
        <asp:Parameter Name="Fonte" Type="String" />
        <asp:Parameter Name="Oggetto" Type="String" />
        <asp:Parameter Name="InOut" Type="String" />
        <asp:Parameter Name="isRed" Type="Boolean" />
    </UpdateParameters>
</asp:ObjectDataSource>
