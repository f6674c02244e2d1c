<%@ Page Language="C#" %>
<%@ Register TagPrefix="igsch" Namespace="Infragistics.WebUI.WebSchedule" Assembly="Infragistics.WebUI" %>
<%-- Example for the calendar job: served by the site's host during the test run
     (tests/Browser.Tests/ExamplePageTests.cs). Picking a day posts back and the page shows the picked date. --%>
<script runat="server">
	protected void Calendar1_ValueChanged(object sender, Infragistics.WebUI.WebSchedule.ValueChangedEventArgs e)
	{
		Picked.Text = e.Value.ToString("yyyy-MM-dd");
	}
</script>
<html>
<body>
	<form id="form1" runat="server">
		<igsch:WebCalendar ID="Calendar1" runat="server" OnValueChanged="Calendar1_ValueChanged">
			<AutoPostBack ValueChanged="true" />
		</igsch:WebCalendar>
		<asp:Label ID="Picked" runat="server" />
	</form>
</body>
</html>
