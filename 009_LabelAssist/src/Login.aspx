<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.Login" %>
<html>
<head><title>LabelAssist - Login</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Image id="AlreRiaLogo" runat="server" ImageUrl="~/Images/ci_gradient.gif" AlternateText="LabelAssist" />
<table>
	<tr><td>Site</td><td><asp:DropDownList id="ddListServers" runat="server" /></td></tr>
	<tr><td>User name</td><td><asp:TextBox id="_txtUserName" runat="server" /></td></tr>
	<tr><td>Password</td><td><asp:TextBox id="_txtPassword" runat="server" TextMode="Password" /></td></tr>
	<tr><td></td><td><asp:Button id="_btnLogin" runat="server" Text="Login" /></td></tr>
</table>
<asp:Label id="LabelError" runat="server" ForeColor="Red" />
</form>
</body>
</html>
