<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.Roles" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu" Src="UserControls/AdminMenu.ascx" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid" %>
<html>
<head><title>LabelAssist - Roles</title>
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
<uc1:AdminMenu id="AdminMenu1" runat="server" />
<h3><asp:Label id="Label5" runat="server" Text="Roles" /></h3>
<igtbl:UltraWebGrid id="grdRoles" runat="server"><DisplayLayout AutoGenerateColumns="false"><Bands><igtbl:UltraGridBand><Columns>
	<igtbl:UltraGridColumn Key="KPIID" BaseColumnName="KPIID" HeaderText="ID" />
	<igtbl:UltraGridColumn Key="KPIMode" BaseColumnName="KPIMode" Hidden="true" />
	<igtbl:UltraGridColumn Key="RoleName" BaseColumnName="RoleName" HeaderText="Role" />
	<igtbl:UltraGridColumn Key="Description" BaseColumnName="Description" />
	<igtbl:UltraGridColumn Key="AddLabel" BaseColumnName="AddLabel" Type="CheckBox" />
	<igtbl:UltraGridColumn Key="UpdateLabel" BaseColumnName="UpdateLabel" Type="CheckBox" />
	<igtbl:UltraGridColumn Key="AddCustomer" BaseColumnName="AddCustomer" Type="CheckBox" />
	<igtbl:UltraGridColumn Key="UpdateCustomer" BaseColumnName="UpdateCustomer" Type="CheckBox" />
	<igtbl:UltraGridColumn Key="AddProduct" BaseColumnName="AddProduct" Type="CheckBox" />
	<igtbl:UltraGridColumn Key="UpdateProduct" BaseColumnName="UpdateProduct" Type="CheckBox" />
	<igtbl:UltraGridColumn Key="Printing" BaseColumnName="Printing" Type="CheckBox" />
	<igtbl:UltraGridColumn Key="LPSStatus" BaseColumnName="LPSStatus" Type="CheckBox" />
</Columns></igtbl:UltraGridBand></Bands></DisplayLayout></igtbl:UltraWebGrid>
<table>
	<tr><td><asp:Label id="lblName" runat="server" Text="Role" /></td>
		<td><asp:TextBox id="txRoleName" runat="server" MaxLength="32" Enabled="false" data-key="RoleName" data-required="role name" /></td></tr>
	<tr><td><asp:Label id="lblDescr" runat="server" Text="Description" /></td>
		<td><asp:TextBox id="txRoleDescription" runat="server" MaxLength="512" Enabled="false" data-key="Description" /></td></tr>
	<tr><td><asp:Label id="Label1" runat="server" Text="Permissions" /></td>
		<td><asp:CheckBox id="cbAddLabel" runat="server" Text="AddLabel" Enabled="false" data-key="AddLabel" />
			<asp:CheckBox id="cbUpdateLabel" runat="server" Text="UpdateLabel" Enabled="false" data-key="UpdateLabel" /><br />
			<asp:CheckBox id="cbAddCustomer" runat="server" Text="AddCustomer" Enabled="false" data-key="AddCustomer" />
			<asp:CheckBox id="cbUpdateCustomer" runat="server" Text="UpdateCustomer" Enabled="false" data-key="UpdateCustomer" /><br />
			<asp:CheckBox id="cbAddProduct" runat="server" Text="AddProduct" Enabled="false" data-key="AddProduct" />
			<asp:CheckBox id="cbUpdateProduct" runat="server" Text="UpdateProduct" Enabled="false" data-key="UpdateProduct" /><br />
			<asp:CheckBox id="cbPrinting" runat="server" Text="Printing" Enabled="false" data-key="Printing" />
			<asp:CheckBox id="cbLPSStatus" runat="server" Text="LPSStatus" Enabled="false" data-key="LPSStatus" /><br /></td></tr>
</table>
<asp:Button id="cmdAdd" runat="server" Text="Add" />
<asp:Button id="cmdEdit" runat="server" Text="Edit" />
<asp:Button id="cmdUpdate" runat="server" Text="Update" />
<input type="button" id="cmdDelete" value="Delete" onclick="return fn_DeleteRow();" />
<asp:Button id="cmdSave" runat="server" Text="Save" />
</form>
</body>
</html>
