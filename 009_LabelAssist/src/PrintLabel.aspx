<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.PrintLabel" %>
<html>
<head><title>LabelAssist - Print Label</title>
<script type="text/javascript" src="Scripts/LabelAssist.js"></script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Image id="Image1" runat="server" ImageUrl="~/Images/ci_gradient.gif" AlternateText="LabelAssist" />
<h3><asp:Label id="Label5" runat="server" Text="Print Label" /></h3>
<table>
	<tr><td><asp:Label id="Label1" runat="server" Text="Description" /></td><td><asp:Label id="lblDescription" runat="server" /></td></tr>
	<tr><td><asp:Label id="Label3" runat="server" Text="NDC" /></td><td><asp:Label id="lblNDC" runat="server" /></td></tr>
	<tr><td><asp:Label id="Label4" runat="server" Text="Quantity" /></td><td><asp:Label id="lblQty" runat="server" /></td></tr>
	<tr><td><asp:Label id="Label2" runat="server" Text="Lot No." /></td><td><asp:TextBox id="txtLotNo" runat="server" /></td></tr>
	<tr><td><asp:Label id="Label6" runat="server" Text="Start shipper" /></td><td><asp:TextBox id="txtStartShipper" runat="server" /></td></tr>
	<tr><td><asp:Label id="Label8" runat="server" Text="Expiry month" /></td><td><asp:TextBox id="txtExpMM" runat="server" Columns="2" MaxLength="2" />
		<asp:Label id="Label7" runat="server" Text="year" /> <asp:TextBox id="txtExpYYY" runat="server" Columns="4" MaxLength="4" />
		<asp:ImageButton id="ImageButton1" runat="server" ImageUrl="~/Images/calendar.gif" AlternateText="Calendar" /></td></tr>
	<tr><td><asp:Label id="Label9" runat="server" Text="No. of labels" /></td><td><asp:TextBox id="txtNoLabels" runat="server" Columns="5" /></td></tr>
	<tr><td><asp:Label id="Label10" runat="server" Text="Printer" /></td><td><asp:DropDownList id="ddPrinterList" runat="server" /></td></tr>
	<tr><td></td><td><asp:Button id="cmdPrintSample" runat="server" Text="Print Sample" />
		<asp:Button id="cmdPrint" runat="server" Text="Print" />
		<asp:Button id="cmdClose" runat="server" Text="Close" /></td></tr>
</table>
<asp:Label id="lblStatus" runat="server" ForeColor="Red" />
</form>
</body>
</html>
