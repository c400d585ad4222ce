<%@ Page Language="C#" Inherits="Snapshot" %>
<!DOCTYPE html>
<html>
<head>
    <title>MSM - Snapshot</title>
    <link rel="stylesheet" href="Styles/site.css" />
</head>
<body>
    <iframe class="navi" src="Navi.aspx"></iframe>
    <div class="page">
        <h3>Snapshot</h3>
        <p>Snapshot of the chosen device.</p>
    </div>
</body>
</html>
