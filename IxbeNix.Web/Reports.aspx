<%@ Page Language="C#" Inherits="Reports" %>
<!DOCTYPE html>
<html>
<head>
    <title>MSM - Reports</title>
    <link rel="stylesheet" href="Styles/site.css" />
</head>
<body>
    <iframe class="navi" src="Navi.aspx"></iframe>
    <div class="page">
        <h3>Reports</h3>
        <p><a href="Analysis.aspx">Device data and reports</a></p>
        <p><a href="Statistics.aspx">Statistics</a></p>
        <p><a href="Snapshot.aspx">Snapshot</a></p>
        <p><a href="MSMChart.aspx">Charts</a></p>
        <p><a href="CriticalEvents.aspx">Critical events</a></p>
    </div>
</body>
</html>
