<%@ Page Language="C#" MasterPageFile="~/Admin.master" Inherits="SYDALIX.CIP.AdminLoadLicense" Title="License" %>
<asp:Content ContentPlaceHolderID="AdminContent" runat="server">
  <asp:GridView ID="license_gv" runat="server" EmptyDataText="No license loaded." />
  <p>License file text:</p>
  <asp:TextBox ID="licenseFile_tb" runat="server" TextMode="MultiLine" Rows="8" Columns="80" />
  <br />
  <asp:Button ID="loadLicense_btn" runat="server" Text="Load License" OnClick="loadLicense_btn_Click" />
  <asp:Label ID="licenseError_lbl" runat="server" CssClass="error" />
</asp:Content>
