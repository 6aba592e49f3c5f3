<%@ Page Language="C#" MasterPageFile="~/Shell.master" Inherits="ChangePassword" Title="Change Password" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:ChangePassword ID="ChangePasswordUser" runat="server" />
</asp:Content>
