<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.Department" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid" %>
<html>
<head><title>LabelAssist - Departments</title>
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
<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="~/Department.aspx">Departments</asp:HyperLink> |
<asp:HyperLink id="HyperLink6" runat="server" NavigateUrl="~/Category.aspx">Categories</asp:HyperLink> |
<asp:HyperLink id="HyperLink7" runat="server" NavigateUrl="~/DynamicLabel.aspx">Other Labels</asp:HyperLink>
<h3><asp:Label id="Label5" runat="server" Text="Departments" /></h3>
<igtbl:UltraWebGrid id="grdCustomer" runat="server"><DisplayLayout AutoGenerateColumns="false"><Bands><igtbl:UltraGridBand><Columns>
	<igtbl:UltraGridColumn Key="KPIID" BaseColumnName="KPIID" HeaderText="ID" />
	<igtbl:UltraGridColumn Key="KPIMode" BaseColumnName="KPIMode" Hidden="true" />
	<igtbl:UltraGridColumn Key="Customer ID" BaseColumnName="Customer ID" HeaderText="Department ID" />
	<igtbl:UltraGridColumn Key="Name" BaseColumnName="Name" />
</Columns></igtbl:UltraGridBand></Bands></DisplayLayout></igtbl:UltraWebGrid>
<table>
	<tr><td><asp:Label id="lblDescr" runat="server" Text="Department ID" /></td>
		<td><asp:TextBox id="txCustomerID" runat="server" MaxLength="10" Enabled="false" data-key="Customer ID" data-required="department ID" /></td></tr>
	<tr><td><asp:Label id="lblName" runat="server" Text="Name" /></td>
		<td><asp:TextBox id="txName" runat="server" MaxLength="128" Enabled="false" data-key="Name" /></td></tr>
</table>
<asp:Button id="cmdAdd" runat="server" Text="Add" />
<asp:Button id="cmdEdit" runat="server" Text="Edit" />
<asp:Button id="cmdUpdate" runat="server" Text="Update" />
<input type="button" id="cmdDelete" value="Delete" onclick="return fn_DeleteRow();" />
<asp:Button id="cmdSave" runat="server" Text="Save" />
</form>
</body>
</html>
