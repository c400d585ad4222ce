// Client script of the site's pages: the message box, the navigation header and the dashboard actions.
var $ = window.$ || {};
$.MsgBox = {
    Alert: function (title, text) {
        var box = document.createElement('div');
        box.className = 'msgbox';
        box.innerHTML = '<div class="msgbox-title"></div><div class="msgbox-text"></div><input type="button" value="OK" />';
        box.firstChild.textContent = title;
        box.childNodes[1].textContent = text;
        box.lastChild.onclick = function () { box.parentNode.removeChild(box); };
        (document.body || document.documentElement).appendChild(box);
    }
};

// Navigation header: hides the items for administrators only.
function hideConfig() {
    var items = document.querySelectorAll('.admin');
    for (var i = 0; i < items.length; i++) items[i].style.display = 'none';
}

// ---- Dashboard (Home1/2/3.aspx, all run by Home3's code) ----
function homePage() {
    var page = location.pathname.split('/').pop();
    return /^home[123]\.aspx$/i.test(page) ? page : 'Home3.aspx';
}

function field(id) {
    var e = document.getElementById(id);
    return e ? e.value : '';
}

// Sends one dashboard event; then runs done with the answer, or shows the dashboard again.
function sendEvent(query, done) {
    var request = new XMLHttpRequest();
    request.open('GET', homePage() + '?' + query, true);
    request.onload = function () {
        if (done) done(request.responseText);
        else location.href = homePage();
    };
    request.send();
}

function deviceMac(e) {
    while (e && !e.getAttribute('curMAC')) e = e.parentElement;
    return e ? e.getAttribute('curMAC') : '';
}

function needsRight() {
    if (field('loginright') == 'guest') {
        $.MsgBox.Alert('Tips', 'A guest user cannot do this.');
        return false;
    }
    return true;
}

function dispalySwitchAccount(show, homeCol) {
    var account = document.getElementById('switch_account');
    if (account) account.style.display = show ? '' : 'none';
    if (homeCol > 0 && homePage().toLowerCase() != 'home' + homeCol + '.aspx')
        location.href = 'Home' + homeCol + '.aspx';
}

function changeGroup(list) { sendEvent('ChangeGroupEvent=' + encodeURIComponent(list.value)); }
function changeAccount(list) { location.href = homePage() + '?curAccount=' + encodeURIComponent(list.value); }
function selectAll(button) { if (needsRight()) sendEvent('SelectEvent=' + (button.value == 'SELECT ALL' ? 'Yes' : 'No')); }
function rightEvent(query) { if (needsRight()) sendEvent(query); }

function batchUpgrade() {
    if (!needsRight()) return;
    if (field('upgradebtn') == '1' || field('upgradestatus') == '1')
        $.MsgBox.Alert('Tips', 'Upload a firmware file first, and wait for the pending upgrades to finish.');
    else
        sendEvent('batchUpgradeEvent=1');
}

function uploadFirmware() {
    if (needsRight()) location.href = 'Download.aspx?HomeCol=' + homePage().charAt(4);
}

// Asks the service to fetch the newer firmware that a version label offers.
function downloadFirmware(label) {
    if (!needsRight()) return;
    if (/clound-download\b/.test(label.className))
        $.MsgBox.Alert('Tips', 'The firmware has been downloaded, please select the devices to batch upgrade.');
    else
        sendEvent('curVer=' + encodeURIComponent(label.getAttribute('deviceVerInfo')) + '&curVerType=1&deviceType=' +
            encodeURIComponent(label.getAttribute('deviceType')));
}

// Opens the device's own web page from the address the dashboard hands back.
function openDevice(link) {
    sendEvent('linkEvent=' + encodeURIComponent(deviceMac(link)), function (text) {
        var parts = text.split('[$%&*#]')[0].split('$');
        if (parts.length < 4) return;
        var host = parts[1].indexOf(':') >= 0 ? '[' + parts[1] + ']' : parts[1];
        window.open(parts[0] + '://' + host + ':' + parts[2] + '/?salt=' + parts[3], link.getAttribute('linkTarget') || '_blank');
    });
}

// Lays the devices out one or two to a line on Home1 and Home2 (Home3's code places three to a line).
function reflow(perLine) {
    var table = document.getElementById('Table1');
    if (!table || perLine >= 3) return;
    var rows = table.rows, groups = [];
    for (var r = 2; r < rows.length; r++)
        for (var g = 0; g < 3; g++) {
            var cells = Array.prototype.slice.call(rows[r].cells, g * 7, g * 7 + 6);
            if (cells.length && cells.some(function (c) { return c.children.length; })) groups.push(cells);
        }
    for (r = rows.length - 1; r >= 2; r--) rows[r].parentNode.removeChild(rows[r]);
    for (var h = 0; h < 2; h++)
        while (rows[h].cells.length > perLine * 7 - 1) rows[h].deleteCell(-1);
    for (var i = 0; i < groups.length; i += perLine) {
        var tr = table.tBodies[0].insertRow(-1);
        for (var k = 0; k < perLine && i + k < groups.length; k++) {
            if (k > 0) tr.insertCell(-1).className = 'border';
            groups[i + k].forEach(function (c) { tr.appendChild(c); });
        }
    }
}

// Wires the dashboard's controls after each refresh.
function initAction() {
    var table = document.getElementById('Table1');
    if (!table) return;
    var rows = table.rows;
    for (var r = rows.length - 1; r >= 2; r--)
        if (!rows[r].querySelector('input, a, img, span')) rows[r].style.display = 'none';
    reflow(parseInt(homePage().charAt(4), 10));

    Array.prototype.forEach.call(table.querySelectorAll('input[type=checkbox]'), function (box) {
        box.onclick = function (e) {
            e.stopPropagation();
            sendEvent('checkboxEvent=' + encodeURIComponent(deviceMac(box)) + '&checkedStatus=' + box.checked, function () { });
        };
    });
    Array.prototype.forEach.call(table.querySelectorAll('a[curMAC]'), function (link) {
        link.onclick = function (e) { e.stopPropagation(); openDevice(link); return false; };
    });
    Array.prototype.forEach.call(table.querySelectorAll('input[type=submit]'), function (button) {
        button.onclick = function (e) {
            e.stopPropagation();
            if (button.value == 'Analyze')
                sendEvent('analyzeEvent=' + encodeURIComponent(deviceMac(button)), function (text) {
                    if (text.indexOf('analyzeEventFailure') == 0) $.MsgBox.Alert('Tips', 'The device has no data to analyze yet.');
                    else location.href = 'Analysis.aspx';
                });
            else
                sendEvent('acknowledgeEvent=' + encodeURIComponent(deviceMac(button)));
            return false;
        };
    });
    Array.prototype.forEach.call(table.querySelectorAll('.pointer[curMAC]'), function (cell) {
        cell.onclick = function () { sendEvent('acknowledgeEvent=' + encodeURIComponent(deviceMac(cell))); };
    });
    Array.prototype.forEach.call(table.querySelectorAll('input.sort-btn'), function (header) {
        header.readOnly = true;
        header.onclick = function () {
            var columns = { 'NL Board Address IP': 'wan_ip', 'Site ID': 'site_id', 'Group Name': 'group_name', 'Status': 'status' };
            sendEvent('SortEvent=' + columns[header.value]);
        };
    });
    // Dragging one column title onto another swaps the two columns.
    Array.prototype.forEach.call(table.querySelectorAll('input.ele'), function (header) {
        header.readOnly = true;
        header.ondragstart = function (e) { e.dataTransfer.setData('text', header.value); };
        header.ondragover = function (e) { e.preventDefault(); };
        header.ondrop = function (e) {
            e.preventDefault();
            var moved = e.dataTransfer.getData('text'), names = [];
            Array.prototype.forEach.call(table.querySelectorAll('input.col1'), function (h) { names.push(h.value); });
            var from = names.indexOf(moved), to = names.indexOf(header.value);
            if (from < 0 || to < 0 || from == to) return;
            names[from] = header.value;
            names[to] = moved;
            sendEvent('colSortableName=' + encodeURIComponent(names.join('$') + '$'));
        };
    });
    var alarm = document.getElementById('alarm');
    if (alarm) {
        if (field('playORpause') == '1') { var playing = alarm.play(); if (playing) playing.catch(function () { }); }
        else alarm.pause();
    }
}
