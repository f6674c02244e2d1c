<%@ Page Language="C#" AutoEventWireup="false" Inherits="calPopup.cal" %>
<html>
<head><title>Calendar</title>
<script type="text/javascript" src="../Scripts/LabelAssist.js"></script>
<script type="text/javascript">
var calFormName = '<%= strFormName %>', calCtrlMM = '<%= strCtrlMM %>', calCtrlYY = '<%= strCtrlYY %>', calSelectedDate = '<%= strSelectedDate %>';
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Calendar id="myCalendar" runat="server" />
<input type="button" id="btnReturnDate" runat="server" value="OK" />
<input type="button" id="btnCloseWindow" runat="server" value="Close" />
</form>
</body>
</html>
