<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.Users" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu" Src="UserControls/AdminMenu.ascx" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid" %>
<html>
<head><title>LabelAssist - Users</title>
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
<uc1:AdminMenu id="AdminMenu1" runat="server" />
<h3><asp:Label id="Label5" runat="server" Text="Users" /></h3>
<igtbl:UltraWebGrid id="grdUser" runat="server"><DisplayLayout AutoGenerateColumns="false"><Bands><igtbl:UltraGridBand><Columns>
	<igtbl:UltraGridColumn Key="KPIID" BaseColumnName="KPIID" HeaderText="ID" />
	<igtbl:UltraGridColumn Key="KPIMode" BaseColumnName="KPIMode" Hidden="true" />
	<igtbl:UltraGridColumn Key="UserName" BaseColumnName="UserName" HeaderText="User name" />
	<igtbl:UltraGridColumn Key="FirstName" BaseColumnName="FirstName" HeaderText="First name" />
	<igtbl:UltraGridColumn Key="LastName" BaseColumnName="LastName" HeaderText="Last name" />
	<igtbl:UltraGridColumn Key="Occupation" BaseColumnName="Occupation" />
	<igtbl:UltraGridColumn Key="Password" BaseColumnName="Password" Hidden="true" />
	<igtbl:UltraGridColumn Key="Email" BaseColumnName="Email" />
	<igtbl:UltraGridColumn Key="Rolename" BaseColumnName="Rolename" HeaderText="Role" />
	<igtbl:UltraGridColumn Key="Approved" BaseColumnName="Approved" />
</Columns></igtbl:UltraGridBand></Bands></DisplayLayout></igtbl:UltraWebGrid>
<table>
	<tr><td><asp:Label id="lblName" runat="server" Text="User name" /></td>
		<td><asp:TextBox id="txtUserID" runat="server" MaxLength="50" Enabled="false" data-key="UserName" data-required="user name" /></td></tr>
	<tr><td><asp:Label id="Label1" runat="server" Text="Password" /></td>
		<td><asp:TextBox id="txtPwd" runat="server" MaxLength="20" Enabled="false" data-key="Password" /></td></tr>
	<tr><td><asp:Label id="Label2" runat="server" Text="First name" /></td>
		<td><asp:TextBox id="txtFname" runat="server" MaxLength="50" Enabled="false" data-key="FirstName" /></td></tr>
	<tr><td><asp:Label id="Label3" runat="server" Text="Last name" /></td>
		<td><asp:TextBox id="txtLname" runat="server" MaxLength="50" Enabled="false" data-key="LastName" /></td></tr>
	<tr><td><asp:Label id="Label4" runat="server" Text="Occupation" /></td>
		<td><asp:TextBox id="txtOccupation" runat="server" MaxLength="50" Enabled="false" data-key="Occupation" /></td></tr>
	<tr><td><asp:Label id="lblDescr" runat="server" Text="Email" /></td>
		<td><asp:TextBox id="txtEmail" runat="server" MaxLength="100" Enabled="false" data-key="Email" /></td></tr>
	<tr><td><asp:Label id="lblQuantity" runat="server" Text="Role" /></td>
		<td><asp:DropDownList id="ddRolename" runat="server" Enabled="false" data-key="Rolename" /></td></tr>
	<tr><td><asp:Label id="Label6" runat="server" Text="Approved" /></td>
		<td><asp:CheckBox id="cbApproved" runat="server" Enabled="false" data-key="Approved" /></td></tr>
</table>
<asp:Button id="cmdAdd" runat="server" Text="Add" />
<asp:Button id="cmdEdit" runat="server" Text="Edit" />
<asp:Button id="cmdUpdate" runat="server" Text="Update" />
<input type="button" id="cmdDelete" value="Delete" onclick="return fn_DeleteRow();" />
<asp:Button id="cmdSave" runat="server" Text="Save" />
</form>
</body>
</html>
