using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxbeNix
{
    public partial class MultiManager : System.Windows.Forms.Form
	{

        internal void Refresh_Group_Combox_FromSql()
		{
			try
			{
				int Gap = 0;
				Reinit_demo();
				for (int i = 0; i <= gGroupSum - 1; i++)
				{
					if ((gcomboxGroupName[i] != null)) {
						gcomboxGroupName[i].Parent = null;
						
					}

					if ((gtextGroupIDCheckBox[i] != null)) {
						gtextGroupIDCheckBox[i].Parent = null;
						
					}
				}
				if (gNLSum > 0)
				{
					if (gNLSum % 3 == 0)
					{
						Gap = Convert.ToInt32(gNLSum / 3);
						textBoxSiteIDDemo1.Location = new System.Drawing.Point(textBoxSiteIDDemo1.Location.X, textBoxSiteIDDemo1.Location.Y - Gap * (textBoxSiteIDDemo1.Size.Height + 5));
						textBoxMacAddressDemo1.Location = new System.Drawing.Point(textBoxMacAddressDemo1.Location.X, textBoxMacAddressDemo1.Location.Y - Gap * (textBoxMacAddressDemo1.Size.Height + 5));
						textBoxNLGroupNameDemo1.Location = new System.Drawing.Point(textBoxNLGroupNameDemo1.Location.X, textBoxNLGroupNameDemo1.Location.Y - Gap * (textBoxNLGroupNameDemo1.Size.Height + 5));
						checkBoxEnterToUserDemo1.Location = new System.Drawing.Point(checkBoxEnterToUserDemo1.Location.X, checkBoxEnterToUserDemo1.Location.Y - Gap * (textBoxSiteIDDemo1.Size.Height + 5));
						panelNLList1.Size = new System.Drawing.Size(panelNLList1.Size.Width, panelNLList1.Size.Height - Gap * (textBoxSiteIDDemo1.Size.Height + 5));
						textBoxSiteIDDemo2.Location = new System.Drawing.Point(textBoxSiteIDDemo2.Location.X, textBoxSiteIDDemo2.Location.Y - Gap * (textBoxSiteIDDemo2.Size.Height + 5));
						textBoxMacAddressDemo2.Location = new System.Drawing.Point(textBoxMacAddressDemo2.Location.X, textBoxMacAddressDemo2.Location.Y - Gap * (textBoxMacAddressDemo2.Size.Height + 5));
						textBoxNLGroupNameDemo2.Location = new System.Drawing.Point(textBoxNLGroupNameDemo2.Location.X, textBoxNLGroupNameDemo2.Location.Y - Gap * (textBoxNLGroupNameDemo2.Size.Height + 5));
						checkBoxEnterToUserDemo2.Location = new System.Drawing.Point(checkBoxEnterToUserDemo2.Location.X, checkBoxEnterToUserDemo2.Location.Y - Gap * (textBoxSiteIDDemo2.Size.Height + 5));
						panelNLList2.Size = new System.Drawing.Size(panelNLList2.Size.Width, panelNLList2.Size.Height - Gap * (textBoxSiteIDDemo2.Size.Height + 5));
						textBoxSiteIDDemo3.Location = new System.Drawing.Point(textBoxSiteIDDemo3.Location.X, textBoxSiteIDDemo3.Location.Y - Gap * (textBoxSiteIDDemo3.Size.Height + 5));
						textBoxMacAddressDemo3.Location = new System.Drawing.Point(textBoxMacAddressDemo3.Location.X, textBoxMacAddressDemo3.Location.Y - Gap * (textBoxMacAddressDemo3.Size.Height + 5));
						textBoxNLGroupNameDemo3.Location = new System.Drawing.Point(textBoxNLGroupNameDemo3.Location.X, textBoxNLGroupNameDemo3.Location.Y - Gap * (textBoxNLGroupNameDemo3.Size.Height + 5));
						checkBoxEnterToUserDemo3.Location = new System.Drawing.Point(checkBoxEnterToUserDemo3.Location.X, checkBoxEnterToUserDemo3.Location.Y - Gap * (textBoxSiteIDDemo3.Size.Height + 5));
						panelNLList3.Size = new System.Drawing.Size(panelNLList3.Size.Width, panelNLList3.Size.Height - Gap * (textBoxSiteIDDemo3.Size.Height + 5));
					}

					if (gNLSum % 3 == 1)
					{
						Gap = Convert.ToInt32(gNLSum / 3) + 1;
						textBoxSiteIDDemo1.Location = new System.Drawing.Point(textBoxSiteIDDemo1.Location.X, textBoxSiteIDDemo1.Location.Y - Gap * (textBoxSiteIDDemo1.Size.Height + 5));
						textBoxMacAddressDemo1.Location = new System.Drawing.Point(textBoxMacAddressDemo1.Location.X, textBoxMacAddressDemo1.Location.Y - Gap * (textBoxMacAddressDemo1.Size.Height + 5));
						textBoxNLGroupNameDemo1.Location = new System.Drawing.Point(textBoxNLGroupNameDemo1.Location.X, textBoxNLGroupNameDemo1.Location.Y - Gap * (textBoxNLGroupNameDemo1.Size.Height + 5));
						checkBoxEnterToUserDemo1.Location = new System.Drawing.Point(checkBoxEnterToUserDemo1.Location.X, checkBoxEnterToUserDemo1.Location.Y - Gap * (textBoxSiteIDDemo1.Size.Height + 5));
						panelNLList1.Size = new System.Drawing.Size(panelNLList1.Size.Width, panelNLList1.Size.Height - Gap * (textBoxSiteIDDemo1.Size.Height + 5));
						Gap -= 1;
						textBoxSiteIDDemo2.Location = new System.Drawing.Point(textBoxSiteIDDemo2.Location.X, textBoxSiteIDDemo2.Location.Y - Gap * (textBoxSiteIDDemo2.Size.Height + 5));
						textBoxMacAddressDemo2.Location = new System.Drawing.Point(textBoxMacAddressDemo2.Location.X, textBoxMacAddressDemo2.Location.Y - Gap * (textBoxMacAddressDemo2.Size.Height + 5));
						textBoxNLGroupNameDemo2.Location = new System.Drawing.Point(textBoxNLGroupNameDemo2.Location.X, textBoxNLGroupNameDemo2.Location.Y - Gap * (textBoxNLGroupNameDemo2.Size.Height + 5));
						checkBoxEnterToUserDemo2.Location = new System.Drawing.Point(checkBoxEnterToUserDemo2.Location.X, checkBoxEnterToUserDemo2.Location.Y - Gap * (textBoxSiteIDDemo2.Size.Height + 5));
						panelNLList2.Size = new System.Drawing.Size(panelNLList2.Size.Width, panelNLList2.Size.Height - Gap * (textBoxSiteIDDemo2.Size.Height + 5));
						textBoxSiteIDDemo3.Location = new System.Drawing.Point(textBoxSiteIDDemo3.Location.X, textBoxSiteIDDemo3.Location.Y - Gap * (textBoxSiteIDDemo3.Size.Height + 5));
						textBoxMacAddressDemo3.Location = new System.Drawing.Point(textBoxMacAddressDemo3.Location.X, textBoxMacAddressDemo3.Location.Y - Gap * (textBoxMacAddressDemo3.Size.Height + 5));
						textBoxNLGroupNameDemo3.Location = new System.Drawing.Point(textBoxNLGroupNameDemo3.Location.X, textBoxNLGroupNameDemo3.Location.Y - Gap * (textBoxNLGroupNameDemo3.Size.Height + 5));
						checkBoxEnterToUserDemo3.Location = new System.Drawing.Point(checkBoxEnterToUserDemo3.Location.X, checkBoxEnterToUserDemo3.Location.Y - Gap * (textBoxSiteIDDemo3.Size.Height + 5));
						panelNLList3.Size = new System.Drawing.Size(panelNLList3.Size.Width, panelNLList3.Size.Height - Gap * (textBoxSiteIDDemo3.Size.Height + 5));
					}

					if (gNLSum % 3 == 2)
					{
						Gap = Convert.ToInt32(gNLSum / 3) + 1;
						textBoxSiteIDDemo1.Location = new System.Drawing.Point(textBoxSiteIDDemo1.Location.X, textBoxSiteIDDemo1.Location.Y - Gap * (textBoxSiteIDDemo1.Size.Height + 5));
						textBoxMacAddressDemo1.Location = new System.Drawing.Point(textBoxMacAddressDemo1.Location.X, textBoxMacAddressDemo1.Location.Y - Gap * (textBoxMacAddressDemo1.Size.Height + 5));
						textBoxNLGroupNameDemo1.Location = new System.Drawing.Point(textBoxNLGroupNameDemo1.Location.X, textBoxNLGroupNameDemo1.Location.Y - Gap * (textBoxNLGroupNameDemo1.Size.Height + 5));
						checkBoxEnterToUserDemo1.Location = new System.Drawing.Point(checkBoxEnterToUserDemo1.Location.X, checkBoxEnterToUserDemo1.Location.Y - Gap * (textBoxSiteIDDemo1.Size.Height + 5));
						panelNLList1.Size = new System.Drawing.Size(panelNLList1.Size.Width, panelNLList1.Size.Height - Gap * (textBoxSiteIDDemo1.Size.Height + 5));
						textBoxSiteIDDemo2.Location = new System.Drawing.Point(textBoxSiteIDDemo2.Location.X, textBoxSiteIDDemo2.Location.Y - Gap * (textBoxSiteIDDemo2.Size.Height + 5));
						textBoxMacAddressDemo2.Location = new System.Drawing.Point(textBoxMacAddressDemo2.Location.X, textBoxMacAddressDemo2.Location.Y - Gap * (textBoxMacAddressDemo2.Size.Height + 5));
						textBoxNLGroupNameDemo2.Location = new System.Drawing.Point(textBoxNLGroupNameDemo2.Location.X, textBoxNLGroupNameDemo2.Location.Y - Gap * (textBoxNLGroupNameDemo2.Size.Height + 5));
						checkBoxEnterToUserDemo2.Location = new System.Drawing.Point(checkBoxEnterToUserDemo2.Location.X, checkBoxEnterToUserDemo2.Location.Y - Gap * (textBoxSiteIDDemo2.Size.Height + 5));
						panelNLList2.Size = new System.Drawing.Size(panelNLList2.Size.Width, panelNLList2.Size.Height - Gap * (textBoxSiteIDDemo2.Size.Height + 5));
						Gap -= 1;
						textBoxSiteIDDemo3.Location = new System.Drawing.Point(textBoxSiteIDDemo3.Location.X, textBoxSiteIDDemo3.Location.Y - Gap * (textBoxSiteIDDemo3.Size.Height + 5));
						textBoxMacAddressDemo3.Location = new System.Drawing.Point(textBoxMacAddressDemo3.Location.X, textBoxMacAddressDemo3.Location.Y - Gap * (textBoxMacAddressDemo3.Size.Height + 5));
						textBoxNLGroupNameDemo3.Location = new System.Drawing.Point(textBoxNLGroupNameDemo3.Location.X, textBoxNLGroupNameDemo3.Location.Y - Gap * (textBoxNLGroupNameDemo3.Size.Height + 5));
						checkBoxEnterToUserDemo3.Location = new System.Drawing.Point(checkBoxEnterToUserDemo3.Location.X, checkBoxEnterToUserDemo3.Location.Y - Gap * (textBoxSiteIDDemo3.Size.Height + 5));
						panelNLList3.Size = new System.Drawing.Size(panelNLList3.Size.Width, panelNLList3.Size.Height - Gap * (textBoxSiteIDDemo3.Size.Height + 5));
					}
				}

				for (int i = 0; i <= gNLSum - 1; i++)
				{
					if ((gtextSiteID[i] != null)) {
						gtextSiteID[i].Dispose();
						
					}

					if ((gtextMacAddress[i] != null)) {
						gtextMacAddress[i].Dispose();
						
					}

					if ((gtextNLGroupName[i] != null)) {
						gtextNLGroupName[i].Dispose();
						
					}

					if ((gtextNLCheckBox[i] != null)) {
						gtextNLCheckBox[i].Dispose();
						
					}
				}
				gNLSum = 0;
				try
				{
					int tmprow = 0;
					int tmprow2 = 0;
					int tmprow3 = 0;
					int MultiClientLimit = 0;
					int MacGroup1 = 0;
					int MacGroup2 = 0;
					int queryok = 0;
					bool checkok = false;
					bool ischange = true;
					string UserAccount = "";
					string[] GroupName = new string[1024];
					string[] siteid = new string[1024];
					string[] macadd = new string[1024];
					string[] conn = new string[1024];
					string[] gn = new string[1024];
					string[] tmpMacGroup1 = new string[1024];
					string[] tmpMacGroup2 = new string[1024];
					NL4StructClass[] nl4s = new NL4StructClass[1024];
					NL4StructClass[] nl4ms = new NL4StructClass[1024];
					List<GroupManageClass> gmclist = new List<GroupManageClass>();
					GroupManageClass[] gmc = new GroupManageClass[1024];
					for (int i = 0; i <= 1023; i++)
					{
						nl4s[i] = new NL4StructClass();
						nl4ms[i] = new NL4StructClass();
						siteid[i] = "";
						conn[i] = "";
						macadd[i] = "";
						GroupName[i] = "";
						tmpMacGroup1[i] = "";
						gmc[i] = new GroupManageClass();
						gn[i] = "";
						gUnSetting_GroupName[i] = "";
						tmpMacGroup2[i] = "";
					}

					UserAccount = comboBoxUserName.Text;
					MultiClientClass mc = new MultiClientClass();
					mc.UserName = UserAccount;
					var db = new DatabaseOperationClass();
					db.createDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
					db.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
					try
					{
						//連線到MySQL BEGIN
						queryok = db.queryMultiClientData(mc.UserName, ref mc);
						tmprow = db.queryNL4Data("group_name", "asc", ref nl4s);
						if (comboBoxSortBy.SelectedIndex == 1)
						{
							tmprow2 = db.queryNL4Data("site_id", "desc", ref nl4ms);
						}
						else if (comboBoxSortBy.SelectedIndex == 2)
						{
							tmprow2 = db.queryNL4Data("group_name", "asc", ref nl4ms);
						}
						else if (comboBoxSortBy.SelectedIndex == 3)
						{
							tmprow2 = db.queryNL4Data("group_name", "desc", ref nl4ms);
						}
						else
						{
							tmprow2 = db.queryNL4Data("site_id", "asc", ref nl4ms);
						}
						tmprow3 = db.queryGroupManage("admin", ref gmclist);
					}
					catch (Exception Exception1)
					{
						MessageBox.Show(Exception1.Message);
					}
					db.closeDatabase(); //連線到MySQL END
					if (queryok > 0)
					{
						MultiClientLimit = mc.SelectType;
						if (mc.Mac_Group1.Length > 0)
						{
							string[] tmp = mc.Mac_Group1.Split(',');
							MacGroup1 = tmp.Length;
							for (int i = 0; i <= MacGroup1 - 1; i++)
							{
								tmpMacGroup1[i] = tmp[i];
							}
						}

						if (mc.Mac_Group2.Length > 0)
						{
							string[] tmp = mc.Mac_Group2.Split(',');
							MacGroup2 = tmp.Length;
							for (int i = 0; i <= MacGroup2 - 1; i++)
							{
								tmpMacGroup2[i] = tmp[i];
							}
						}
					}

					if (tmprow3 > 0)
					{
						for (int j = 0; j <= gGroupSum - 1; j++)
						{
							for (int i = 0; i <= tmprow3 - 1; i++)
							{
								if (gmclist[i].ID == j + 1)
								{
									gn[j] = gmclist[i].Name;
									break;
								}
							}
						}
					}

					if (tmprow > 0)
					{
						bool findok = false;
						int TmpCount = 0;
						for (int i = 0; i <= tmprow - 1; i++)
						{
							if (nl4s[i].GroupName.Length > 0)
							{
								findok = false;
								if (tmprow3 > 0)
								{
									for (int k = 0; k <= tmprow3 - 1; k++)
									{
										if (gmclist[k].Name == nl4s[i].GroupName)
										{
											findok = true;
											break;
										}
									}
								}

								for (int k = 0; k <= TmpCount - 1; k++)
								{
									if (gUnSetting_GroupName[k] == nl4s[i].GroupName)
									{
										findok = true;
										break;
									}
								}

								if (!findok)
								{
									gUnSetting_GroupName[TmpCount++] = nl4s[i].GroupName;
								}
							}
						}
					}


					for (int i = 0; i <= gGroupSum - 1; i++)
					{
						if (gn[i].Length == 0)
						{
							for (int k = 0; k <= gUnSetting_GroupName.Length - 1; k++)
							{
								if (gUnSetting_GroupName[k].Length > 0)
								{
									gn[i] = gUnSetting_GroupName[k];
									gUnSetting_GroupName[k] = "";
									break;
								}
							}
						}
					}
					if (MultiClientLimit == 9999)
					{
						if (tmprow > 0)
						{
							MacGroup1 = tmprow;
							for (int j = 0; j <= MacGroup1 - 1; j++)
							{
								tmpMacGroup1[j] = nl4s[j].MAC_Address;
							}
						}
						checkBoxUserUnlimit.Checked = true;
						textBoxUserNLSum.Text = MultiClientLimit.ToString();
						textBoxUserGroupSum.Text = gGroupSum.ToString();
						buttonImportExcel.Enabled = false;
						buttonUserSubmit.Enabled = true;
						buttonAddUnGroupDevice.Visible = false;
					}
					else
					{
						for (int j = 0; j <= MacGroup2 - 1; j++)
						{
							for (int k = 0; k <= gGroupSum - 1; k++)
							{
								if (gn[k].Length > 0)
								{
									if (tmpMacGroup2[j] == gn[k])
									{
										for (int i = 0; i <= tmprow - 1; i++)
										{
											if (tmpMacGroup2[j] == nl4s[i].GroupName)
											{
												bool ok = false;
												for (int m = 0; m <= MacGroup1 - 1; m++)
												{
													if (tmpMacGroup1[m] == nl4s[i].MAC_Address)
													{
														ok = true;
														break;
													}
												}

												if (!ok)
												{
													tmpMacGroup1[MacGroup1] = nl4s[i].MAC_Address;
													MacGroup1++;
												}
											}
										}
									}
								}
							}
						}
						checkBoxUserUnlimit.Checked = false;
						textBoxUserNLSum.Text = MacGroup1.ToString();
						textBoxUserGroupSum.Text = MacGroup2.ToString();
						buttonImportExcel.Enabled = true;
						buttonUserSubmit.Enabled = true;
						buttonAddUnGroupDevice.Visible = true;
					}
					textBoxLimitNum.Text = MultiClientLimit.ToString();


					if (radioButtonDisplayConnected.Checked)
					{
						gNLSum = tmprow2;
						for (int j = 0; j <= gNLSum - 1; j++)
						{
							conn[j] = nl4ms[j].NL4ConnectStatus;
							siteid[j] = nl4ms[j].SiteId;
							macadd[j] = nl4ms[j].MAC_Address;
							GroupName[j] = nl4ms[j].GroupName;
						}
					}
					else if (radioButtonDisplayOnGroupID.Checked == true)
					{
						int group_id = 0;
						try
						{
							group_id = Convert.ToInt32(textBoxDisplayNLDeviceByGroupID.Text);
						}
						catch (Exception Exception3)
						{
						}
						int j = 0;
						for (int i = 0; i <= tmprow2 - 1; i++)
						{
							if (group_id == 0)
							{
								bool ok = false;
								for (int k = 0; k <= gGroupSum - 1; k++)
								{
									if (gn[k].Length > 0)
									{
										if (gn[k] == nl4ms[i].GroupName)
										{
											ok = true;
											break;
										}
									}
								}
								if (!ok)
								{
									conn[j] = nl4ms[i].NL4ConnectStatus;
									siteid[j] = nl4ms[i].SiteId;
									macadd[j] = nl4ms[i].MAC_Address;
									GroupName[j] = nl4ms[i].GroupName;
									j++;
								}
							}
							else
							{
								bool ok = false;
								for (int k = 0; k <= gGroupSum - 1; k++)
								{
									if (gn[group_id - 1].Length > 0)
									{
										if (gn[group_id - 1] == nl4ms[i].GroupName)
										{
											ok = true;
											break;
										}
									}
								}
								if (ok)
								{
									conn[j] = nl4ms[i].NL4ConnectStatus;
									siteid[j] = nl4ms[i].SiteId;
									macadd[j] = nl4ms[i].MAC_Address;
									GroupName[j] = nl4ms[i].GroupName;
									j++;
								}
							}
						}
						gNLSum = j;
					}
					else
					{
						for (int j = 0; j <= MacGroup1 - 1; j++)
						{
							macadd[j] = tmpMacGroup1[j];
							for (int i = 0; i <= tmprow2 - 1; i++)
							{
								if (macadd[j] == nl4ms[i].MAC_Address)
								{
									conn[j] = nl4ms[i].NL4ConnectStatus;
									siteid[j] = nl4ms[i].SiteId;
									GroupName[j] = nl4ms[i].GroupName;
									break;
								}
							}
						}
						gNLSum = MacGroup1;
					}
					#region "不分組Site ID"
					for (int i = 0; i <= gUngroup_IxveliaDB.Length - 1; i++)
					{
						gUngroup_IxveliaDB[i] = new NL4StructClass();

						if (i < tmprow2)
						{
							bool ok = false;
							for (int k = 0; k <= gGroupSum - 1; k++)
							{
								if (gn[k].Length > 0)
								{
									if (gn[k] == nl4ms[i].GroupName)
									{
										ok = true;
										break;
									}
								}
							}
							if (!ok)
							{
								gUngroup_IxveliaDB[i] = nl4ms[i];
							}
						}
					}
					#endregion
					gGroupSum = 999;
					if (gGroupSum > 0)
					{
						for (int i = (98 * gshowpage); i < gGroupSum && i <= ((98 * gshowpage) + 98) - 1; i++)
						{
							if ((gcomboxGroupName[i] != null)) {
								gcomboxGroupName[i].Dispose();
								
							}

							if ((gtextGroupIDCheckBox[i] != null)) {
								gtextGroupIDCheckBox[i].Dispose();
								
							}
						}

						for (int i = (98 * gshowpage); i < gGroupSum && i <= ((98 * gshowpage) + 98) - 1; i++)
						{
							System.Drawing.Color tmpcoloer = new Color();
							checkok = false;
							ischange = true;
							if (MultiClientLimit == 9999)
							{
								checkok = true;
								ischange = false;
							}
							else
							{
								for (int j = 0; j <= MacGroup2 - 1; j++)
								{
									if (tmpMacGroup2[j] == gn[i])
									{
										checkok = true;
										break;
									}
								}
							}
							if (checkok)
							{
								if (gn[i].Length > 0)
								{
									tmpcoloer = Color.LightGreen;
								}
								else
								{
									tmpcoloer = Color.WhiteSmoke;
								}
							}
							else
							{
								tmpcoloer = Color.WhiteSmoke;
							}
							if (i % 7 == 0)
							{
								gcomboxGroupName[i] = new ComboBox();
								gcomboxGroupName[i].Parent = panelGroupList1;
								gcomboxGroupName[i].Size = comboBoxGroupNameDemo1.Size;
								gcomboxGroupName[i].Location = comboBoxGroupNameDemo1.Location;
								gcomboxGroupName[i].Text = gn[i];
								gcomboxGroupName[i].MaxLength = 8;
								gcomboxGroupName[i].BackColor = tmpcoloer;
								gcomboxGroupName[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gcomboxGroupName[i].MouseLeave += new EventHandler(comboBoxGroupNameDemo_SelectedIndexChanged);
								gcomboxGroupName[i].Tag = i.ToString();
								gcomboxGroupName[i].Items.Add("");
								for (int j = 0; j <= gUnSetting_GroupName.Length - 1; j++)
								{
									if (gUnSetting_GroupName[j].Length > 0)
									{
										gcomboxGroupName[i].Items.Add(gUnSetting_GroupName[j]);
									}
									else
									{
										break;
									}
								}
								gtextGroupIDCheckBox[i] = new CheckBox();
								gtextGroupIDCheckBox[i].Parent = panelGroupList1;
								gtextGroupIDCheckBox[i].Checked = checkok;
								gtextGroupIDCheckBox[i].Enabled = ischange;
								gtextGroupIDCheckBox[i].Location = checkBoxGroupIDDemo1.Location;
								gtextGroupIDCheckBox[i].Text = (i + 1).ToString("00");
								comboBoxGroupNameDemo1.Location = new System.Drawing.Point(comboBoxGroupNameDemo1.Location.X, comboBoxGroupNameDemo1.Location.Y + comboBoxGroupNameDemo1.Size.Height + 5);
								checkBoxGroupIDDemo1.Location = new System.Drawing.Point(checkBoxGroupIDDemo1.Location.X, checkBoxGroupIDDemo1.Location.Y + comboBoxGroupNameDemo1.Size.Height + 5);
								comboBoxGroupNameDemo1.Visible = false;
								checkBoxGroupIDDemo1.Visible = false;
								panelGroupList1.Size = new System.Drawing.Size(panelGroupList1.Size.Width, panelGroupList1.Size.Height + comboBoxGroupNameDemo1.Size.Height + 5);
							}
							if (i % 7 == 1)
							{
								gcomboxGroupName[i] = new ComboBox();
								gcomboxGroupName[i].Parent = panelGroupList2;
								gcomboxGroupName[i].Size = comboBoxGroupNameDemo2.Size;
								gcomboxGroupName[i].Location = comboBoxGroupNameDemo2.Location;
								gcomboxGroupName[i].Text = gn[i];
								gcomboxGroupName[i].MaxLength = 8;
								gcomboxGroupName[i].BackColor = tmpcoloer;
								gcomboxGroupName[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gcomboxGroupName[i].MouseLeave += new EventHandler(comboBoxGroupNameDemo_SelectedIndexChanged);
								gcomboxGroupName[i].Tag = i.ToString();
								gcomboxGroupName[i].Items.Add("");
								for (int j = 0; j <= gUnSetting_GroupName.Length - 1; j++)
								{
									if (gUnSetting_GroupName[j].Length > 0)
									{
										gcomboxGroupName[i].Items.Add(gUnSetting_GroupName[j]);
									}
									else
									{
										break;
									}
								}

								gtextGroupIDCheckBox[i] = new CheckBox();
								gtextGroupIDCheckBox[i].Parent = panelGroupList2;
								gtextGroupIDCheckBox[i].Checked = checkok;
								gtextGroupIDCheckBox[i].Enabled = ischange;
								gtextGroupIDCheckBox[i].Location = checkBoxGroupIDDemo2.Location;
								gtextGroupIDCheckBox[i].Text = (i + 1).ToString("00");
								comboBoxGroupNameDemo2.Location = new System.Drawing.Point(comboBoxGroupNameDemo2.Location.X, comboBoxGroupNameDemo2.Location.Y + comboBoxGroupNameDemo2.Size.Height + 5);
								checkBoxGroupIDDemo2.Location = new System.Drawing.Point(checkBoxGroupIDDemo2.Location.X, checkBoxGroupIDDemo2.Location.Y + comboBoxGroupNameDemo2.Size.Height + 5);
								comboBoxGroupNameDemo2.Visible = false;
								checkBoxGroupIDDemo2.Visible = false;
								panelGroupList2.Size = new System.Drawing.Size(panelGroupList2.Size.Width, panelGroupList2.Size.Height + comboBoxGroupNameDemo2.Size.Height + 5);
							}
							if (i % 7 == 2)
							{
								gcomboxGroupName[i] = new ComboBox();
								gcomboxGroupName[i].Parent = panelGroupList3;
								gcomboxGroupName[i].Size = comboBoxGroupNameDemo3.Size;
								gcomboxGroupName[i].Location = comboBoxGroupNameDemo3.Location;
								gcomboxGroupName[i].Text = gn[i];
								gcomboxGroupName[i].MaxLength = 8;
								gcomboxGroupName[i].BackColor = tmpcoloer;
								gcomboxGroupName[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gcomboxGroupName[i].MouseLeave += new EventHandler(comboBoxGroupNameDemo_SelectedIndexChanged);
								gcomboxGroupName[i].Tag = i.ToString();
								gcomboxGroupName[i].Items.Add("");
								for (int j = 0; j <= gUnSetting_GroupName.Length - 1; j++)
								{
									if (gUnSetting_GroupName[j].Length > 0)
									{
										gcomboxGroupName[i].Items.Add(gUnSetting_GroupName[j]);
									}
									else
									{
										break;
									}
								}

								gtextGroupIDCheckBox[i] = new CheckBox();
								gtextGroupIDCheckBox[i].Parent = panelGroupList3;
								gtextGroupIDCheckBox[i].Checked = checkok;
								gtextGroupIDCheckBox[i].Enabled = ischange;
								gtextGroupIDCheckBox[i].Location = checkBoxGroupIDDemo3.Location;
								gtextGroupIDCheckBox[i].Text = (i + 1).ToString("00");
								comboBoxGroupNameDemo3.Location = new System.Drawing.Point(comboBoxGroupNameDemo3.Location.X, comboBoxGroupNameDemo3.Location.Y + comboBoxGroupNameDemo3.Size.Height + 5);
								checkBoxGroupIDDemo3.Location = new System.Drawing.Point(checkBoxGroupIDDemo3.Location.X, checkBoxGroupIDDemo3.Location.Y + comboBoxGroupNameDemo3.Size.Height + 5);
								comboBoxGroupNameDemo3.Visible = false;
								checkBoxGroupIDDemo3.Visible = false;
								panelGroupList3.Size = new System.Drawing.Size(panelGroupList3.Size.Width, panelGroupList3.Size.Height + comboBoxGroupNameDemo3.Size.Height + 5);
							}

							if (i % 7 == 3)
							{
								gcomboxGroupName[i] = new ComboBox();
								gcomboxGroupName[i].Parent = panelGroupList4;
								gcomboxGroupName[i].Size = comboBoxGroupNameDemo4.Size;
								gcomboxGroupName[i].Location = comboBoxGroupNameDemo4.Location;
								gcomboxGroupName[i].Text = gn[i];
								gcomboxGroupName[i].MaxLength = 8;
								gcomboxGroupName[i].BackColor = tmpcoloer;
								gcomboxGroupName[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gcomboxGroupName[i].MouseLeave += new EventHandler(comboBoxGroupNameDemo_SelectedIndexChanged);
								gcomboxGroupName[i].Tag = i.ToString();
								gcomboxGroupName[i].Items.Add("");
								for (int j = 0; j <= gUnSetting_GroupName.Length - 1; j++)
								{
									if (gUnSetting_GroupName[j].Length > 0)
									{
										gcomboxGroupName[i].Items.Add(gUnSetting_GroupName[j]);
									}
									else
									{
										break;
									}
								}

								gtextGroupIDCheckBox[i] = new CheckBox();
								gtextGroupIDCheckBox[i].Parent = panelGroupList4;
								gtextGroupIDCheckBox[i].Checked = checkok;
								gtextGroupIDCheckBox[i].Enabled = ischange;
								gtextGroupIDCheckBox[i].Location = checkBoxGroupIDDemo4.Location;
								gtextGroupIDCheckBox[i].Text = (i + 1).ToString("00");
								comboBoxGroupNameDemo4.Location = new System.Drawing.Point(comboBoxGroupNameDemo4.Location.X, comboBoxGroupNameDemo4.Location.Y + comboBoxGroupNameDemo4.Size.Height + 5);
								checkBoxGroupIDDemo4.Location = new System.Drawing.Point(checkBoxGroupIDDemo4.Location.X, checkBoxGroupIDDemo4.Location.Y + comboBoxGroupNameDemo4.Size.Height + 5);
								comboBoxGroupNameDemo4.Visible = false;
								checkBoxGroupIDDemo4.Visible = false;
								panelGroupList4.Size = new System.Drawing.Size(panelGroupList4.Size.Width, panelGroupList4.Size.Height + comboBoxGroupNameDemo4.Size.Height + 5);
							}

							if (i % 7 == 4)
							{
								gcomboxGroupName[i] = new ComboBox();
								gcomboxGroupName[i].Parent = panelGroupList5;
								gcomboxGroupName[i].Size = comboBoxGroupNameDemo5.Size;
								gcomboxGroupName[i].Location = comboBoxGroupNameDemo5.Location;
								gcomboxGroupName[i].Text = gn[i];
								gcomboxGroupName[i].MaxLength = 8;
								gcomboxGroupName[i].BackColor = tmpcoloer;
								gcomboxGroupName[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gcomboxGroupName[i].MouseLeave += new EventHandler(comboBoxGroupNameDemo_SelectedIndexChanged);
								gcomboxGroupName[i].Tag = i.ToString();
								gcomboxGroupName[i].Items.Add("");
								for (int j = 0; j <= gUnSetting_GroupName.Length - 1; j++)
								{
									if (gUnSetting_GroupName[j].Length > 0)
									{
										gcomboxGroupName[i].Items.Add(gUnSetting_GroupName[j]);
									}
									else
									{
										break;
									}
								}

								gtextGroupIDCheckBox[i] = new CheckBox();
								gtextGroupIDCheckBox[i].Parent = panelGroupList5;
								gtextGroupIDCheckBox[i].Checked = checkok;
								gtextGroupIDCheckBox[i].Enabled = ischange;
								gtextGroupIDCheckBox[i].Location = checkBoxGroupIDDemo5.Location;
								gtextGroupIDCheckBox[i].Text = (i + 1).ToString("00");
								comboBoxGroupNameDemo5.Location = new System.Drawing.Point(comboBoxGroupNameDemo5.Location.X, comboBoxGroupNameDemo5.Location.Y + comboBoxGroupNameDemo5.Size.Height + 5);
								checkBoxGroupIDDemo5.Location = new System.Drawing.Point(checkBoxGroupIDDemo5.Location.X, checkBoxGroupIDDemo5.Location.Y + comboBoxGroupNameDemo5.Size.Height + 5);
								comboBoxGroupNameDemo5.Visible = false;
								checkBoxGroupIDDemo5.Visible = false;
								panelGroupList5.Size = new System.Drawing.Size(panelGroupList5.Size.Width, panelGroupList5.Size.Height + comboBoxGroupNameDemo5.Size.Height + 5);
							}

							if (i % 7 == 5)
							{
								gcomboxGroupName[i] = new ComboBox();
								gcomboxGroupName[i].Parent = panelGroupList6;
								gcomboxGroupName[i].Size = comboBoxGroupNameDemo6.Size;
								gcomboxGroupName[i].Location = comboBoxGroupNameDemo6.Location;
								gcomboxGroupName[i].Text = gn[i];
								gcomboxGroupName[i].MaxLength = 8;
								gcomboxGroupName[i].BackColor = tmpcoloer;
								gcomboxGroupName[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gcomboxGroupName[i].MouseLeave += new EventHandler(comboBoxGroupNameDemo_SelectedIndexChanged);
								gcomboxGroupName[i].Tag = i.ToString();
								gcomboxGroupName[i].Items.Add("");
								for (int j = 0; j <= gUnSetting_GroupName.Length - 1; j++)
								{
									if (gUnSetting_GroupName[j].Length > 0)
									{
										gcomboxGroupName[i].Items.Add(gUnSetting_GroupName[j]);
									}
									else
									{
										break;
									}
								}

								gtextGroupIDCheckBox[i] = new CheckBox();
								gtextGroupIDCheckBox[i].Parent = panelGroupList6;
								gtextGroupIDCheckBox[i].Checked = checkok;
								gtextGroupIDCheckBox[i].Enabled = ischange;
								gtextGroupIDCheckBox[i].Location = checkBoxGroupIDDemo6.Location;
								gtextGroupIDCheckBox[i].Text = (i + 1).ToString("00");
								comboBoxGroupNameDemo6.Location = new System.Drawing.Point(comboBoxGroupNameDemo6.Location.X, comboBoxGroupNameDemo6.Location.Y + comboBoxGroupNameDemo6.Size.Height + 5);
								checkBoxGroupIDDemo6.Location = new System.Drawing.Point(checkBoxGroupIDDemo6.Location.X, checkBoxGroupIDDemo6.Location.Y + comboBoxGroupNameDemo6.Size.Height + 5);
								comboBoxGroupNameDemo6.Visible = false;
								checkBoxGroupIDDemo6.Visible = false;
								panelGroupList6.Size = new System.Drawing.Size(panelGroupList6.Size.Width, panelGroupList6.Size.Height + comboBoxGroupNameDemo6.Size.Height + 5);
							}

							if (i % 7 == 6)
							{
								gcomboxGroupName[i] = new ComboBox();
								gcomboxGroupName[i].Parent = panelGroupList7;
								gcomboxGroupName[i].Size = comboBoxGroupNameDemo7.Size;
								gcomboxGroupName[i].Location = comboBoxGroupNameDemo7.Location;
								gcomboxGroupName[i].Text = gn[i];
								gcomboxGroupName[i].MaxLength = 8;
								gcomboxGroupName[i].BackColor = tmpcoloer;
								gcomboxGroupName[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gcomboxGroupName[i].MouseLeave += new EventHandler(comboBoxGroupNameDemo_SelectedIndexChanged);
								gcomboxGroupName[i].Tag = i.ToString();
								gcomboxGroupName[i].Items.Add("");
								for (int j = 0; j <= gUnSetting_GroupName.Length - 1; j++)
								{
									if (gUnSetting_GroupName[j].Length > 0)
									{
										gcomboxGroupName[i].Items.Add(gUnSetting_GroupName[j]);
									}
									else
									{
										break;
									}
								}

								gtextGroupIDCheckBox[i] = new CheckBox();
								gtextGroupIDCheckBox[i].Parent = panelGroupList7;
								gtextGroupIDCheckBox[i].Checked = checkok;
								gtextGroupIDCheckBox[i].Enabled = ischange;
								gtextGroupIDCheckBox[i].Location = checkBoxGroupIDDemo7.Location;
								gtextGroupIDCheckBox[i].Text = (i + 1).ToString("00");
								comboBoxGroupNameDemo7.Location = new System.Drawing.Point(comboBoxGroupNameDemo7.Location.X, comboBoxGroupNameDemo7.Location.Y + comboBoxGroupNameDemo7.Size.Height + 5);
								checkBoxGroupIDDemo7.Location = new System.Drawing.Point(checkBoxGroupIDDemo7.Location.X, checkBoxGroupIDDemo7.Location.Y + comboBoxGroupNameDemo7.Size.Height + 5);
								comboBoxGroupNameDemo7.Visible = false;
								checkBoxGroupIDDemo7.Visible = false;
								panelGroupList7.Size = new System.Drawing.Size(panelGroupList7.Size.Width, panelGroupList7.Size.Height + comboBoxGroupNameDemo7.Size.Height + 5);
							}
						}
					}
					if (gNLSum < 3)
					{
						gNLSum = 3;
					}
					if (gNLSum > 0)
					{
						bool enabledbuttonselect = false;
						buttonSelectAll.Enabled = enabledbuttonselect;
						buttonClearAll.Enabled = enabledbuttonselect;
						buttonSelectAll.Visible = enabledbuttonselect;
						buttonClearAll.Visible = enabledbuttonselect;
						for (int i = 0; i <= gNLSum - 1; i++)
						{
							System.Drawing.Color tmpcoloer = new Color();
							System.Drawing.Color tmpforcoloer = new Color();
							checkok = false;
							if (MultiClientLimit == 9999)
							{
								checkok = true;
							}
							else
							{
								for (int j = 0; j <= MacGroup1 - 1; j++)
								{
									if (tmpMacGroup1[j] == macadd[i])
									{
										checkok = true;
										break;
									}
								}
							}
							if (checkok)
							{
								tmpforcoloer = Color.Blue;
							}
							else
							{
								tmpforcoloer = Color.Black;
							}
							if (conn[i].Contains("On"))
							{
								tmpcoloer = Color.White;
							}
							else
							{
								tmpcoloer = Color.Gainsboro;
							} 
							if (i % 3 == 0)
							{
								gtextSiteID[i] = new TextBox();
								gtextSiteID[i].Parent = panelNLList1;
								gtextSiteID[i].ReadOnly = true;
								gtextSiteID[i].Size = textBoxSiteIDDemo1.Size;
								gtextSiteID[i].Location = textBoxSiteIDDemo1.Location;
								gtextSiteID[i].Text = siteid[i];
								gtextSiteID[i].BackColor = tmpcoloer;
								gtextSiteID[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextSiteID[i].ForeColor = tmpforcoloer;
								gtextMacAddress[i] = new TextBox();
								gtextMacAddress[i].Parent = panelNLList1;
								gtextMacAddress[i].ReadOnly = true;
								gtextMacAddress[i].Size = textBoxMacAddressDemo1.Size;
								gtextMacAddress[i].Location = textBoxMacAddressDemo1.Location;
								gtextMacAddress[i].Text = macadd[i];
								gtextMacAddress[i].BackColor = tmpcoloer;
								gtextMacAddress[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextMacAddress[i].ForeColor = tmpforcoloer;
								gtextNLGroupName[i] = new TextBox();
								gtextNLGroupName[i].Parent = panelNLList1;
								gtextNLGroupName[i].ReadOnly = true;
								gtextNLGroupName[i].Size = textBoxNLGroupNameDemo1.Size;
								gtextNLGroupName[i].Location = textBoxNLGroupNameDemo1.Location;
								gtextNLGroupName[i].Text = GroupName[i];
								gtextNLGroupName[i].BackColor = tmpcoloer;
								gtextNLGroupName[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextNLGroupName[i].ForeColor = tmpforcoloer;
								gtextNLCheckBox[i] = new CheckBox();
								gtextNLCheckBox[i].Parent = panelNLList1;
								gtextNLCheckBox[i].Checked = checkok;
								gtextNLCheckBox[i].Enabled = enabledbuttonselect;
								gtextNLCheckBox[i].Location = checkBoxEnterToUserDemo1.Location;
								gtextNLCheckBox[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextNLCheckBox[i].Text = (i + 1).ToString("000");
								gtextNLCheckBox[i].ForeColor = tmpforcoloer;
								textBoxSiteIDDemo1.Location = new System.Drawing.Point(textBoxSiteIDDemo1.Location.X, textBoxSiteIDDemo1.Location.Y + textBoxSiteIDDemo1.Size.Height + 5);
								textBoxMacAddressDemo1.Location = new System.Drawing.Point(textBoxMacAddressDemo1.Location.X, textBoxMacAddressDemo1.Location.Y + textBoxMacAddressDemo1.Size.Height + 5);
								textBoxNLGroupNameDemo1.Location = new System.Drawing.Point(textBoxNLGroupNameDemo1.Location.X, textBoxNLGroupNameDemo1.Location.Y + textBoxNLGroupNameDemo1.Size.Height + 5);
								checkBoxEnterToUserDemo1.Location = new System.Drawing.Point(checkBoxEnterToUserDemo1.Location.X, checkBoxEnterToUserDemo1.Location.Y + textBoxSiteIDDemo1.Size.Height + 5);
								textBoxSiteIDDemo1.Visible = false;
								textBoxMacAddressDemo1.Visible = false;
								textBoxNLGroupNameDemo1.Visible = false;
								checkBoxEnterToUserDemo1.Visible = false;
								panelNLList1.Size = new System.Drawing.Size(panelNLList1.Size.Width, panelNLList1.Size.Height + textBoxSiteIDDemo1.Size.Height + 5);
							}
							if (i % 3 == 1)
							{
								gtextSiteID[i] = new TextBox();
								gtextSiteID[i].Parent = panelNLList2;
								gtextSiteID[i].ReadOnly = true;
								gtextSiteID[i].Size = textBoxSiteIDDemo2.Size;
								gtextSiteID[i].Location = textBoxSiteIDDemo2.Location;
								gtextSiteID[i].Text = siteid[i];
								gtextSiteID[i].BackColor = tmpcoloer;
								gtextSiteID[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextSiteID[i].ForeColor = tmpforcoloer;
								gtextMacAddress[i] = new TextBox();
								gtextMacAddress[i].Parent = panelNLList2;
								gtextMacAddress[i].ReadOnly = true;
								gtextMacAddress[i].Size = textBoxMacAddressDemo2.Size;
								gtextMacAddress[i].Location = textBoxMacAddressDemo2.Location;
								gtextMacAddress[i].Text = macadd[i];
								gtextMacAddress[i].BackColor = tmpcoloer;
								gtextMacAddress[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextMacAddress[i].ForeColor = tmpforcoloer;
								gtextNLGroupName[i] = new TextBox();
								gtextNLGroupName[i].Parent = panelNLList2;
								gtextNLGroupName[i].ReadOnly = true;
								gtextNLGroupName[i].Size = textBoxNLGroupNameDemo2.Size;
								gtextNLGroupName[i].Location = textBoxNLGroupNameDemo2.Location;
								gtextNLGroupName[i].Text = GroupName[i];
								gtextNLGroupName[i].BackColor = tmpcoloer;
								gtextNLGroupName[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextNLGroupName[i].ForeColor = tmpforcoloer;
								gtextNLCheckBox[i] = new CheckBox();
								gtextNLCheckBox[i].Parent = panelNLList2;
								gtextNLCheckBox[i].Checked = checkok;
								gtextNLCheckBox[i].Enabled = enabledbuttonselect;
								gtextNLCheckBox[i].Location = checkBoxEnterToUserDemo2.Location;
								gtextNLCheckBox[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextNLCheckBox[i].Text = (i + 1).ToString("000");
								gtextNLCheckBox[i].ForeColor = tmpforcoloer;
								textBoxSiteIDDemo2.Location = new System.Drawing.Point(textBoxSiteIDDemo2.Location.X, textBoxSiteIDDemo2.Location.Y + textBoxSiteIDDemo2.Size.Height + 5);
								textBoxMacAddressDemo2.Location = new System.Drawing.Point(textBoxMacAddressDemo2.Location.X, textBoxMacAddressDemo2.Location.Y + textBoxMacAddressDemo2.Size.Height + 5);
								textBoxNLGroupNameDemo2.Location = new System.Drawing.Point(textBoxNLGroupNameDemo2.Location.X, textBoxNLGroupNameDemo2.Location.Y + textBoxNLGroupNameDemo2.Size.Height + 5); ;
								checkBoxEnterToUserDemo2.Location = new System.Drawing.Point(checkBoxEnterToUserDemo2.Location.X, checkBoxEnterToUserDemo2.Location.Y + textBoxSiteIDDemo2.Size.Height + 5);
								textBoxSiteIDDemo2.Visible = false;
								textBoxMacAddressDemo2.Visible = false;
								textBoxNLGroupNameDemo2.Visible = false;
								checkBoxEnterToUserDemo2.Visible = false;
								panelNLList2.Size = new System.Drawing.Size(panelNLList2.Size.Width, panelNLList2.Size.Height + textBoxSiteIDDemo2.Size.Height + 5);
							}
							if (i % 3 == 2)
							{
								gtextSiteID[i] = new TextBox();
								gtextSiteID[i].Parent = panelNLList3;
								gtextSiteID[i].ReadOnly = true;
								gtextSiteID[i].Size = textBoxSiteIDDemo3.Size;
								gtextSiteID[i].Location = textBoxSiteIDDemo3.Location;
								gtextSiteID[i].Text = siteid[i];
								gtextSiteID[i].BackColor = tmpcoloer;
								gtextSiteID[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextSiteID[i].ForeColor = tmpforcoloer;
								gtextMacAddress[i] = new TextBox();
								gtextMacAddress[i].Parent = panelNLList3;
								gtextMacAddress[i].ReadOnly = true;
								gtextMacAddress[i].Size = textBoxMacAddressDemo3.Size;
								gtextMacAddress[i].Location = textBoxMacAddressDemo3.Location;
								gtextMacAddress[i].Text = macadd[i];
								gtextMacAddress[i].BackColor = tmpcoloer;
								gtextMacAddress[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextMacAddress[i].ForeColor = tmpforcoloer;
								gtextNLGroupName[i] = new TextBox();
								gtextNLGroupName[i].Parent = panelNLList3;
								gtextNLGroupName[i].ReadOnly = true;
								gtextNLGroupName[i].Size = textBoxNLGroupNameDemo3.Size;
								gtextNLGroupName[i].Location = textBoxNLGroupNameDemo3.Location;
								gtextNLGroupName[i].Text = GroupName[i];
								gtextNLGroupName[i].BackColor = tmpcoloer;
								gtextNLGroupName[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextNLGroupName[i].ForeColor = tmpforcoloer;
								gtextNLCheckBox[i] = new CheckBox();
								gtextNLCheckBox[i].Parent = panelNLList3;
								gtextNLCheckBox[i].Checked = checkok;
								gtextNLCheckBox[i].Enabled = enabledbuttonselect;
								gtextNLCheckBox[i].Location = checkBoxEnterToUserDemo3.Location;
								gtextNLCheckBox[i].Font = new Font("Arial", float.Parse("14"), FontStyle.Regular, GraphicsUnit.Point, 134);
								gtextNLCheckBox[i].Text = (i + 1).ToString("000");
								gtextNLCheckBox[i].ForeColor = tmpforcoloer;
								textBoxSiteIDDemo3.Location = new System.Drawing.Point(textBoxSiteIDDemo3.Location.X, textBoxSiteIDDemo3.Location.Y + textBoxSiteIDDemo3.Size.Height + 5);
								textBoxMacAddressDemo3.Location = new System.Drawing.Point(textBoxMacAddressDemo3.Location.X, textBoxMacAddressDemo3.Location.Y + textBoxMacAddressDemo3.Size.Height + 5);
								textBoxNLGroupNameDemo3.Location = new System.Drawing.Point(textBoxNLGroupNameDemo3.Location.X, textBoxNLGroupNameDemo3.Location.Y + textBoxNLGroupNameDemo3.Size.Height + 5);
								checkBoxEnterToUserDemo3.Location = new System.Drawing.Point(checkBoxEnterToUserDemo3.Location.X, checkBoxEnterToUserDemo3.Location.Y + textBoxSiteIDDemo3.Size.Height + 5);
								textBoxSiteIDDemo3.Visible = false;
								textBoxMacAddressDemo3.Visible = false;
								textBoxNLGroupNameDemo3.Visible = false;
								checkBoxEnterToUserDemo3.Visible = false;
								panelNLList3.Size = new System.Drawing.Size(panelNLList3.Size.Width, panelNLList3.Size.Height + textBoxSiteIDDemo3.Size.Height + 5);
							}

						}
					}
				}
				catch (Exception tmpExcpt)
				{
					MessageBox.Show(tmpExcpt.Message);
				}
			}
			catch (Exception tmpException)
			{
				MessageBox.Show(tmpException.Message);
				MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + tmpException.Message + " Ex11006630; }" + "\r\n";
			}
		}
    }
}
