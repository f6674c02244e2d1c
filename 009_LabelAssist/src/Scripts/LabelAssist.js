// Client functions of the LabelAssist pages (the names the code-behind writes into the pages).

// Which control started the submit: the pages set it in the buttons' onclick ('OK', 'Save'),
// GetDate sets 'Cal'; fn_ValidateScreen reads and clears it.
var glbCtrlClicked = '';

// Runs on every submit (RegisterOnSubmitStatement "return fn_ValidateScreen();").
function fn_ValidateScreen() {
	var clicked = glbCtrlClicked;
	glbCtrlClicked = '';
	if (clicked == 'Cal')
		return false;	// the calendar button only opens the popup
	if (clicked == 'OK') {
		var f = document.forms[0];
		var mm = f.elements['txtExpMM'], yy = f.elements['txtExpYYY'], n = f.elements['txtNoLabels'];
		if (mm && !(/^\d{1,2}$/.test(mm.value) && mm.value >= 1 && mm.value <= 12)) {
			alert('Please enter the expiry month (1-12).');
			return false;
		}
		if (yy && !/^\d{4}$/.test(yy.value)) {
			alert('Please enter the expiry year (4 digits).');
			return false;
		}
		if (n && !/^\d+$/.test(n.value)) {
			alert('Please enter the number of labels.');
			return false;
		}
	}
	return true;
}

// Opens the calendar popup for a month and a year text box of this page's form.
function GetDate(ctrlMM, ctrlYY) {
	glbCtrlClicked = 'Cal';
	var f = document.forms[0];
	var url = 'calPopup/CalendarPopup.aspx?FormName=' + f.id + '&CtrlMM=' + ctrlMM + '&CtrlYY=' + ctrlYY
		+ '&Curr=' + f.elements[ctrlMM].value + ',' + f.elements[ctrlYY].value;
	window.open(url, 'CalendarPopup', 'width=260,height=280,resizable=yes');
}

function CloseWindow() {
	window.close();
	return false;
}

// Calendar popup: writes the selected month and year into the opener's text boxes.
function ReturnDate() {
	var parts = calSelectedDate.split('/');
	var f = window.opener.document.forms[calFormName];
	f.elements[calCtrlMM].value = parseInt(parts[1], 10);
	f.elements[calCtrlYY].value = parts[2];
	window.close();
	return false;
}

function Close() {
	window.close();
	return false;
}
