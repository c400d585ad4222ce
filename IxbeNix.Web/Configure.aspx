<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <title>MSM - Configure</title>
    <link rel="stylesheet" href="Styles/site.css" />
</head>
<body>
    <iframe class="navi" src="Navi.aspx"></iframe>
    <div class="page">
        <h3>Configure</h3>
        <% if (Request.QueryString["audio"] == "success") { %><p>The alarm sound has been changed.</p><% } %>
        <a href="Download.aspx?Config=1">Upload an alarm sound</a>
    </div>
</body>
</html>
