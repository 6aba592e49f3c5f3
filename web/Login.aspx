<%@ Page Language="C#" Inherits="SYDALIX.CIP.Login" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CIP-E Login</title>
  <link rel="stylesheet" type="text/css" href="CIP.css" />
</head>
<body>
  <form id="form1" runat="server">
    <h1>CIP-E</h1>
    <div id="loginControls" runat="server">
      <asp:Login ID="CIPLogin" runat="server" OnLoggingIn="CIPLogin_LoggingIn" OnLoginError="CIPLogin_LoginError" DisplayRememberMe="false" />
      <asp:ValidationSummary ID="ValidationSummary1" runat="server" ValidationGroup="CIPLogin" />
      <div id="numberOfLicensedUsersUsed" runat="server">All licensed users are logged on. Please try again later.</div>
      <p>Users logged on: <asp:Label ID="numberOfUsers_lbl" runat="server" /></p>
    </div>
    <div id="licenseControls" runat="server">
      <div id="licenseError" runat="server" class="error"></div>
      <asp:TextBox ID="licenseFile_tb" runat="server" TextMode="MultiLine" Rows="8" Columns="80" />
      <br />
      <asp:Button ID="loadLicense_btn" runat="server" Text="Load License" OnClick="loadLicense_btn_Click" />
      <asp:Label ID="licenseError_lbl" runat="server" CssClass="error" />
    </div>
    <p class="version">Version <%= VersionNumber %> <asp:Label ID="version" runat="server" /></p>
  </form>
</body>
</html>
