<%@ Page Language="C#" MasterPageFile="~/Shell.master" Inherits="SYDALIX.CIP.ManufacturerPartHistory" Title="Manufacturer Part History" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:Button ID="backButton" runat="server" Text="Back" OnClick="backButton_Click" />
  <asp:GridView ID="manufacturerHistoryGridView" runat="server" ShowHeader="false" OnRowDataBound="manufacturerHistoryGridView_RowDataBound" EmptyDataText="No history." />
</asp:Content>
