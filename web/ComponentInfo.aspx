<%@ Page Language="C#" MasterPageFile="~/Shell.master" Inherits="SYDALIX.CIP.ComponentInfo" Title="Component" %>
<asp:Content ContentPlaceHolderID="ComponentNavPlaceHolder" runat="server">
  <div class="partNavigation">
    <asp:Button ID="FirstLink" runat="server" Text="|&lt;" OnClick="ChangePage" />
    <asp:Button ID="PreviousLink" runat="server" Text="&lt;" OnClick="ChangePage" />
    <asp:DropDownList ID="PageIndex" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChangePage" />
    <asp:Button ID="NextLink" runat="server" Text="&gt;" OnClick="ChangePage" />
    <asp:Button ID="LastLink" runat="server" Text="&gt;|" OnClick="ChangePage" />
  </div>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:HiddenField ID="OriginalPartNumber" runat="server" />
  <asp:Label ID="partDataMessageLabel" runat="server" CssClass="message" />
  <asp:Label ID="lblError" runat="server" CssClass="error" />
  <table class="partData">
    <asp:Repeater ID="rPartData" runat="server">
      <ItemTemplate>
        <tr>
          <td class="fieldName"><%# Eval("FieldDisplay1") %></td>
          <td><span style='<%# Eval("FieldLabelStyle1") %>'><%# Eval("FieldTextLinkA1") %><%# HttpUtility.HtmlEncode(Eval("FieldData1").ToString()) %><%# Eval("FieldTextLinkB1") %></span><input type='<%# Eval("FieldInputType1") %>' name='<%# Eval("FieldID1") %>' id='<%# Eval("FieldID1") %>' maxlength='<%# Eval("FieldSize1") %>' value='<%# HttpUtility.HtmlAttributeEncode(Eval("FieldData1").ToString()) %>' /><span style='<%# Eval("FieldAdditiveStyle1") %>'><%# Eval("FieldAdditive1") %></span></td>
          <td class="fieldName"><%# Eval("FieldDisplay2") %></td>
          <td><span style='<%# Eval("FieldLabelStyle2") %>'><%# Eval("FieldTextLinkA2") %><%# HttpUtility.HtmlEncode(Eval("FieldData2").ToString()) %><%# Eval("FieldTextLinkB2") %></span><input type='<%# Eval("FieldInputType2") %>' name='<%# Eval("FieldID2") %>' id='<%# Eval("FieldID2") %>' maxlength='<%# Eval("FieldSize2") %>' value='<%# HttpUtility.HtmlAttributeEncode(Eval("FieldData2").ToString()) %>' /><span style='<%# Eval("FieldAdditiveStyle2") %>'><%# Eval("FieldAdditive2") %></span></td>
        </tr>
      </ItemTemplate>
    </asp:Repeater>
    <tr id="temp_part_controls" runat="server">
      <td colspan="4">Assign this TMP part to
        <asp:DropDownList ID="ddlAssignPartNumber" runat="server" />
        <asp:Button ID="cmdAssignTmpPrt" runat="server" Text="Assign" OnClick="AssignTmpPrt" />
      </td>
    </tr>
  </table>
  <div class="buttons">
    <asp:Button ID="cmdEditPart" runat="server" Text="Edit" OnClick="EditPart" />
    <asp:Button ID="cmdDeletePart" runat="server" Text="Delete" OnClick="DeletePart" OnClientClick="return confirm('Delete this part?')" />
    <asp:Button ID="cmdNewPart" runat="server" Text="New" OnClick="NewPart" />
    <asp:Button ID="cmdCopyAsTemp" runat="server" Text="Copy as TMP" OnClick="CopyAsTemporaryPart" />
    <asp:Button ID="cmdAssignNextPN" runat="server" Text="Assign Next PN" OnClick="AssignNextPartNumber" />
    <asp:Button ID="cmdUpdatePart" runat="server" Text="Update" OnClick="UpdatePart" />
    <asp:Button ID="cmdAddPart" runat="server" Text="Add" OnClick="AddPart" />
    <asp:Button ID="cmdAddWithNewPN" runat="server" Text="Add with new PN" OnClick="AddPartAndIncrementPartNumber" />
    <asp:Button ID="cmdAddAsTmp" runat="server" Text="Add as TMP" OnClick="AddPartAsTemporaryPart" />
    <asp:Button ID="cmdCancelPartUpdate" runat="server" Text="Cancel" OnClick="CancelPartEdit" />
    <asp:LinkButton ID="historyLinkButton" runat="server" OnClick="historyLinkButton_Click">History</asp:LinkButton>
  </div>

  <div class="manufacturers" style="<%= ManufacturerStyle %>">
    <table class="mfrTabs">
      <tr>
        <asp:Repeater ID="rMfrPartIndex" runat="server" OnItemDataBound="MfrDataBound">
          <ItemTemplate>
            <td class='<%# Eval("TabCurrent") %>'><asp:LinkButton ID="lcmdMfrPartIndex" runat="server" OnClick="ChangeMfrIndex"><%# Eval("TabDisplay") %></asp:LinkButton></td>
          </ItemTemplate>
        </asp:Repeater>
      </tr>
    </table>
    <asp:Label ID="lblMfrError" runat="server" CssClass="error" />
    <asp:Repeater ID="rMfrPkInfo" runat="server">
      <ItemTemplate><input type="hidden" name='<%# Eval("OrigInfoID") %>' value='<%# HttpUtility.HtmlAttributeEncode(Eval("OrigInfoValue").ToString()) %>' /></ItemTemplate>
    </asp:Repeater>
    <asp:Repeater ID="rMfrIndexInfo" runat="server">
      <ItemTemplate><input type="hidden" name='<%# Eval("OrigInfoID") %>' value='<%# HttpUtility.HtmlAttributeEncode(Eval("OrigInfoValue").ToString()) %>' /></ItemTemplate>
    </asp:Repeater>
    <table class="partData">
      <tr><td id="manufacturerTab" runat="server" class="manufacturerTab">Manufacturer Part</td></tr>
      <asp:Repeater ID="rMfrPartData" runat="server">
        <ItemTemplate>
          <tr>
            <td class="fieldName"><%# Eval("FieldDisplay1") %></td>
            <td><span style='<%# Eval("FieldLabelStyle1") %>'><%# Eval("FieldTextLinkA1") %><%# HttpUtility.HtmlEncode(Eval("FieldData1").ToString()) %><%# Eval("FieldTextLinkB1") %></span><input type='<%# Eval("FieldInputType1") %>' name='<%# Eval("FieldID1") %>' id='<%# Eval("FieldID1") %>' maxlength='<%# Eval("FieldSize1") %>' value='<%# HttpUtility.HtmlAttributeEncode(Eval("FieldData1").ToString()) %>' /><span style='<%# Eval("FieldAdditiveStyle1") %>'><%# Eval("FieldAdditive1") %></span></td>
            <td class="fieldName"><%# Eval("FieldDisplay2") %></td>
            <td><span style='<%# Eval("FieldLabelStyle2") %>'><%# Eval("FieldTextLinkA2") %><%# HttpUtility.HtmlEncode(Eval("FieldData2").ToString()) %><%# Eval("FieldTextLinkB2") %></span><input type='<%# Eval("FieldInputType2") %>' name='<%# Eval("FieldID2") %>' id='<%# Eval("FieldID2") %>' maxlength='<%# Eval("FieldSize2") %>' value='<%# HttpUtility.HtmlAttributeEncode(Eval("FieldData2").ToString()) %>' /><span style='<%# Eval("FieldAdditiveStyle2") %>'><%# Eval("FieldAdditive2") %></span></td>
          </tr>
        </ItemTemplate>
      </asp:Repeater>
      <tr id="compMfrPartDataSpacerTableRow" runat="server"><td colspan="4">&nbsp;</td></tr>
      <tr id="compMfrPartDataHeaderTableRow" runat="server"><td colspan="4" class="manufacturerTab">Part Association</td></tr>
      <asp:Repeater ID="compMfrPartDataRepeater" runat="server" EnableViewState="false">
        <ItemTemplate>
          <tr>
            <td class="fieldName"><%# Eval("FieldDisplay1") %></td>
            <td><span style='<%# Eval("FieldLabelStyle1") %>'><%# HttpUtility.HtmlEncode(Eval("FieldData1").ToString()) %></span><input type='<%# Eval("FieldInputType1") %>' name='<%# Eval("FieldID1") %>' id='<%# Eval("FieldID1") %>' maxlength='<%# Eval("FieldSize1") %>' value='<%# HttpUtility.HtmlAttributeEncode(Eval("FieldData1").ToString()) %>' /></td>
            <td class="fieldName"><%# Eval("FieldDisplay2") %></td>
            <td><span style='<%# Eval("FieldLabelStyle2") %>'><%# HttpUtility.HtmlEncode(Eval("FieldData2").ToString()) %></span><input type='<%# Eval("FieldInputType2") %>' name='<%# Eval("FieldID2") %>' id='<%# Eval("FieldID2") %>' maxlength='<%# Eval("FieldSize2") %>' value='<%# HttpUtility.HtmlAttributeEncode(Eval("FieldData2").ToString()) %>' /></td>
          </tr>
        </ItemTemplate>
      </asp:Repeater>
    </table>
    <div class="buttons">
      <asp:Button ID="cmdEditMfrPart" runat="server" Text="Edit Manufacturer Part" OnClick="EditMfrPart" />
      <asp:Button ID="cmdRemoveMfrPart" runat="server" Text="Remove Manufacturer Part" OnClick="RemoveMfrPart" />
      <asp:Button ID="cmdUpdateMfrPart" runat="server" Text="Update Manufacturer Part" OnClick="UpdateMfrPart" />
      <asp:Button ID="cmdAddMfrPart" runat="server" Text="Add Manufacturer Part" OnClick="UpdateMfrPart" />
      <asp:Button ID="cmdCancelMfrPartUpdate" runat="server" Text="Cancel" OnClick="CancelMfrPartEdit" />
      <asp:LinkButton ID="mfrHistoryLinkButton" runat="server" OnClick="mfrHistoryLinkButton_Click">Manufacturer Part History</asp:LinkButton>
    </div>
    <div class="associatedParts" style="<%= AssociatedPartsStyle %>">
      Also used by:
      <asp:GridView ID="tableAssociatedParts" runat="server" AutoGenerateColumns="false" OnLoad="tableAssociatedParts_Load">
        <Columns>
          <asp:HyperLinkField HeaderText="Part" DataNavigateUrlFormatString="ComponentInfo.aspx?table={0}&amp;originalpartnumber={1}" />
          <asp:BoundField HeaderText="Table" DataField="Category" />
        </Columns>
      </asp:GridView>
    </div>
  </div>
</asp:Content>
