<%@ Page Language="C#" Inherits="Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>MSM - Log in</title>
    <link rel="stylesheet" href="Styles/site.css" />
</head>
<body>
    <form id="form1" runat="server" class="login">
        <h2>MSM</h2>
        User name <asp:TextBox ID="username" runat="server" />
        Password <asp:TextBox ID="password" runat="server" TextMode="Password" />
        <asp:Button ID="login" runat="server" Text="Log in" OnClick="login_Click" />
        <p><asp:Label ID="message" runat="server" CssClass="message" /></p>
    </form>
</body>
</html>
