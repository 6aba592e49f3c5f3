<%@ Page Language="C#" MasterPageFile="~/Admin.master" Inherits="SYDALIX.CIP.Admin" Title="Users" %>
<asp:Content ContentPlaceHolderID="AdminContent" runat="server">
  <asp:Label ID="errorBox" runat="server" CssClass="error" />
  <asp:DataGrid ID="admin_dg" runat="server" AutoGenerateColumns="false" DataKeyField="UserName" ShowFooter="true"
    OnEditCommand="editAdmin" OnUpdateCommand="updateAdmin" OnCancelCommand="cancelAdmin" OnDeleteCommand="deleteAdmin"
    OnItemCommand="itemAdmin" OnItemDataBound="itemDataBoundAdmin">
    <Columns>
      <asp:TemplateColumn HeaderText="User Name">
        <ItemTemplate><%# Eval("UserName") %></ItemTemplate>
        <EditItemTemplate><%# Eval("UserName") %></EditItemTemplate>
        <FooterTemplate><asp:TextBox ID="NEW_Username" runat="server" /></FooterTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="E-mail">
        <ItemTemplate><%# Eval("Email") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="email" runat="server" Text='<%# Eval("Email") %>' /></EditItemTemplate>
        <FooterTemplate><asp:TextBox ID="NEW_Email" runat="server" /></FooterTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="Password">
        <EditItemTemplate><asp:TextBox ID="password" runat="server" TextMode="Password" /></EditItemTemplate>
        <FooterTemplate><asp:TextBox ID="NEW_Password" runat="server" TextMode="Password" /></FooterTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="Role">
        <ItemTemplate><%# GetRole(Container.DataItem) %></ItemTemplate>
        <EditItemTemplate><asp:DropDownList ID="role_dd" runat="server" DataSource='<%# GetAccessCategories() %>' SelectedIndex='<%# GetRoleIndex(GetRole(Container.DataItem)) %>' /></EditItemTemplate>
        <FooterTemplate><asp:DropDownList ID="new_role" runat="server" DataSource='<%# GetAccessCategories() %>' /></FooterTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="Notify on insert / update / delete">
        <ItemTemplate>
          <asp:CheckBox runat="server" Enabled="false" Checked='<%# Eval("InsertNotify") %>' />
          <asp:CheckBox runat="server" Enabled="false" Checked='<%# Eval("UpdateNotify") %>' />
          <asp:CheckBox runat="server" Enabled="false" Checked='<%# Eval("DeleteNotify") %>' />
        </ItemTemplate>
        <EditItemTemplate>
          <asp:CheckBox ID="chkInsertNotify" runat="server" Checked='<%# Eval("InsertNotify") %>' />
          <asp:CheckBox ID="chkUpdateNotify" runat="server" Checked='<%# Eval("UpdateNotify") %>' />
          <asp:CheckBox ID="chkDeleteNotify" runat="server" Checked='<%# Eval("DeleteNotify") %>' />
        </EditItemTemplate>
        <FooterTemplate>
          <asp:CheckBox ID="NEW_chkInsertNotify" runat="server" />
          <asp:CheckBox ID="NEW_chkUpdateNotify" runat="server" />
          <asp:CheckBox ID="NEW_chkDeleteNotify" runat="server" />
        </FooterTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn>
        <ItemTemplate>
          <asp:Button ID="editUser" runat="server" CommandName="Edit" Text="Edit" />
          <asp:Button ID="deleteUser" runat="server" CommandName="Delete" Text="Delete" />
          <asp:Button ID="releaseLicenseButton" runat="server" Text="Release License" OnClick="ReleaseLicense" Enabled="false" />
        </ItemTemplate>
        <EditItemTemplate>
          <asp:Button ID="updateUser" runat="server" CommandName="Update" Text="Update" />
          <asp:Button ID="cancelUser" runat="server" CommandName="Cancel" Text="Cancel" />
          <asp:Button ID="deleteUser" runat="server" CommandName="Delete" Text="Delete" />
        </EditItemTemplate>
        <FooterTemplate><asp:Button ID="addUser" runat="server" CommandName="Add" Text="Add" /></FooterTemplate>
      </asp:TemplateColumn>
    </Columns>
  </asp:DataGrid>
  <asp:Label ID="errorBox2" runat="server" CssClass="error" />
</asp:Content>
