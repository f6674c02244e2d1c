<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.Admin" %>
<html>
<head><title>LabelAssist - Admin</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="Label1" runat="server" />
<asp:LinkButton id="_btnLogout" runat="server" Text="Logout" />
</form>
</body>
</html>
