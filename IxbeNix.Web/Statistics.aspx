<%@ Page Language="C#" Inherits="Statistics" %>
<!DOCTYPE html>
<html>
<head>
    <title>MSM - Statistics</title>
    <link rel="stylesheet" href="Styles/site.css" />
</head>
<body>
    <iframe class="navi" src="Navi.aspx"></iframe>
    <div class="page">
        <h3>Statistics</h3>
        <p>Statistics of the chosen device.</p>
    </div>
</body>
</html>
