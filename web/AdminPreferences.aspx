<%@ Page Language="C#" MasterPageFile="~/Admin.master" Inherits="SYDALIX.CIP.AdminPreferences" Title="Preferences" %>
<asp:Content ContentPlaceHolderID="AdminContent" runat="server">
  <asp:Label ID="errorBox" runat="server" CssClass="error" />
  <asp:Label ID="lblDBUpdateStatus" runat="server" Text="The database has been updated." CssClass="message" />

  <table id="emailTable" runat="server" class="preferences">
    <tr><th colspan="2">E-mail Notification</th></tr>
    <tr><td colspan="2"><asp:CheckBox ID="chkNotification" runat="server" Text="Enable e-mail notification" AutoPostBack="true" OnCheckedChanged="chkNotification_CheckChanged" /></td></tr>
    <tr>
      <td><asp:Label ID="lblInsertAlias" runat="server" Text="Insert alias" /></td>
      <td><asp:TextBox ID="txtInsertAlias" runat="server" />
        <asp:RegularExpressionValidator ID="valInsertEmail" runat="server" ControlToValidate="txtInsertAlias" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Invalid e-mail address" /></td>
    </tr>
    <tr>
      <td><asp:Label ID="lblUpdateAlias" runat="server" Text="Update alias" /></td>
      <td><asp:TextBox ID="txtUpdateAlias" runat="server" />
        <asp:RegularExpressionValidator ID="valUpdateEmail" runat="server" ControlToValidate="txtUpdateAlias" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Invalid e-mail address" /></td>
    </tr>
    <tr>
      <td><asp:Label ID="lblDeleteAlias" runat="server" Text="Delete alias" /></td>
      <td><asp:TextBox ID="txtDeleteAlias" runat="server" />
        <asp:RegularExpressionValidator ID="valDeleteEmail" runat="server" ControlToValidate="txtDeleteAlias" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Invalid e-mail address" /></td>
    </tr>
    <tr>
      <td><asp:Label ID="lblAssignTempNotify" runat="server" Text="Notify when a TMP part is assigned" /></td>
      <td><asp:CheckBox ID="chkAssignTempNotify" runat="server" /></td>
    </tr>
    <tr><td colspan="2">
      <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
      <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" />
    </td></tr>
  </table>

  <table id="incrementalPNTable" runat="server" class="preferences">
    <tr><th colspan="2">Incremental Part Numbers</th></tr>
    <tr><td colspan="2"><asp:CheckBox ID="pnEnabledCheckBox" runat="server" Text="Enabled" OnCheckedChanged="pnEnabledCheckBox_CheckedChanged" /></td></tr>
    <tr>
      <td>Prefix</td>
      <td><asp:TextBox ID="pnPrefixTextBox" runat="server" />
        <asp:RequiredFieldValidator ID="pnPrefixRequiredFieldValidator" runat="server" ControlToValidate="pnPrefixTextBox" ErrorMessage="A prefix is required" /></td>
    </tr>
    <tr>
      <td>Width</td>
      <td><asp:TextBox ID="pnWidthTextBox" runat="server" />
        <asp:RangeValidator ID="pnWidthRangeValidator" runat="server" ControlToValidate="pnWidthTextBox" Type="Integer" MinimumValue="1" MaximumValue="20" ErrorMessage="The width is a number from 1 to 20" />
        <asp:RequiredFieldValidator ID="pnWidthRequiredFieldValidator" runat="server" ControlToValidate="pnWidthTextBox" ErrorMessage="A width is required" /></td>
    </tr>
    <tr><td colspan="2">
      <asp:Button ID="updatePNConfig" runat="server" Text="Update" OnClick="updatePNConfig_Click" />
      <asp:Button ID="cancelPNConfig" runat="server" Text="Cancel" OnClick="cancelPNConfig_Click" CausesValidation="false" />
    </td></tr>
  </table>

  <table id="pnSortOrderTable" runat="server" class="preferences">
    <tr><th>Part Number Sort Order</th></tr>
    <tr><td>
      <asp:DropDownList ID="pnSortOrderDropDownList" runat="server">
        <asp:ListItem Value="Ascending">Ascending</asp:ListItem>
        <asp:ListItem Value="Descending">Descending</asp:ListItem>
      </asp:DropDownList>
      <asp:Button ID="pnSortOrderButton" runat="server" Text="Update" OnClick="pnSortOrderButton_Click" CausesValidation="false" />
    </td></tr>
  </table>

  <table id="importExportSeparator" runat="server" class="preferences">
    <tr><th>Import / Export Separator</th></tr>
    <tr><td>
      <asp:DropDownList ID="importExportSeparatorDropDownList" runat="server">
        <asp:ListItem Value=",">Comma</asp:ListItem>
        <asp:ListItem Value=";">Semicolon</asp:ListItem>
        <asp:ListItem Value="&#9;">Tab</asp:ListItem>
        <asp:ListItem Value="|">Bar</asp:ListItem>
      </asp:DropDownList>
      <asp:Button ID="importExportSeparatorButton" runat="server" Text="Update" OnClick="importExportSeparatorButton_Click" CausesValidation="false" />
    </td></tr>
  </table>

  <table id="userfieldsTable" runat="server" class="preferences">
    <tr><th>User Fields</th></tr>
    <tr><td>Table:
      <asp:DropDownList ID="ddlUserFieldTables" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserFieldTables_SelectedIndexChanged" />
      <ajaxToolkit:ListSearchExtender ID="ListSearchExtender1" runat="server" TargetControlID="ddlUserFieldTables" />
    </td></tr>
    <tr><td>
      <asp:DataGrid ID="userfields_dg" runat="server" AutoGenerateColumns="false">
        <Columns>
          <asp:TemplateColumn HeaderText="Field"><ItemTemplate><asp:Label ID="lblColumnID" runat="server" Text='<%# Eval("ColumnID") %>' /></ItemTemplate></asp:TemplateColumn>
          <asp:TemplateColumn HeaderText="Shown"><ItemTemplate><asp:CheckBox ID="chkIsShown" runat="server" Checked='<%# Eval("IsShown") %>' /></ItemTemplate></asp:TemplateColumn>
          <asp:TemplateColumn HeaderText="Display Name"><ItemTemplate><asp:TextBox ID="txtDisplayName" runat="server" Text='<%# Eval("DisplayName") %>' /></ItemTemplate></asp:TemplateColumn>
          <asp:TemplateColumn HeaderText="Type"><ItemTemplate>
            <asp:DropDownList ID="typeDropDownList" runat="server" SelectedValue='<%# Eval("IsLink") %>'>
              <asp:ListItem Value="text">Text</asp:ListItem>
              <asp:ListItem Value="link">Link</asp:ListItem>
            </asp:DropDownList></ItemTemplate></asp:TemplateColumn>
        </Columns>
      </asp:DataGrid>
      <asp:Label ID="lblUserFieldStatus" runat="server" />
      <asp:Button ID="btnUserFieldSave" runat="server" Text="Save" OnClick="btnUserFieldSave_Click" />
      <asp:Button ID="btnUserFieldCancel" runat="server" Text="Cancel" OnClick="btnUserFieldCancel_Click" CausesValidation="false" />
    </td></tr>
  </table>
</asp:Content>
