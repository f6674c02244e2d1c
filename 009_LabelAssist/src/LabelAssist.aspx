<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.LabelAssist" %>
<%@ Register TagPrefix="uc1" TagName="LabelMenu" Src="UserControls/LabelMenu.ascx" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid" %>
<html>
<head><title>LabelAssist - Labels</title>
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
<table><tr><td valign="top"><uc1:LabelMenu id="LabelMenu1" runat="server" /></td><td valign="top">
<h3>Labels</h3>
<asp:Label id="Label1" runat="server" Text="Customer" /> <asp:DropDownList id="ddCustID" runat="server" AutoPostBack="true" />
<igtbl:UltraWebGrid id="grdLLMEntry" runat="server"><DisplayLayout AutoGenerateColumns="false"><Bands><igtbl:UltraGridBand><Columns>
	<igtbl:UltraGridColumn Key="KPIID" BaseColumnName="KPIID" HeaderText="ID" />
	<igtbl:UltraGridColumn Key="KPIMode" BaseColumnName="KPIMode" Hidden="true" />
	<igtbl:UltraGridColumn Key="ProductID" BaseColumnName="ProductID" HeaderText="Product ID" />
	<igtbl:UltraGridColumn Key="Description" BaseColumnName="Description" />
	<igtbl:UltraGridColumn Key="NDC" BaseColumnName="NDC" />
	<igtbl:UltraGridColumn Key="Quantity" BaseColumnName="Quantity" />
	<igtbl:UltraGridColumn Key="Misc" BaseColumnName="Misc" />
</Columns></igtbl:UltraGridBand></Bands></DisplayLayout></igtbl:UltraWebGrid>
<table>
	<tr><td><asp:Label id="Label2" runat="server" Text="Product ID" /></td>
		<td><asp:DropDownList id="ddProductID" runat="server" Enabled="false" data-key="ProductID" data-required="product ID" /></td></tr>
	<tr><td><asp:Label id="lblDescr" runat="server" Text="Description" /></td>
		<td><asp:TextBox id="txtDescription" runat="server" MaxLength="128" Enabled="false" data-key="Description" /></td></tr>
	<tr><td><asp:Label id="lblName" runat="server" Text="NDC" /></td>
		<td><asp:TextBox id="txtNDC" runat="server" MaxLength="10" Enabled="false" data-key="NDC" /></td></tr>
	<tr><td><asp:Label id="lblQuantity" runat="server" Text="Quantity" /></td>
		<td><asp:TextBox id="txtQuantity" runat="server" MaxLength="4" Enabled="false" data-key="Quantity" /></td></tr>
	<tr><td><asp:Label id="Label4" runat="server" Text="Misc" /></td>
		<td><asp:TextBox id="txtMisc" runat="server" MaxLength="256" Enabled="false" data-key="Misc" /></td></tr>
</table>
<asp:Label id="Label3" runat="server" />
<asp:Button id="cmdAdd" runat="server" Text="Add" />
<asp:Button id="cmdEdit" runat="server" Text="Edit" />
<asp:Button id="cmdUpdate" runat="server" Text="Update" />
<input type="button" id="cmdDelete" value="Delete" onclick="return fn_DeleteRow();" />
<asp:Button id="cmdSave" runat="server" Text="Save" />
<asp:Button id="cmdPrint" runat="server" Text="Print" />
</td></tr></table>
</form>
</body>
</html>
