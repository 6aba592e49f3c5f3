<%@ Page Language="C#" MasterPageFile="~/Admin.master" Inherits="SYDALIX.CIP.AdminDistributor" Title="Distributors" %>
<asp:Content ContentPlaceHolderID="AdminContent" runat="server">
  <table id="distributorSyncTable" runat="server" class="preferences">
    <tr><th colspan="2">Distributor Data Sync</th></tr>
    <tr><td colspan="2">
      <asp:CheckBoxList ID="distributorCheckBoxList" runat="server" RepeatDirection="Horizontal" />
      <cip:CheckBoxListValidator ID="distributorCheckBoxListValidator" runat="server" ControlToValidate="distributorCheckBoxList" ValidationGroup="sync" ErrorMessage="Select at least one distributor." />
    </td></tr>
    <tr><td colspan="2">
      <asp:Button ID="syncButton" runat="server" Text="Sync" OnClick="syncButton_Click" ValidationGroup="sync" />
      <asp:Button ID="cancelSyncButton" runat="server" Text="Cancel Sync" OnClick="cancelSyncButton_Click" CausesValidation="false" />
    </td></tr>
  </table>

  <table id="newarkConfigurationTable" runat="server" class="preferences">
    <tr><th colspan="2">Premier Farnell / Newark</th></tr>
    <tr><td><asp:Label ID="farnellCustomerIDLabel" runat="server" Text="Customer ID" /></td><td><asp:TextBox ID="farnellCustomerIDTextBox" runat="server" /></td></tr>
    <tr><td><asp:Label ID="farnellCustomerKeyLabel" runat="server" Text="Customer key" /></td><td><asp:TextBox ID="farnellCustomerKeyTextBox" runat="server" /></td></tr>
    <tr><td><asp:Label ID="farnellCustomerCountryLabel" runat="server" Text="Country" /></td><td>
      <asp:DropDownList ID="farnellCustomerCountryDropDownList" runat="server">
          <asp:ListItem Value="US">US</asp:ListItem>
          <asp:ListItem Value="Australia (Farnell)">Australia (Farnell)</asp:ListItem>
          <asp:ListItem Value="Australia (Newark)">Australia (Newark)</asp:ListItem>
          <asp:ListItem Value="Austria">Austria</asp:ListItem>
          <asp:ListItem Value="Belgium">Belgium</asp:ListItem>
          <asp:ListItem Value="Bulgaria">Bulgaria</asp:ListItem>
          <asp:ListItem Value="Canada">Canada</asp:ListItem>
          <asp:ListItem Value="China">China</asp:ListItem>
          <asp:ListItem Value="Czech Republic">Czech Republic</asp:ListItem>
          <asp:ListItem Value="Denmark">Denmark</asp:ListItem>
          <asp:ListItem Value="Estonia">Estonia</asp:ListItem>
          <asp:ListItem Value="Finland">Finland</asp:ListItem>
          <asp:ListItem Value="France">France</asp:ListItem>
          <asp:ListItem Value="Germany">Germany</asp:ListItem>
          <asp:ListItem Value="Holland">Holland</asp:ListItem>
          <asp:ListItem Value="Hong Kong">Hong Kong</asp:ListItem>
          <asp:ListItem Value="Hungary">Hungary</asp:ListItem>
          <asp:ListItem Value="India">India</asp:ListItem>
          <asp:ListItem Value="Ireland (Farnell)">Ireland (Farnell)</asp:ListItem>
          <asp:ListItem Value="Israel">Israel</asp:ListItem>
          <asp:ListItem Value="Italy">Italy</asp:ListItem>
          <asp:ListItem Value="Latvia">Latvia</asp:ListItem>
          <asp:ListItem Value="Lithuania">Lithuania</asp:ListItem>
          <asp:ListItem Value="Malaysia">Malaysia</asp:ListItem>
          <asp:ListItem Value="Mexico">Mexico</asp:ListItem>
          <asp:ListItem Value="New Zealand (Farnell)">New Zealand (Farnell)</asp:ListItem>
          <asp:ListItem Value="New Zealand (Newark)">New Zealand (Newark)</asp:ListItem>
          <asp:ListItem Value="Norway">Norway</asp:ListItem>
          <asp:ListItem Value="Philipines">Philipines</asp:ListItem>
          <asp:ListItem Value="Poland">Poland</asp:ListItem>
          <asp:ListItem Value="Portugal">Portugal</asp:ListItem>
          <asp:ListItem Value="Rest of the World">Rest of the World</asp:ListItem>
          <asp:ListItem Value="Romania">Romania</asp:ListItem>
          <asp:ListItem Value="Singapore">Singapore</asp:ListItem>
          <asp:ListItem Value="Slovakia">Slovakia</asp:ListItem>
          <asp:ListItem Value="Slovenia">Slovenia</asp:ListItem>
          <asp:ListItem Value="Spain">Spain</asp:ListItem>
          <asp:ListItem Value="Sweden">Sweden</asp:ListItem>
          <asp:ListItem Value="Switzerland">Switzerland</asp:ListItem>
          <asp:ListItem Value="Thailand">Thailand</asp:ListItem>
          <asp:ListItem Value="Turkey">Turkey</asp:ListItem>
          <asp:ListItem Value="UK (Farnell)">UK (Farnell)</asp:ListItem>
      </asp:DropDownList></td></tr>
    <tr><td colspan="2">
      <asp:Button ID="farnellSaveButton" runat="server" Text="Save" OnClick="farnellSaveButton_Click" CausesValidation="false" />
      <asp:Button ID="farnellCancelButton" runat="server" Text="Cancel" OnClick="farnellCancelButton_Click" CausesValidation="false" />
      <asp:Label ID="farnellMessageLabel" runat="server" CssClass="message" />
    </td></tr>
  </table>

  <table id="digikeyConfigurationTable" runat="server" class="preferences">
    <tr><th colspan="2">Digi-Key</th></tr>
    <tr><td><asp:Label ID="digikeyCountryLabel" runat="server" Text="Site" /></td><td>
      <asp:DropDownList ID="digikeyCountryDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="digikeyCountryDropDownList_SelectedIndexChanged">
          <asp:ListItem Value="AT">AT</asp:ListItem>
          <asp:ListItem Value="BE">BE</asp:ListItem>
          <asp:ListItem Value="CA">CA</asp:ListItem>
          <asp:ListItem Value="CN">CN</asp:ListItem>
          <asp:ListItem Value="DE">DE</asp:ListItem>
          <asp:ListItem Value="DK">DK</asp:ListItem>
          <asp:ListItem Value="ES">ES</asp:ListItem>
          <asp:ListItem Value="FI">FI</asp:ListItem>
          <asp:ListItem Value="FR">FR</asp:ListItem>
          <asp:ListItem Value="GR">GR</asp:ListItem>
          <asp:ListItem Value="HK">HK</asp:ListItem>
          <asp:ListItem Value="IE">IE</asp:ListItem>
          <asp:ListItem Value="IT">IT</asp:ListItem>
          <asp:ListItem Value="JP">JP</asp:ListItem>
          <asp:ListItem Value="KR">KR</asp:ListItem>
          <asp:ListItem Value="LU">LU</asp:ListItem>
          <asp:ListItem Value="NL">NL</asp:ListItem>
          <asp:ListItem Value="NO">NO</asp:ListItem>
          <asp:ListItem Value="NZ">NZ</asp:ListItem>
          <asp:ListItem Value="PT">PT</asp:ListItem>
          <asp:ListItem Value="SE">SE</asp:ListItem>
          <asp:ListItem Value="SG">SG</asp:ListItem>
          <asp:ListItem Value="TW">TW</asp:ListItem>
          <asp:ListItem Value="GB">GB</asp:ListItem>
          <asp:ListItem Value="US">US</asp:ListItem>
      </asp:DropDownList></td></tr>
    <tr><td><asp:Label ID="digikeyLanguageLabel" runat="server" Text="Language" /></td><td><asp:DropDownList ID="digikeyLanguageDropDownList" runat="server" /></td></tr>
    <tr><td colspan="2">
      <asp:Button ID="digikeySaveButton" runat="server" Text="Save" OnClick="digikeySaveButton_Click" CausesValidation="false" />
      <asp:Button ID="digikeyCancelButton" runat="server" Text="Cancel" OnClick="digikeyCancelButton_Click" CausesValidation="false" />
      <asp:Label ID="digikeyMessageLabel" runat="server" CssClass="message" />
    </td></tr>
  </table>

  <table id="mouserConfigurationTable" runat="server" class="preferences">
    <tr><th colspan="2">Mouser</th></tr>
    <tr><td><asp:Label ID="mouserContryLabel" runat="server" Text="Country" /></td><td>
      <asp:DropDownList ID="mouserCountryDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="mouserCountryDropDownList_SelectedIndexChanged">
          <asp:ListItem Value="AT">AT</asp:ListItem>
          <asp:ListItem Value="AU">AU</asp:ListItem>
          <asp:ListItem Value="BE">BE</asp:ListItem>
          <asp:ListItem Value="BR">BR</asp:ListItem>
          <asp:ListItem Value="CA">CA</asp:ListItem>
          <asp:ListItem Value="CH">CH</asp:ListItem>
          <asp:ListItem Value="CN">CN</asp:ListItem>
          <asp:ListItem Value="CZ">CZ</asp:ListItem>
          <asp:ListItem Value="DE">DE</asp:ListItem>
          <asp:ListItem Value="DK">DK</asp:ListItem>
          <asp:ListItem Value="ES">ES</asp:ListItem>
          <asp:ListItem Value="FI">FI</asp:ListItem>
          <asp:ListItem Value="FR">FR</asp:ListItem>
          <asp:ListItem Value="GB">GB</asp:ListItem>
          <asp:ListItem Value="GR">GR</asp:ListItem>
          <asp:ListItem Value="HK">HK</asp:ListItem>
          <asp:ListItem Value="HU">HU</asp:ListItem>
          <asp:ListItem Value="IE">IE</asp:ListItem>
          <asp:ListItem Value="IL">IL</asp:ListItem>
          <asp:ListItem Value="IN">IN</asp:ListItem>
          <asp:ListItem Value="IT">IT</asp:ListItem>
          <asp:ListItem Value="JP">JP</asp:ListItem>
          <asp:ListItem Value="KR">KR</asp:ListItem>
          <asp:ListItem Value="LI">LI</asp:ListItem>
          <asp:ListItem Value="LU">LU</asp:ListItem>
          <asp:ListItem Value="MX">MX</asp:ListItem>
          <asp:ListItem Value="MY">MY</asp:ListItem>
          <asp:ListItem Value="NL">NL</asp:ListItem>
          <asp:ListItem Value="NO">NO</asp:ListItem>
          <asp:ListItem Value="NZ">NZ</asp:ListItem>
          <asp:ListItem Value="PH">PH</asp:ListItem>
          <asp:ListItem Value="PL">PL</asp:ListItem>
          <asp:ListItem Value="PT">PT</asp:ListItem>
          <asp:ListItem Value="RU">RU</asp:ListItem>
          <asp:ListItem Value="SE">SE</asp:ListItem>
          <asp:ListItem Value="SG">SG</asp:ListItem>
          <asp:ListItem Value="TH">TH</asp:ListItem>
          <asp:ListItem Value="TW">TW</asp:ListItem>
          <asp:ListItem Value="US">US</asp:ListItem>
      </asp:DropDownList></td></tr>
    <tr><td><asp:Label ID="mouserCurrencyLabel" runat="server" Text="Currency" /></td><td><asp:DropDownList ID="mouserCurrencyDropDownList" runat="server" /></td></tr>
    <tr><td><asp:Label ID="mouserLanguageLabel" runat="server" Text="Language" /></td><td><asp:DropDownList ID="mouserLanguageDropDownList" runat="server" /></td></tr>
    <tr><td colspan="2">
      <asp:Button ID="mouserSaveButton" runat="server" Text="Save" OnClick="mouserSaveButton_Click" CausesValidation="false" />
      <asp:Button ID="mouserCancelButton" runat="server" Text="Cancel" OnClick="mouserCancelButton_Click" CausesValidation="false" />
      <asp:Label ID="mouserMessageLabel" runat="server" CssClass="message" />
    </td></tr>
  </table>
</asp:Content>
