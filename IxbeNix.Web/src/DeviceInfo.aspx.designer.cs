// Control declarations of DeviceInfo.aspx.
public partial class DeviceInfo
{
    protected global::System.Web.UI.WebControls.Table Table1;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton ret_btn;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton selectbtn;
}
