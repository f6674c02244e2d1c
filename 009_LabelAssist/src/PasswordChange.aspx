<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.PasswordChange" %>
<html>
<head><title>LabelAssist - Change Password</title>
<script type="text/javascript" src="Scripts/LabelAssist.js"></script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%">
	<tr>
		<td><asp:Image id="AlreRiaLogo" runat="server" AlternateText="LabelAssist" /></td>
		<td align="right"><asp:Label id="lblUser" runat="server" /><br />
			<asp:HyperLink id="Label" runat="server" NavigateUrl="~/LabelAssist.aspx">Label</asp:HyperLink> |
			<asp:HyperLink id="InternalLabel" runat="server" NavigateUrl="~/DynamicLabel.aspx">Other Label</asp:HyperLink> |
			<asp:HyperLink id="Admin" runat="server" NavigateUrl="~/Customers.aspx">Admin</asp:HyperLink> |
			<asp:HyperLink id="Logout" runat="server" NavigateUrl="~/Logout.aspx">Logout</asp:HyperLink></td>
	</tr>
</table>
<h3><asp:Label id="Label1" runat="server" Text="Change Password" /></h3>
<table>
	<tr><td><asp:Label id="lblDescr" runat="server" Text="Old password" /></td><td><asp:TextBox id="txOldPwd" runat="server" TextMode="Password" /></td></tr>
	<tr><td><asp:Label id="lblName" runat="server" Text="New password" /></td><td><asp:TextBox id="txNewPwd" runat="server" TextMode="Password" /></td></tr>
	<tr><td><asp:Label id="lblQuantity" runat="server" Text="Confirm new password" /></td><td><asp:TextBox id="txNewPwdConfirm" runat="server" TextMode="Password" /></td></tr>
	<tr><td></td><td><asp:Button id="cmdSave" runat="server" Text="Save" /></td></tr>
</table>
<asp:Label id="lblStatus" runat="server" />
</form>
</body>
</html>
