<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.Logout" %>
<html>
<head><title>LabelAssist - Logout</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="Label1" runat="server" Text="Do you want to log out of LabelAssist?" /><br />
<asp:Button id="cmdLogout" runat="server" Text="Logout" /><br />
<asp:Label id="lblStatus" runat="server" ForeColor="Red" />
</form>
</body>
</html>
