<%@ Page Language="C#" MasterPageFile="~/Shell.master" Inherits="SYDALIX.CIP.DistributorSearch.DistributorSearch" Title="Distributor Search" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:UpdatePanel ID="search_controls_panel" runat="server">
    <ContentTemplate>
      <table class="distributorSearch">
        <tr id="distributor_row" runat="server">
          <td><asp:Label ID="distributor_lbl" runat="server" Text="Distributors" /></td>
          <td>
            <asp:CheckBoxList ID="distributorCheckBoxList" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="distributorCheckBox_SelectedIndexChanged" />
            <cip:CheckBoxListValidator ID="distributorCheckBoxListValidator" runat="server" ControlToValidate="distributorCheckBoxList" ValidationGroup="search" Display="Dynamic" ErrorMessage="Select at least one distributor." Text="*" />
          </td>
        </tr>
        <tr id="searchtype_row" runat="server">
          <td><asp:Label ID="search_type_ddl_lbl" runat="server" Text="Search by" /></td>
          <td>
            <asp:DropDownList ID="serach_type_ddl" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SearchTypeChanged">
              <asp:ListItem Value="Keyword">Keyword</asp:ListItem>
              <asp:ListItem Value="Manufacturer Part Number">Manufacturer Part Number</asp:ListItem>
            </asp:DropDownList>
          </td>
        </tr>
        <tr id="searchbox_row" runat="server">
          <td><asp:Literal ID="search_type_lbl" runat="server" /></td>
          <td><asp:TextBox ID="search_tb" runat="server" Columns="40" /></td>
        </tr>
        <tr id="options_row" runat="server">
          <td>Options</td>
          <td>
            <asp:CheckBox ID="instock_cb" runat="server" Text="In stock" />
            <asp:CheckBox ID="rohs_cb" runat="server" Text="RoHS compliant" />
            <asp:CheckBox ID="leadfree_cb" runat="server" Text="Lead free" />
            <asp:Label ID="arrowRoHSOptionsLabel" runat="server" Text="Arrow RoHS:" />
            <asp:RadioButtonList ID="arrowRoHSButtons" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
              <asp:ListItem Value="eurohos">eurohos</asp:ListItem>
              <asp:ListItem Value="chinarohs">chinarohs</asp:ListItem>
              <asp:ListItem Value="compliant" Selected="True">compliant</asp:ListItem>
            </asp:RadioButtonList>
          </td>
        </tr>
        <tr>
          <td></td>
          <td>
            <asp:Button ID="search_btn" runat="server" Text="Search" OnClick="search_btn_Click" ValidationGroup="search" />
            <asp:ValidationSummary ID="valSummary" runat="server" ValidationGroup="search" />
          </td>
        </tr>
      </table>
      <asp:Panel ID="panDistributor" runat="server" CssClass="dist-logos" />
    </ContentTemplate>
  </asp:UpdatePanel>

  <table id="search_results" runat="server" class="searchResults">
    <tr>
      <td id="search_results_tab" runat="server" class="tab current"><asp:LinkButton ID="search_results_tab_btn" runat="server" OnClick="search_results_tab_btn_Click" CausesValidation="false">Results</asp:LinkButton></td>
      <td id="search_detail_tab" runat="server" class="tab disabled"><asp:LinkButton ID="search_detail_tab_btn" runat="server" OnClick="search_detail_tab_btn_Click" CausesValidation="false" Enabled="false">Details</asp:LinkButton></td>
      <td id="Td1" runat="server" class="tab filler">&nbsp;</td>
    </tr>
    <tr>
      <td colspan="3">
        <asp:Label ID="search_error" runat="server" CssClass="error" />
        <cip:PrettyDataGrid ID="dgResults" runat="server" AutoGenerateColumns="true" AllowSorting="true"
          RowClickEventCommandName="Link" OnItemCommand="ItemClick" OnSortCommand="dgResults_SortCommand" RowHighlightColor="#dde4ee" />
        <div id="results_navigation" runat="server" class="resultsNavigation">
          <asp:Button ID="previous_results_btn" runat="server" Text="Previous" OnClick="previous_results_btn_Click" CausesValidation="false" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton0" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton1" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton2" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton3" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton4" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton5" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton6" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton7" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton8" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton9" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton10" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton11" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton12" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton13" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton14" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton15" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton16" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton17" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton18" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton19" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:LinkButton ID="searchIndexLinkButton20" runat="server" OnClick="SearchIndexClick" Visible="false" />
          <asp:Button ID="next_results_btn" runat="server" Text="Next" OnClick="next_results_btn_Click" CausesValidation="false" Visible="false" />
        </div>

        <div class="searchDetail" style="<%= SearchDetailStyle %>">
          <asp:TextBox ID="OriginalPartNumber" runat="server" ReadOnly="true" CssClass="detailPartNumber" />
          <table class="partData">
            <asp:Repeater ID="rPartData" runat="server">
              <ItemTemplate>
                <tr>
                  <td class="fieldName"><%# Eval("FieldDisplay1") %></td>
                  <td><span style='<%# Eval("FieldLabelStyle1") %>'><%# Eval("FieldTextLinkA1") %><%# HttpUtility.HtmlEncode(Eval("FieldData1").ToString()) %><%# Eval("FieldTextLinkB1") %></span></td>
                  <td class="fieldName"><%# Eval("FieldDisplay2") %></td>
                  <td><span style='<%# Eval("FieldLabelStyle2") %>'><%# Eval("FieldTextLinkA2") %><%# HttpUtility.HtmlEncode(Eval("FieldData2").ToString()) %><%# Eval("FieldTextLinkB2") %></span></td>
                </tr>
              </ItemTemplate>
            </asp:Repeater>
          </table>
          <table class="partData attributes">
            <asp:Repeater ID="rAttributes" runat="server">
              <ItemTemplate>
                <tr><td class="fieldName"><%# Eval("FieldDisplay1") %></td><td><%# HttpUtility.HtmlEncode(Eval("FieldData1").ToString()) %></td></tr>
              </ItemTemplate>
            </asp:Repeater>
          </table>
          <table id="image" runat="server" class="productImage"><tr><td><asp:Image ID="productImage" runat="server" AlternateText="Product image" /></td></tr></table>

          <table id="createTMPPartControlsTable" runat="server" class="addPart">
            <tr>
              <td><asp:Label ID="temp_table_ddl_lbl" runat="server" Text="Table" /></td>
              <td>
                <asp:DropDownList ID="TempTable" runat="server" AutoPostBack="true" OnSelectedIndexChanged="TempTable_OnSelectedIndexChanged" />
                <ajaxToolkit:ListSearchExtender ID="ListSearchExtender1" runat="server" TargetControlID="TempTable" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TempTable" ValidationGroup="add" ErrorMessage="Choose a table." Text="*" />
              </td>
            </tr>
            <tr id="actionRow" runat="server" visible="false">
              <td>Action</td>
              <td>
                <asp:DropDownList ID="addActionDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="addActionDropDownList_OnSelectedIndexChanged">
                  <asp:ListItem Value="Create TMP Part">Create TMP Part</asp:ListItem>
                  <asp:ListItem Value="Add to Existing Part">Add to Existing Part</asp:ListItem>
                </asp:DropDownList>
              </td>
            </tr>
            <tr id="pnRow" runat="server" visible="false">
              <td><asp:Label ID="pnLabel" runat="server" Text="Part" /></td>
              <td>
                <asp:DropDownList ID="pnDropDownList" runat="server" />
                <ajaxToolkit:ListSearchExtender ID="ListSearchExtender2" runat="server" TargetControlID="pnDropDownList" />
              </td>
            </tr>
            <tr id="symbolRow" runat="server" visible="false">
              <td><asp:Label ID="symbolFieldName" runat="server" /></td>
              <td>
                <asp:RadioButton ID="currentSymbol" runat="server" GroupName="symbol" Checked="true" AutoPostBack="true" OnCheckedChanged="SymbolGroupCheckedChanged" />
                <asp:DropDownList ID="tempSymbol_ddl" runat="server" />
                <ajaxToolkit:ListSearchExtender ID="tempSymbolListSearchExtender" runat="server" TargetControlID="tempSymbol_ddl" />
                <asp:RadioButton ID="newSymbol" runat="server" GroupName="symbol" AutoPostBack="true" OnCheckedChanged="SymbolGroupCheckedChanged" />
                <asp:TextBox ID="tempSymbol_tb" runat="server" Enabled="false" />
                <asp:RequiredFieldValidator ID="tempSymbolTbRequiredFieldValidator" runat="server" ControlToValidate="tempSymbol_tb" ValidationGroup="add" Enabled="false" ErrorMessage="Enter a symbol." Text="*" />
              </td>
            </tr>
            <tr id="footprintRow" runat="server" visible="false">
              <td><asp:Label ID="footprintFieldName" runat="server" /></td>
              <td>
                <asp:RadioButton ID="currentFootprint" runat="server" GroupName="footprint" Checked="true" AutoPostBack="true" OnCheckedChanged="FootprintGroupCheckedChanged" />
                <asp:DropDownList ID="tempFootprint_ddl" runat="server" />
                <ajaxToolkit:ListSearchExtender ID="tempFootprintListSearchExtender" runat="server" TargetControlID="tempFootprint_ddl" />
                <asp:RadioButton ID="newFootprint" runat="server" GroupName="footprint" AutoPostBack="true" OnCheckedChanged="FootprintGroupCheckedChanged" />
                <asp:TextBox ID="tempFootprint_tb" runat="server" Enabled="false" />
              </td>
            </tr>
            <tr><td></td><td><asp:Button ID="addButton" runat="server" Text="Add to CIP" OnClick="addButton_Click" ValidationGroup="add" /></td></tr>
          </table>
        </div>
      </td>
    </tr>
  </table>

  <asp:Panel ID="manufactureExistsModal" runat="server" CssClass="modal" Visible="false">
    <asp:HiddenField ID="manufactureExistsModalKey" runat="server" />
    <p>This manufacturer part is already in CIP. What should the distributor's data replace?</p>
    <asp:RadioButton ID="distributorDataRadioButton" runat="server" GroupName="overwrite" Checked="true" />
    <asp:Label ID="distributorDataLabel" runat="server" Text="Only the distributor fields:" />
    <asp:PlaceHolder ID="distributorDataPlaceHolder" runat="server" />
    <br />
    <asp:RadioButton ID="commonDataRadioButton" runat="server" GroupName="overwrite" />
    <asp:Label ID="commonDataLabel" runat="server" Text="The distributor and the common fields:" />
    <asp:PlaceHolder ID="commonDataPlaceHolder" runat="server" />
    <br />
    <asp:Button ID="cancel_btn" runat="server" Text="Cancel" OnClick="CancelAdd" CausesValidation="false" />
    <asp:Button ID="continue_btn" runat="server" Text="Continue" OnClick="ContinueAdd" CausesValidation="false" />
  </asp:Panel>
  <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtender1" runat="server" TargetControlID="addButton" PopupControlID="manufactureExistsModal" />
</asp:Content>
