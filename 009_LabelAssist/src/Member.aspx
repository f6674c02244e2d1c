<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.Member" %>
<html>
<head><title>LabelAssist - Member</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="_lblUser" runat="server" />
<asp:LinkButton id="_btnLogout" runat="server" Text="Logout" />
</form>
</body>
</html>
