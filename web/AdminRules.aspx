<%@ Page Language="C#" MasterPageFile="~/Admin.master" Inherits="SYDALIX.CIP.AdminRules" Title="Build Rules" %>
<asp:Content ContentPlaceHolderID="AdminContent" runat="server">
  <table class="rules">
    <tr><th>Rule</th><th>Table</th><th>Field</th><th></th></tr>
    <asp:Repeater ID="rBuildRules" runat="server">
      <ItemTemplate>
        <tr>
          <td><%# Eval("RuleID") %></td>
          <td><%# Eval("RuleTable") %></td>
          <td><%# Eval("RuleField") %></td>
          <td><input type="submit" name='cmdEdit_<%# Eval("RuleID") %>' value="Edit" />
              <input type="submit" name='cmdDelete_<%# Eval("RuleID") %>' value="Delete" onclick="return confirm('Delete this rule?')" /></td>
        </tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <input type="submit" name="cmdNew" value="New Rule" />

  <table id="Table1" runat="server" class="ruleDetails" style='<%# RuleDetailsStyle %>'>
    <tr><th colspan="2"><asp:Literal ID="litRuleID" runat="server" /></th></tr>
    <tr><th>Table</th><td><asp:DropDownList ID="ddlRuleTable" runat="server" /></td></tr>
    <tr><th>Field</th><td><asp:Literal ID="litRuleField" runat="server" EnableViewState="false" /></td></tr>
    <tr><th>Block Delimiter</th><td><asp:DropDownList ID="ddlBlockDelim" runat="server" /></td></tr>
    <tr><td colspan="2"><asp:Literal ID="litRuleDetails" runat="server" /></td></tr>
    <tr><td colspan="2">
      <asp:TextBox ID="txtRuleID" runat="server" style="display:none" />
      <asp:TextBox ID="txtNumBlocks" runat="server" style="display:none" Text="1" />
      <asp:Button ID="cmdUpdate" runat="server" Text="Update" />
      <asp:Button ID="cmdCancel" runat="server" Text="Cancel" />
    </td></tr>
  </table>
</asp:Content>
