// Control declarations of Home3.aspx.
public partial class Home3
{
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.Timer Timer1;
    protected global::System.Web.UI.WebControls.Table Table1;
    protected global::System.Web.UI.WebControls.TableRow col_tr;
    protected global::System.Web.UI.WebControls.TableRow mv_tr;
    protected global::System.Web.UI.WebControls.Label onlineid;
    protected global::System.Web.UI.WebControls.Label offlineid;
    protected global::System.Web.UI.WebControls.Label contrlid;
    protected global::System.Web.UI.WebControls.DropDownList multi_group;
    protected global::System.Web.UI.WebControls.DropDownList multi_usr;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton selectid;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton sound_btn;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton view_hide_btn;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton batchupid;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton upfirmdi;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl newver;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden bgcstatus;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden playORpause;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden listcolid;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden loginright;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden upgradebtn;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden upgradestatus;
}
