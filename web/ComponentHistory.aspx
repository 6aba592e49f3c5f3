<%@ Page Language="C#" MasterPageFile="~/Shell.master" Inherits="SYDALIX.CIP.ComponentHistory" Title="Component History" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:Button ID="backButton" runat="server" Text="Back" OnClick="backButton_Click" />
  <asp:LinkButton ID="manufacturerAssociationHistoryLinkButtion" runat="server" OnClick="manufacturerAssociationHistoryLinkButtion_Click">Manufacturer Association History</asp:LinkButton>
  <asp:GridView ID="componentHistoryGridView" runat="server" ShowHeader="false" OnRowDataBound="componentHistoryGridView_RowDataBound" EmptyDataText="No history." />
</asp:Content>
