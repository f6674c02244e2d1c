// WebCombo client script: opens and closes the drop-down grid, shows the picked row's text in the
// box and posts the pick back in the combo's hidden field as "rowIndex|displayText". The rows are
// those of the grid's client object (ig_WebGrid.js), read through igGrid_getValue.
// igcmbo_<name>_Props (written by RenderDHTMLCombo): [13] DataTextField, [21] selected index.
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
	combo.rows = combo.container.getElementsByTagName("table")[0].igGrid.body.rows;
	for (var i = 0; i < combo.rows.length; i++)
		combo.rows[i].onclick = igcmbo_rowClick(combo, i);
	igcmbo_combos[name] = combo;
	igcmbo_fire(combo, 0);
	return combo;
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

// The text of the row's DataTextField cell, else of its first cell.
function igcmbo_rowText(combo, row)
{
	var text = combo.props[13] ? igGrid_getValue(row, combo.props[13]) : null;
	if (text == null)
		text = row.cells[0].textContent || row.cells[0].innerText;
	return text.replace(/^\s+|\s+$/g, "");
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
