// Control declarations of Download.aspx.
public partial class Download
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl titleInfo;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trtype;
    protected global::System.Web.UI.WebControls.DropDownList typelist;
    protected global::System.Web.UI.WebControls.Label typelbl;
    protected global::System.Web.UI.WebControls.Label firmverid;
    protected global::System.Web.UI.WebControls.FileUpload MyFileUpload;
    protected global::System.Web.UI.WebControls.Label nametxt;
    protected global::System.Web.UI.WebControls.Button downbtnid;
    protected global::System.Web.UI.WebControls.Button cancelbtnid;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden downmsgid;
}
