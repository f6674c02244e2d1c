<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.TimeOut" %>
<html>
<head><title>LabelAssist - Session timed out</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Image id="Image1" runat="server" ImageUrl="~/Images/ci_gradient.gif" AlternateText="LabelAssist" /><br />
<asp:Label id="Label5" runat="server" Text="Your session has timed out. Please sign on again." /><br />
<asp:Button id="cmdSignOn" runat="server" Text="Sign On" />
</form>
</body>
</html>
