<%@ Control Language="C#" AutoEventWireup="false" Inherits="LabelAssist.UserControls.AdminMenu" %>
<table>
	<tr><td><asp:Button id="btnUsers" runat="server" Text="Users" OnClientClick="location.href='Users.aspx'; return false;" /></td><td><asp:HyperLink id="HyperLinkUser" runat="server" NavigateUrl="~/Users.aspx">Users</asp:HyperLink></td></tr>
	<tr><td><asp:Button id="btnRoles" runat="server" Text="Roles" OnClientClick="location.href='Roles.aspx'; return false;" /></td><td><asp:HyperLink id="HyperLinkRoles" runat="server" NavigateUrl="~/Roles.aspx">Roles</asp:HyperLink></td></tr>
	<tr><td><asp:Button id="btnCustomer" runat="server" Text="Customers" OnClientClick="location.href='Customers.aspx'; return false;" /></td><td><asp:HyperLink id="HyperLinkCustomer" runat="server" NavigateUrl="~/Customers.aspx">Customers</asp:HyperLink></td></tr>
	<tr><td><asp:Button id="btnProduct" runat="server" Text="Products" OnClientClick="location.href='Products.aspx'; return false;" /></td><td><asp:HyperLink id="HyperLinkProduct" runat="server" NavigateUrl="~/Products.aspx">Products</asp:HyperLink></td></tr>
	<tr><td><asp:Button id="btnConfig" runat="server" Text="Print Server" OnClientClick="location.href='LPSStatus.aspx'; return false;" /></td><td><asp:HyperLink id="HyperlinkConfig" runat="server" NavigateUrl="~/LPSStatus.aspx">Print Server</asp:HyperLink></td></tr>
	<tr><td><asp:Button id="btnAudit" runat="server" Text="Audit Log" OnClientClick="location.href='AuditLog.aspx'; return false;" /></td><td><asp:HyperLink id="HyperLinkAuditLog" runat="server" NavigateUrl="~/AuditLog.aspx">Audit Log</asp:HyperLink></td></tr>
</table>
