<%@ Page Language="C#" MasterPageFile="~/Admin.master" Inherits="SYDALIX.CIP.AdminRoles" Title="Roles" %>
<asp:Content ContentPlaceHolderID="AdminContent" runat="server">
  <asp:Label ID="errorLabel" runat="server" CssClass="error" />
  <asp:GridView ID="userRoleGridView" runat="server" ShowFooter="true" OnInit="userRoleGridView_Init"
    OnRowCommand="UserRoleGridViewRowCommand" OnRowDataBound="userRoleGridView_RowDataBound">
    <Columns>
      <asp:TemplateField HeaderText="Role">
        <ItemTemplate>
          <%# Eval("RoleName") %>
          <asp:Button ID="editUserRoleButton" runat="server" Text="Edit" CommandName="EditUserRole" CommandArgument='<%# Container.DataItemIndex %>' />
          <asp:Button ID="deleteUserRoleButton" runat="server" Text="Delete" CommandName="DeleteUserRole" CommandArgument='<%# Eval("RoleName") %>' />
        </ItemTemplate>
        <EditItemTemplate>
          <%# Eval("RoleName") %>
          <asp:Button ID="updateUserRoleButton" runat="server" Text="Update" CommandName="UpdateUserRole" CommandArgument='<%# Eval("RoleName") %>' />
          <asp:Button ID="cancelUserRoleButton" runat="server" Text="Cancel" CommandName="CancelUserRole" />
        </EditItemTemplate>
        <FooterTemplate>
          <asp:TextBox ID="NewRoleNameTextBox" runat="server" />
          <asp:Button ID="newUserRoleButton" runat="server" Text="Add" CommandName="NewUserRole" />
          <asp:Button ID="selectAllButton" runat="server" Text="All" CommandName="SelectAll" />
          <asp:Button ID="selectNoneButton" runat="server" Text="None" CommandName="SelectNone" />
        </FooterTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p>Restore default roles:
    <asp:Button ID="RestoreReadOnlyUser" runat="server" Text="Read Only" OnClick="RestoreReadOnlyUser_Click" />
    <asp:Button ID="RestoreUpdateWithoutDelete" runat="server" Text="Update Without Delete" OnClick="RestoreUpdateWithoutDelete_Click" />
    <asp:Button ID="RestoreUpdateWithDelete" runat="server" Text="Update With Delete" OnClick="RestoreUpdateWithDelete_Click" />
  </p>
</asp:Content>
