// The grid's client script. The server writes each grid as a table and calls igGrid_init; the
// page's script then works with rows (the <tr> elements of the table body):
//   igGrid_find(id)               the grid object of the grid whose ClientID is id
//   igGrid_activeRow(id)          the row the user last clicked (or added), or null
//   igGrid_getValue(row, key)     the text of the row's cell under the column with that key
//   igGrid_setValue(row, key, v)  sets that cell (null for no value)
//   igGrid_addRow(id)             appends an empty row, makes it active and returns it
//   igGrid_deleteRow(row)         removes the row
//   igGrid_page(id, n)            shows page n (posts back)
// Every change is written at once, as a list of <StateChange Type Level Value> entries, into the
// grid's hidden field, which the server applies on the next post-back.
var igGrid_grids = {};

function igGrid_init(id, fieldName, uniqueId, keys, selectedCss, events) {
	var table = document.getElementById(id + "_main");
	var grid = { id: id, field: document.getElementsByName(fieldName)[0], uniqueId: uniqueId, keys: keys,
		table: table, body: table.tBodies[0], selectedCss: selectedCss, events: events, changes: [], activeRow: null };
	igGrid_grids[id] = grid;
	table.igGrid = grid;
	table.onclick = function (e) {
		var node = (e || window.event).target;
		while (node && node.tagName != "TR") node = node.parentNode;
		if (node && node.parentNode == grid.body) igGrid_activate(grid, node);
		var box = (e || window.event).target;
		if (box.tagName == "INPUT" && box.type == "checkbox" && node && node.parentNode == grid.body)
			igGrid_change(grid, "ChangedCells", node.sectionRowIndex + "_" + box.parentNode.cellIndex, box.checked ? "true" : "false");
	};
	return grid;
}

function igGrid_find(id) { return igGrid_grids[id] || null; }

function igGrid_gridOf(row) {
	return row.parentNode.parentNode.igGrid;
}

function igGrid_activeRow(id) { var grid = igGrid_find(id); return grid ? grid.activeRow : null; }

function igGrid_activate(grid, row) {
	if (grid.activeRow) grid.activeRow.style.cssText = grid.activeRow.igCss;
	grid.activeRow = row;
	if (row) {
		row.igCss = row.style.cssText;
		row.style.cssText = row.igCss + ";" + grid.selectedCss;
		var handler = grid.events.AfterRowActivateHandler;
		if (handler && window[handler]) window[handler](grid.id, row.id);
	}
}

function igGrid_column(grid, key) {
	for (var i = 0; i < grid.keys.length; i++)
		if (grid.keys[i].toLowerCase() == String(key).toLowerCase()) return i;
	return -1;
}

function igGrid_getValue(row, key) {
	var i = igGrid_column(igGrid_gridOf(row), key);
	if (i < 0) return null;
	var cell = row.cells[i], box = cell.getElementsByTagName("INPUT")[0];
	if (box) return box.checked ? "true" : "false";
	return cell.textContent !== undefined ? cell.textContent : cell.innerText;
}

function igGrid_setValue(row, key, value) {
	var grid = igGrid_gridOf(row), i = igGrid_column(grid, key);
	if (i < 0) return;
	var cell = row.cells[i], box = cell.getElementsByTagName("INPUT")[0];
	if (box) box.checked = value === true || String(value).toLowerCase() == "true";
	else if (cell.textContent !== undefined) cell.textContent = value == null ? "" : String(value);
	else cell.innerText = value == null ? "" : String(value);
	igGrid_change(grid, "ChangedCells", row.sectionRowIndex + "_" + i, value == null ? null : String(value));
}

function igGrid_addRow(id) {
	var grid = igGrid_find(id), row = grid.body.insertRow(grid.body.rows.length);
	var header = grid.table.tHead.rows[0];
	row.style.cssText = grid.body.rows.length > 1 ? grid.body.rows[0].igCss || grid.body.rows[0].style.cssText : "";
	for (var i = 0; i < grid.keys.length; i++) {
		var cell = row.insertCell(i);
		cell.style.display = header.cells[i].style.display;
	}
	igGrid_change(grid, "AddedRows", String(row.sectionRowIndex), "");
	igGrid_activate(grid, row);
	return row;
}

function igGrid_deleteRow(row) {
	var grid = igGrid_gridOf(row);
	if (grid.activeRow == row) grid.activeRow = null;
	igGrid_change(grid, "DeletedRows", String(row.sectionRowIndex), "");
	grid.body.deleteRow(row.sectionRowIndex);
}

function igGrid_page(id, page) {
	var grid = igGrid_find(id);
	igGrid_change(grid, "PageChanged", "", String(page));
	__doPostBack(grid.uniqueId, "");
}

// Records a change and rewrites the hidden field: the list is escaped as a whole, and a cell
// value once more inside it ("%01" stands for no value), as the server decodes them.
function igGrid_change(grid, type, level, value) {
	grid.changes.push({ type: type, level: level, value: type == "ChangedCells" ? (value == null ? "%01" : encodeURIComponent(value)) : value });
	var xml = "";
	for (var i = 0; i < grid.changes.length; i++) {
		var c = grid.changes[i];
		xml += "<StateChange Type=\"" + c.type + "\" Level=\"" + c.level + "\" Value=\"" + c.value + "\"></StateChange>";
	}
	grid.field.value = encodeURIComponent(xml);
}
