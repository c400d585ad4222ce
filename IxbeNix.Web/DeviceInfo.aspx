<%@ Page Language="C#" Inherits="DeviceInfo" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>MSM - Device list</title>
    <link rel="stylesheet" href="Styles/site.css" />
    <script src="Scripts/site.js"></script>
</head>
<body>
    <iframe class="navi" src="Navi.aspx"></iframe>
    <form id="form1" runat="server" class="page">
        <div class="toolbar">
            <input type="button" id="ret_btn" runat="server" value="BACK" onclick="location.href = 'Home' + (this.getAttribute('HomeCol') || '2') + '.aspx'" />
            <input type="button" id="selectbtn" runat="server" value="Clear All" onclick="location.href = 'DeviceInfo.aspx?SelectEvent=' + (this.value == 'Clear All' ? 'No' : 'Yes')" />
            <input type="button" value="EXPORT" onclick="exportDevices()" />
        </div>
        <div class="toolbar" id="columns">
            Columns:
            <label><input type="checkbox" id="pram0" checked="checked" />IP Address</label>
            <label><input type="checkbox" id="pram1" checked="checked" />Port</label>
            <label><input type="checkbox" id="pram2" checked="checked" />MAC Address</label>
            <label><input type="checkbox" id="pram3" checked="checked" />Firmware Version</label>
            <label><input type="checkbox" id="pram4" checked="checked" />Site ID</label>
            <label><input type="checkbox" id="pram5" checked="checked" />Group Name</label>
        </div>
        <asp:Table ID="Table1" runat="server" CssClass="devices" />
    </form>
    <script>
        // Asks for the chosen columns of the ticked devices as MSM-Connected-Devices-List.xlsx.
        function exportDevices() {
            var query = 'exportEvent=1';
            for (var i = 0; i < 6; i++)
                if (document.getElementById('pram' + i).checked) query += '&pram' + i + '=1';
            Array.prototype.forEach.call(document.querySelectorAll('#Table1 input[type=checkbox]'), function (box) {
                if (box.checked) query += '&js_' + box.id + '=1';
            });
            location.href = 'DeviceInfo.aspx?' + query;
        }
    </script>
</body>
</html>
