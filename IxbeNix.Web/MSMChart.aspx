<%@ Page Language="C#" Inherits="MSMChart" %>
<!DOCTYPE html>
<html>
<head>
    <title>MSM - Charts</title>
    <link rel="stylesheet" href="Styles/site.css" />
</head>
<body>
    <iframe class="navi" src="Navi.aspx"></iframe>
    <div class="page">
        <h3>Charts</h3>
        <p>Charts of the chosen device.</p>
    </div>
</body>
</html>
