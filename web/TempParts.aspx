<%@ Page Language="C#" MasterPageFile="~/Shell.master" Inherits="SYDALIX.CIP.TempParts" Title="Temporary Parts" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:CheckBox ID="assignedTempPartsCheckBox" runat="server" Text="Include assigned TMP parts" AutoPostBack="true" OnCheckedChanged="assignedTempPartsCheckBox_CheckedChanged" />
  <cip:PrettyDataGrid ID="tempPartsDG" runat="server" AutoGenerateColumns="false" AllowSorting="true"
    RowClickEventCommandName="Link" OnItemCommand="itemClick" OnSortCommand="temppartsSort" RowHighlightColor="#dde4ee" />
</asp:Content>
