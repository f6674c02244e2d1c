<%@ Control Language="C#" AutoEventWireup="false" Inherits="LabelAssist.UserControls.LabelMenu" %>
<table>
	<tr><td><asp:HyperLink id="HyperLink5" runat="server" NavigateUrl="~/LabelAssist.aspx">Labels</asp:HyperLink></td></tr>
	<tr><td><asp:HyperLink id="HyperLink7" runat="server" NavigateUrl="~/PasswordChange.aspx">Change Password</asp:HyperLink></td></tr>
</table>
