// WebCombo client script: opens and closes the drop-down grid, shows the picked row's text in the
// box and posts the pick back in the combo's hidden field as "rowIndex|displayText".
// igcmbo_<name>_Props (written by RenderDHTMLCombo): [1] name, [13] DataTextField, [17] hide
// drop-downs, [18] editable, [21] selected index.
// igcmbo_<name>_Events: [client function name, 1 when the server handles it], in the order
// InitializeCombo, EditKeyDown, EditKeyUp, BeforeDropDown, AfterDropDown, BeforeCloseUp,
// AfterCloseUp, BeforeSelectChange, AfterSelectChange.

var igcmbo_combos = {};

function igcmbo_initCombo(name)
{
	var combo = {
		name: name,
		props: window["igcmbo_" + name + "_Props"],
		events: window["igcmbo_" + name + "_Events"],
		hidden: document.getElementById(name),
		input: document.getElementById(name + "_input"),
		container: document.getElementById(name + "_container")
	};
	combo.selectedIndex = combo.props[21];
	combo.rows = igcmbo_dataRows(combo.container);
	for (var i = 0; i < combo.rows.length; i++)
		combo.rows[i].onclick = igcmbo_rowClick(combo, i);
	igcmbo_combos[name] = combo;
	igcmbo_fire(combo, 0);
	return combo;
}

// The drop-down grid's data rows, in order: table rows holding data cells, headers left out.
function igcmbo_dataRows(container)
{
	var rows = [], all = container.getElementsByTagName("tr");
	for (var i = 0; i < all.length; i++)
	{
		var row = all[i];
		if (row.parentNode.tagName.toLowerCase() != "thead" && row.getElementsByTagName("th").length == 0 && row.getElementsByTagName("td").length > 0)
			rows.push(row);
	}
	return rows;
}

// Calls the client handler of event slot i, if one is named; false from it cancels.
function igcmbo_fire(combo, i)
{
	var handler = combo.events[i][0];
	if (handler && typeof(window[handler]) == "function")
		return window[handler](combo.name) !== false;
	return true;
}

function igcmbo_isOpen(combo)
{
	return combo.container.style.display != "none";
}

function igcmbo_setOpen(combo, open)
{
	if (open == igcmbo_isOpen(combo) || !igcmbo_fire(combo, open ? 3 : 5))
		return;
	combo.container.style.display = open ? "" : "none";
	combo.container.style.visibility = open ? "visible" : "hidden";
	igcmbo_fire(combo, open ? 4 : 6);
}

function igcmbo_rowClick(combo, index)
{
	return function() { igcmbo_select(combo, index); };
}

// Shows the row's text in the box, stores the pick in the hidden field, closes the drop-down and
// posts the page back when the server handles AfterSelectChange.
function igcmbo_select(combo, index)
{
	if (index != combo.selectedIndex && igcmbo_fire(combo, 7))
	{
		combo.selectedIndex = index;
		combo.input.value = igcmbo_rowText(combo, combo.rows[index]);
		combo.hidden.value = index + "|" + combo.input.value;
		igcmbo_fire(combo, 8);
		igcmbo_setOpen(combo, false);
		if (combo.events[8][1] == 1 && combo.hidden.form)
			combo.hidden.form.submit();
		return;
	}
	igcmbo_setOpen(combo, false);
}

// The text of the row's DataTextField cell (matched by the header's text), else its first cell.
function igcmbo_rowText(combo, row)
{
	var cells = row.getElementsByTagName("td"), column = 0, field = combo.props[13];
	var headers = combo.container.getElementsByTagName("th");
	for (var i = 0; i < headers.length; i++)
		if (igcmbo_text(headers[i]) == field)
			column = i;
	return column < cells.length ? igcmbo_text(cells[column]) : igcmbo_text(cells[0]);
}

function igcmbo_text(element)
{
	return (element.textContent || element.innerText || "").replace(/^\s+|\s+$/g, "");
}

function igcmbo_onmousedown(evt, name)
{
	var combo = igcmbo_combos[name];
	if (combo)
		igcmbo_setOpen(combo, !igcmbo_isOpen(combo));
}

// Escape closes the drop-down; other keys are left to the box.
function igcmbo_editkeydown(evt, name)
{
	var combo = igcmbo_combos[name];
	if (combo && evt.keyCode == 27)
		igcmbo_setOpen(combo, false);
}

function igcmbo_onmouseup(evt, name) {}
function igcmbo_ondblclick(evt, name) {}
function igcmbo_onmouseout(evt, name) {}
function igcmbo_onfocus(evt, name) {}
function igcmbo_editkeyup(evt, name) {}
function igcmbo_onblur(evt, name) {}
