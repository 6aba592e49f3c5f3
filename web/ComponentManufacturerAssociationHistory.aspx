<%@ Page Language="C#" MasterPageFile="~/Shell.master" Inherits="SYDALIX.CIP.ComponentManufacturerAssociationHistory" Title="Manufacturer Association History" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:Button ID="backButton" runat="server" Text="Back" OnClick="backButton_Click" />
  <asp:LinkButton ID="componentHistoryLinkButton" runat="server" OnClick="componentHistoryLinkButton_Click">Component History</asp:LinkButton>
  <asp:GridView ID="componentHistoryGridView" runat="server" HeaderStyle-CssClass="historyHeader" EmptyDataText="No history." />
</asp:Content>
