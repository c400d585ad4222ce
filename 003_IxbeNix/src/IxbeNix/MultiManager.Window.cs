namespace IxbeNix
{
    // The multi-client manager's window, only as far as the build needs it: the controls that the
    // code uses, the constructor that MainForm calls, and the rows the window builds at run time.
    public partial class MultiManager : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBoxSiteIDDemo1;
        private System.Windows.Forms.TextBox textBoxMacAddressDemo1;
        private System.Windows.Forms.TextBox textBoxNLGroupNameDemo1;
        private System.Windows.Forms.CheckBox checkBoxEnterToUserDemo1;
        private System.Windows.Forms.Panel panelNLList1;
        private System.Windows.Forms.TextBox textBoxSiteIDDemo2;
        private System.Windows.Forms.TextBox textBoxMacAddressDemo2;
        private System.Windows.Forms.TextBox textBoxNLGroupNameDemo2;
        private System.Windows.Forms.CheckBox checkBoxEnterToUserDemo2;
        private System.Windows.Forms.Panel panelNLList2;
        private System.Windows.Forms.TextBox textBoxSiteIDDemo3;
        private System.Windows.Forms.TextBox textBoxMacAddressDemo3;
        private System.Windows.Forms.TextBox textBoxNLGroupNameDemo3;
        private System.Windows.Forms.CheckBox checkBoxEnterToUserDemo3;
        private System.Windows.Forms.Panel panelNLList3;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo1;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo1;
        private System.Windows.Forms.Panel panelGroupList1;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo2;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo2;
        private System.Windows.Forms.Panel panelGroupList2;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo3;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo3;
        private System.Windows.Forms.Panel panelGroupList3;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo4;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo4;
        private System.Windows.Forms.Panel panelGroupList4;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo5;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo5;
        private System.Windows.Forms.Panel panelGroupList5;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo6;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo6;
        private System.Windows.Forms.Panel panelGroupList6;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo7;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo7;
        private System.Windows.Forms.Panel panelGroupList7;
        private System.Windows.Forms.Button buttonAddUnGroupDevice;
        private System.Windows.Forms.Button buttonClearAll;
        private System.Windows.Forms.Button buttonImportExcel;
        private System.Windows.Forms.Button buttonSelectAll;
        private System.Windows.Forms.Button buttonUserSubmit;
        private System.Windows.Forms.CheckBox checkBoxUserUnlimit;
        private System.Windows.Forms.ComboBox comboBoxShowPage;
        private System.Windows.Forms.ComboBox comboBoxSortBy;
        private System.Windows.Forms.ComboBox comboBoxViewGroupID;
        private System.Windows.Forms.TextBox textBoxDisplayNLDeviceByGroupID;
        private System.Windows.Forms.TextBox textBoxLimitNum;
        private System.Windows.Forms.TextBox textBoxUserGroupSum;
        private System.Windows.Forms.TextBox textBoxUserNLSum;
        private System.Windows.Forms.TextBox[] gtextSiteID;
        private System.Windows.Forms.TextBox[] gtextNLGroupName;
        private string[] gUnSetting_GroupName = new string[1024];
        private int gshowpage;

        public MultiManager(MainForm parent)
        {
            returnParant = parent;
        }

        private void Reinit_demo()
        {
        }
    }
}
