<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.LabelSettings" %>
<html>
<head><title>LabelAssist - Label Settings</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
	<tr>
		<td valign="top"><asp:Label id="Label1" runat="server" Text="Labels" /><br />
			<asp:ListBox id="ListBoxLabels" runat="server" AutoPostBack="true" Rows="10" /></td>
		<td valign="top"><asp:Label id="Label2" runat="server" Text="Printers" /><br />
			<asp:ListBox id="ListBoxPrinters" runat="server" Rows="10" /></td>
		<td valign="top"><asp:Label id="Label3" runat="server" Text="Fields" /><br />
			<asp:ListBox id="ListBoxFields" runat="server" Rows="10" /></td>
	</tr>
</table>
<asp:Label id="LabelStatus" runat="server" ForeColor="Red" />
</form>
</body>
</html>
