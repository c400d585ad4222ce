// Control declarations of Default.aspx.
public partial class Default
{
    protected global::System.Web.UI.WebControls.TextBox username;
    protected global::System.Web.UI.WebControls.TextBox password;
    protected global::System.Web.UI.WebControls.Button login;
    protected global::System.Web.UI.WebControls.Label message;
}
