<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.DynamicLabel" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid" %>
<html>
<head><title>LabelAssist - Other Labels</title>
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
<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="~/Department.aspx">Departments</asp:HyperLink> |
<asp:HyperLink id="HyperLink6" runat="server" NavigateUrl="~/Category.aspx">Categories</asp:HyperLink> |
<asp:HyperLink id="HyperLink7" runat="server" NavigateUrl="~/DynamicLabel.aspx">Other Labels</asp:HyperLink>
<h3>Other Labels</h3>
<table>
	<tr><td><asp:Label id="Label1" runat="server" Text="Department" /></td><td><asp:DropDownList id="ddCustID" runat="server" AutoPostBack="true" /></td></tr>
	<tr><td><asp:Label id="Label2" runat="server" Text="Category" /></td><td><asp:DropDownList id="ddProdID" runat="server" AutoPostBack="true" />
		<asp:Button id="cmdSearch" runat="server" Text="Show" /></td></tr>
	<tr><td><asp:Label id="Label3" runat="server" Text="Label" /></td><td><asp:DropDownList id="ddLabels" runat="server" Enabled="false" /></td></tr>
</table>
<asp:TextBox id="txtFields" runat="server" style="display:none" />
<igtbl:UltraWebGrid id="grdLLMEntry" runat="server"><DisplayLayout AutoGenerateColumns="false"><Bands><igtbl:UltraGridBand><Columns>
	<igtbl:UltraGridColumn Key="KPIID" BaseColumnName="KPIID" HeaderText="ID" />
	<igtbl:UltraGridColumn Key="KPIMode" BaseColumnName="KPIMode" Hidden="true" />
	<igtbl:UltraGridColumn Key="Values" BaseColumnName="Values" />
</Columns></igtbl:UltraGridBand></Bands></DisplayLayout></igtbl:UltraWebGrid>
<asp:PlaceHolder id="phControls" runat="server" />
<asp:Button id="cmdAdd" runat="server" Text="Add" />
<asp:Button id="cmdEdit" runat="server" Text="Edit" />
<asp:Button id="cmdUpdate" runat="server" Text="Update" />
<input type="button" id="cmdDelete" value="Delete" onclick="return fn_DeleteRow();" />
<asp:Button id="cmdSave" runat="server" Text="Save" />
<asp:Button id="cmdPrint" runat="server" Text="Print" />
<br /><asp:Label id="lblStatus" runat="server" />
</form>
</body>
</html>
