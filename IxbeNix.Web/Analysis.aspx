<%@ Page Language="C#" Inherits="Analysis" %>
<!DOCTYPE html>
<html>
<head>
    <title>MSM - Analysis</title>
    <link rel="stylesheet" href="Styles/site.css" />
    <script src="Scripts/site.js"></script>
</head>
<body>
    <iframe class="navi" src="Navi.aspx"></iframe>
    <div class="page">
        <h3>Device data</h3>
        <p>
            From <input type="text" id="startDatetime" value="<%: HttpUtility.UrlDecode(Request.Cookies["startdatetime"] != null ? Request.Cookies["startdatetime"].Value : "") %>" />
            to <input type="text" id="endDatetime" value="<%: HttpUtility.UrlDecode(Request.Cookies["endatetime"] != null ? Request.Cookies["endatetime"].Value : "") %>" />
            (MM-dd-yyyy HH:mm:ss)
        </p>
        <p>
            <label><input type="checkbox" name="viewDev" value="1" checked="checked" />Controller</label>
            <label><input type="checkbox" name="viewDev" value="510" />Power supplies</label>
            <label><input type="checkbox" name="viewDev" value="2147483136" />Output modules</label>
        </p>
        <div class="toolbar">
            <input type="button" value="EXPORT DATA" onclick="exportData()" />
            <input type="button" value="PDF REPORT" onclick="var r = timeRange(); if (r) location.href = 'Report.aspx?' + r;" />
            <input type="button" value="ANALYSIS CHARTS" onclick="location.href = 'Analysis.aspx?exportCharts=1'" />
        </div>
    </div>
    <script>
        function timeRange() {
            var start = document.getElementById('startDatetime').value, end = document.getElementById('endDatetime').value;
            if (!start || !end) {
                $.MsgBox.Alert('Tips', 'Please enter the start and the end of the time range.');
                return null;
            }
            return 'startDatetime=' + encodeURIComponent(start) + '&endDatetime=' + encodeURIComponent(end);
        }
        // Writes PDFs/MSM-Data.xlsx through ExportDataExcel.aspx, then fetches it through Data.aspx.
        function exportData() {
            var range = timeRange();
            if (!range) return;
            var devices = 0;
            Array.prototype.forEach.call(document.querySelectorAll('input[name=viewDev]:checked'), function (box) { devices += parseInt(box.value, 10); });
            var request = new XMLHttpRequest();
            request.open('GET', 'ExportDataExcel.aspx?viewDev=' + devices + '&' + range, true);
            request.onload = function () {
                if (request.responseURL.indexOf('ExportDataExcel.aspx') < 0) location.href = request.responseURL;
                else location.href = 'Data.aspx?exportDataEvent=MSM-Data.xlsx';
            };
            request.send();
        }
    </script>
</body>
</html>
