<%@ Application Language="C#" %>
<script runat="server">
    // .NET also puts the cookie of a newly started session into Request.Cookies, where the pages read
    // ASP.NET_SessionId to find the visitor's session row; Mono's System.Web does not, so it is added here.
    void Application_PostAcquireRequestState(object sender, EventArgs e)
    {
        if (Context.Session != null && Request.Cookies["ASP.NET_SessionId"] == null)
            Request.Cookies.Add(new HttpCookie("ASP.NET_SessionId", Context.Session.SessionID));
    }
</script>
