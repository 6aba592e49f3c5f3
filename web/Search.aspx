<%@ Page Language="C#" MasterPageFile="~/Shell.master" Inherits="SYDALIX.CIP.Search" Title="Search" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <table class="savedSearches">
    <tr>
      <td>Saved searches:
        <asp:DropDownList ID="savedQueryTypeDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="savedQueryTypeDropDownList_SelectedIndexChanged">
          <asp:ListItem Text="Personal" Value="personal" />
          <asp:ListItem Text="Global" Value="global" />
        </asp:DropDownList>
        <asp:DropDownList ID="savedQueriesDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="savedQueriesDropDownList_SelectedIndexChanged" />
        <asp:Button ID="deleteSavedQueryButton" runat="server" Text="Delete" OnClick="deleteSavedQueryButton_Click" />
        <asp:Button ID="makeDefaultSavedQueryButton" runat="server" Text="Make Default" OnClick="makeDefaultSavedQueryButton_Click" />
        <asp:Button ID="clearDefaultSavedQueryButton" runat="server" Text="Clear Default" OnClick="clearDefaultSavedQueryButton_Click" />
      </td>
    </tr>
  </table>
  <p>Table:
    <asp:DropDownList ID="SearchTable" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SearchTable_SelectedIndexChanged" />
  </p>
  <asp:PlaceHolder ID="SearchControls" runat="server" EnableViewState="false" />
  <p>
    <asp:Button ID="cmdAddRow" runat="server" Text="Add Row" />
    <asp:Button ID="cmdRemoveRow" runat="server" Text="Remove Row" />
    <asp:CheckBox ID="cbAdditional" runat="server" Text="Additional fields" AutoPostBack="true" />
  </p>
  <div <asp:Literal ID="litAdditionalVisibility" runat="server" />>
    <asp:PlaceHolder ID="AdditionalControls" runat="server" />
    <asp:Button ID="cmdAddField" runat="server" Text="Add Field" />
    <asp:Button ID="cmdRemoveField" runat="server" Text="Remove Field" />
  </div>
  <p>
    <asp:Button ID="cmdSearch" runat="server" Text="Search" OnClick="SearchDb" />
    <asp:Button ID="clearSearchButton" runat="server" Text="Clear" OnClick="clearSearchButton_Click" />
    Name: <asp:TextBox ID="searchNameTextBox" runat="server" />
    <asp:Label ID="searchGlobalLabel" runat="server" Text="Global" Visible="false" />
    <asp:CheckBox ID="searchGlobalCheckBox" runat="server" Visible="false" />
    <asp:Button ID="saveQueryButton" runat="server" Text="Save Search" OnClick="saveQueryButton_Click" />
  </p>
  <asp:Panel ID="searchExistsPanel" runat="server" Visible="false" CssClass="modal">
    A saved search with this name exists. Overwrite it?
    <asp:Button ID="mdoalOverwriteButton" runat="server" Text="Overwrite" OnClick="mdoalOverwriteButton_Click" />
    <asp:Button ID="modalCancelButton" runat="server" Text="Cancel" OnClick="modalCancelButton_Click" />
  </asp:Panel>
  <ajaxToolkit:ModalPopupExtender ID="searchExistsModalPopupExtender" runat="server" TargetControlID="saveQueryButton" PopupControlID="searchExistsPanel" />
  <p>
    <asp:Button ID="cmdExport" runat="server" Text="Export" OnClick="ExportSearchResults" Enabled="false" />
    <asp:CheckBox ID="cbExcel" runat="server" Text="For Excel" Enabled="false" />
  </p>
  <cip:PrettyDataGrid ID="dgResults" runat="server" AutoGenerateColumns="true" AllowSorting="true"
    RowClickEventCommandName="Link" OnItemCommand="ItemClick" OnSortCommand="SortResults" RowHighlightColor="#dde4ee" />
</asp:Content>
