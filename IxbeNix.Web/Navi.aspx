<%@ Page Language="C#" Inherits="Navi" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <link rel="stylesheet" href="Styles/site.css" />
    <script src="Scripts/site.js"></script>
</head>
<body class="navi">
    <form id="form1" runat="server">
        <a href="Home<%= HomeCol %>.aspx" target="_top">Devices</a>
        <a href="DeviceInfo.aspx" target="_top">Device list</a>
        <a href="Reports.aspx" target="_top">Reports</a>
        <a class="admin" href="Download.aspx?HomeCol=<%= HomeCol %>" target="_top">Upload firmware</a>
        <a class="admin" href="Configure.aspx" target="_top">Configure</a>
        User: <asp:Label ID="usrnameid" runat="server" />
        <a href="logout.aspx" target="_top">Log out</a>
    </form>
</body>
</html>
