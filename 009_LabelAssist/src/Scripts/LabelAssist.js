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
	if (clicked == 'Save' && !fn_ValidateRows())
		return false;	// grid pages: a row to be saved lacks a required value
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

// ---- Grid pages (Customers, Department, LabelAssist, DynamicLabel) ----
// The page has one grid and edit boxes marked data-key="<column key>" (boxes sharing a key hold
// its parts, each ended by ';'); data-required="<name>" marks a key every row to be saved must
// have. Add (fn_NewRow) or Edit (fn_Disabled(false), the clicked row) opens the boxes, Update
// (fn_AddRow) writes them into the grid row with KPIMode A (new, KPIID 0) or U, Delete
// (fn_DeleteRow) hides the clicked row with KPIMode D; Save posts the rows so marked.
var glbEditRow = null;	// the row the boxes were opened for, 'new' for a new row

function fn_Grid() {
	for (var id in igGrid_grids)
		return igGrid_grids[id];
	return null;
}

function fn_Boxes() {
	return document.querySelectorAll('[data-key]');
}

function fn_SelectedRow() {
	var row = fn_Grid() ? igGrid_activeRow(fn_Grid().id) : null;
	if (!row)
		alert('Please select a row first.');
	return row;
}

// Enables (false) the boxes with the values of the clicked row, or disables (true) them.
function fn_Disabled(flag) {
	var boxes = fn_Boxes();
	if (!flag) {
		glbEditRow = fn_SelectedRow();
		if (!glbEditRow)
			return false;
		var parts = {};
		for (var i = 0; i < boxes.length; i++) {
			var key = boxes[i].getAttribute('data-key'), value = igGrid_getValue(glbEditRow, key) || '';
			if (fn_Shared(key))
				value = (parts[key] = parts[key] || value.split(';')).shift();
			boxes[i].value = value;
		}
	}
	for (var i = 0; i < boxes.length; i++)
		boxes[i].disabled = flag;
	return false;
}

function fn_Shared(key) {
	return document.querySelectorAll('[data-key="' + key + '"]').length > 1;
}

function fn_NewRow() {
	var boxes = fn_Boxes();
	for (var i = 0; i < boxes.length; i++) {
		boxes[i].disabled = false;
		if (boxes[i].tagName != 'SELECT')
			boxes[i].value = '';
	}
	glbEditRow = 'new';
	return false;
}

// Writes the boxes into the row they were opened for (a new row gets KPIID 0 and KPIMode A).
function fn_AddRow() {
	if (!glbEditRow)
		return false;
	var grid = fn_Grid(), row = glbEditRow, mode = 'U', boxes = fn_Boxes(), values = {};
	if (row == 'new') {
		row = igGrid_addRow(grid.id);
		igGrid_setValue(row, 'KPIID', '0');
	}
	if (igGrid_getValue(row, 'KPIID') == '0')
		mode = 'A';
	for (var i = 0; i < boxes.length; i++) {
		var key = boxes[i].getAttribute('data-key');
		values[key] = fn_Shared(key) ? (values[key] || '') + boxes[i].value + ';' : boxes[i].value;
	}
	for (var key in values)
		igGrid_setValue(row, key, values[key]);
	igGrid_setValue(row, 'KPIMode', mode);
	glbEditRow = null;
	return fn_Disabled(true);
}

// Marks the clicked row for deletion (KPIMode D) and hides it.
function fn_DeleteRow() {
	var row = fn_SelectedRow();
	if (row) {
		igGrid_setValue(row, 'KPIMode', 'D');
		row.igCss += ';display:none';
		igGrid_activate(fn_Grid(), null);
	}
	return false;
}

// Save: every added or updated row has its required values.
function fn_ValidateRows() {
	var rows = fn_Grid() ? fn_Grid().body.rows : [], required = document.querySelectorAll('[data-required]');
	for (var r = 0; r < rows.length; r++) {
		var mode = igGrid_getValue(rows[r], 'KPIMode');
		for (var i = 0; (mode == 'A' || mode == 'U') && i < required.length; i++)
			if (!/\S/.test(igGrid_getValue(rows[r], required[i].getAttribute('data-key')) || '')) {
				alert('Please enter the ' + required[i].getAttribute('data-required') + '.');
				return false;
			}
	}
	return true;
}

// Opens the print popup for the clicked label row. A page with txtFields (DynamicLabel) keeps the
// label's field values in the row's Values, in the order of the field names in txtFields ("A;B;").
function print() {
	var row = fn_SelectedRow(), names = document.forms[0].elements['txtFields'];
	function value(key, field) {
		if (!names)
			return igGrid_getValue(row, key);
		var i = names.value.split(';').indexOf(field);
		return i < 0 ? '' : (igGrid_getValue(row, 'Values') || '').split(';')[i];
	}
	if (row)
		window.open('PrintLabel.aspx?Descr=' + encodeURIComponent(value('Description', 'Description'))
			+ '&NDC=' + encodeURIComponent(value('NDC', 'ndc')) + '&Qty=' + encodeURIComponent(value('Quantity', 'quantity')),
			'PrintLabel', 'width=640,height=480,resizable=yes');
	return false;
}

// ---- Roles and Users: check boxes among the edit boxes ----
// An asp:CheckBox writes its data-key on the span around the box: the box takes the key over,
// and its value reads and sets the checked state as "true"/"false", the text the grid's check
// box cells give and take, so the grid pages' functions above move it like a text box.
function fn_CheckBoxes() {
	var spans = document.querySelectorAll('span[data-key]');
	for (var i = 0; i < spans.length; i++) {
		var box = spans[i].getElementsByTagName('INPUT')[0];
		box.setAttribute('data-key', spans[i].getAttribute('data-key'));
		spans[i].removeAttribute('data-key');
		Object.defineProperty(box, 'value', {
			get: function () { return String(this.checked); },
			set: function (value) { this.checked = String(value).toLowerCase() == 'true'; }
		});
	}
}
window.addEventListener('DOMContentLoaded', fn_CheckBoxes);
