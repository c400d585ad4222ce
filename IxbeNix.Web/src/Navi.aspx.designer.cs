// Control declarations of Navi.aspx.
public partial class Navi
{
    protected global::System.Web.UI.WebControls.Label usrnameid;
}
