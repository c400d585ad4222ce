<%@ Page Language="C#" Inherits="CriticalEvents" %>
<!DOCTYPE html>
<html>
<head>
    <title>MSM - Critical events</title>
    <link rel="stylesheet" href="Styles/site.css" />
</head>
<body>
    <iframe class="navi" src="Navi.aspx"></iframe>
    <div class="page">
        <h3>Critical events</h3>
        <a href="CriticalEvents.aspx?epxortevents=1">Export the critical events (CRITICAL_EVENTS.pdf)</a>
    </div>
</body>
</html>
