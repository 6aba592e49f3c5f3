<%@ Page Language="C#" Inherits="SYDALIX.CIP._Default" %>
<!DOCTYPE html>
<html>
<body>
  <form id="Form1" runat="server"></form>
</body>
</html>
