<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.LPSStatus" %>
<html>
<head><title>LabelAssist - Print Server Status</title>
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
			<asp:HyperLink id="Help" runat="server">Help</asp:HyperLink> |
			<asp:HyperLink id="Logout" runat="server" NavigateUrl="~/Logout.aspx">Logout</asp:HyperLink></td>
	</tr>
</table>
<h3><asp:Label id="Label1" runat="server" Text="Print Server Status" /></h3>
<table>
	<tr><td><asp:Label id="Label2" runat="server" Text="Server" /></td><td><asp:TextBox id="txServer" runat="server" ReadOnly="true" /></td></tr>
	<tr><td><asp:Label id="Label3" runat="server" Text="Port" /></td><td><asp:TextBox id="txPort" runat="server" ReadOnly="true" /></td></tr>
	<tr><td><asp:Label id="Label4" runat="server" Text="Layout path" /></td><td><asp:TextBox id="txLayoutPath" runat="server" ReadOnly="true" /></td></tr>
	<tr><td><asp:Label id="Label5" runat="server" Text="Labels path" /></td><td><asp:TextBox id="txtLabelPath" runat="server" ReadOnly="true" /></td></tr>
	<tr><td><asp:Label id="Label6" runat="server" Text="Printer" /></td><td><asp:TextBox id="txPrinterName" runat="server" ReadOnly="true" Columns="50" /></td></tr>
	<tr><td><asp:Label id="Label7" runat="server" Text="Current server" /></td><td><asp:TextBox id="txCurrentServer" runat="server" ReadOnly="true" /></td></tr>
	<tr><td><asp:Label id="Label8" runat="server" Text="Label DTD" /></td><td><asp:TextBox id="txLabelDtd" runat="server" ReadOnly="true" /></td></tr>
	<tr><td><asp:Label id="Label9" runat="server" Text="Logged in" /></td><td><asp:TextBox id="txLoggedIn" runat="server" ReadOnly="true" /></td></tr>
	<tr><td><asp:Label id="Label10" runat="server" Text="Printers" /></td><td><asp:DropDownList id="ddPrinterList" runat="server" /></td></tr>
	<tr><td></td><td><asp:Button id="cmdSave" runat="server" Text="Save" /></td></tr>
</table>
<asp:Label id="lblStatus" runat="server" ForeColor="Red" />
</form>
</body>
</html>
