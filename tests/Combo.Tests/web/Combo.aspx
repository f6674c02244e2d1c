<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Register TagPrefix="igcmbo" Namespace="Infragistics.WebUI.WebCombo" Assembly="Infragistics.WebUI.WebCombo" %>
<script runat="server">
	// A combo bound to three rows; picking one posts back and shows its value and text.
	void Page_Load(object sender, EventArgs e)
	{
		DataTable table = new DataTable();
		table.Columns.Add("Id", typeof(int));
		table.Columns.Add("Name", typeof(string));
		table.Rows.Add(1, "Alpha");
		table.Rows.Add(2, "Beta");
		table.Rows.Add(3, "Gamma");
		Combo1.DataSource = table;
		Combo1.DataBind();
	}

	void Combo1_SelectedRowChanged(object sender, Infragistics.WebUI.WebCombo.SelectedRowChangedEventArgs e)
	{
		Picked.Text = "Picked row " + e.Row.Index + ": " + Combo1.DataValue + " " + Combo1.DisplayValue;
	}
</script>
<html>
<head><title>WebCombo</title></head>
<body>
	<form id="Form1" runat="server">
		<igcmbo:WebCombo id="Combo1" runat="server" Width="200px" DataTextField="Name" DataValueField="Id" OnSelectedRowChanged="Combo1_SelectedRowChanged" />
		<asp:Label id="Picked" runat="server" />
	</form>
</body>
</html>
