<%@ Page Language="C#" MasterPageFile="~/Shell.master" Inherits="SYDALIX.CIP.AdvancedExport" Title="Export" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <p>Bill of materials (CSV):
    <asp:FileUpload ID="fileUpload" runat="server" />
    <asp:Button ID="uploadBtn" runat="server" Text="Upload" OnClick="uploadBtn_Click" />
    <asp:Button ID="clearUploadButton" runat="server" Text="Clear" OnClick="clearUploadButton_Click" />
    <asp:Label ID="bomErrorLbl" runat="server" CssClass="error" />
  </p>
  <p><asp:Label ID="primaryKeyFieldLabel" runat="server" Text="Part number column:" Enabled="false" />
    <asp:DropDownList ID="partNumberFieldDDL" runat="server" Enabled="false" />
  </p>
  <p>CIP fields to add:</p>
  <asp:PlaceHolder ID="AdditionalControls" runat="server" />
  <p>
    <asp:Button ID="cmdAddField" runat="server" Text="Add Field" Enabled="false" />
    <asp:Button ID="cmdRemoveField" runat="server" Text="Remove Field" />
    <asp:Button ID="updateBomBtn" runat="server" Text="Update" OnClick="updateBomBtn_Click" />
    <asp:Button ID="cmdExport" runat="server" Text="Export" OnClick="ExportSearchResults" />
    <asp:CheckBox ID="cbExcel" runat="server" Text="For Excel" />
    <asp:Label ID="configErrorLbl" runat="server" CssClass="error" />
  </p>
  <asp:DataGrid ID="bomGV" runat="server" AutoGenerateColumns="true" />
</asp:Content>
