<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist.AuditLog" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu" Src="UserControls/AdminMenu.ascx" %>
<%@ Register TagPrefix="igtblexp" Namespace="Infragistics.WebUI.UltraWebGrid.ExcelExport" Assembly="Infragistics.WebUI.UltraWebGrid.ExcelExport" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid" %>
<html>
<head><title>LabelAssist - Audit Log</title>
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
<h3>Audit Log</h3>
Type <asp:DropDownList id="ddListType" runat="server" AutoPostBack="true" />
<asp:Button id="cmdExport" runat="server" Text="Export to Excel" />
<igtblexp:UltraWebGridExcelExporter id="UltraWebGridExcelExporter1" runat="server" />
<igtbl:UltraWebGrid id="grdLog" runat="server"><DisplayLayout><Pager AllowPaging="true" PageSize="20" /></DisplayLayout></igtbl:UltraWebGrid>
</form>
</body>
</html>
