/*
 * Startup checks that report whether the web server and a TLS protocol setting are present, and
 * that bring the database schema up to the layout the program expects. Check_SQLTable opens one
 * DatabaseOperationClass connection and first creates every missing table, using pairs of an
 * existence test and its create call. It then compares each table described in the shared
 * gSQLTableInfo against its live columns and adds any column that is absent. Creation must run
 * before the column pass, because a table that does not exist yields no column list and is
 * skipped. Both passes clear one flag, so a true result means the schema needed no change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IxbeNix
{
    public partial class MainForm : Form
    {
        /// <summary>True when the web server (IIS) is installed.</summary>
        private bool Check_IISInstall()
        {
            // Any non-empty version string counts as installed; an empty string from
            // GetIISVersionNew gives false.
            return gWebFunc.GetIISVersionNew().Length > 0;
        }

        /// <summary>True when an encrypt protocol (TLS version) is stored in the settings.</summary>
        private bool Check_Encrypt_Status()
        {
            // Only the four exact strings match; a missing key, another case such as "tls1.2", or
            // surrounding spaces all give false.
            string tls = gLicense.gIni.ReadValue("Setting", "TLS");
            return tls == "TLS1.0" || tls == "TLS1.1" || tls == "TLS1.2" || tls == "TLS1.3";
        }

        /// <summary>
        /// Copies one table description into a TableParamInfo. The field count comes from
        /// fields.Length, and the column pass indexes types with the same index, so types needs at
        /// least as many entries as fields.
        /// </summary>
        private static TableParamInfo ToTableParamInfo(string name, int keySum, string[] key, string[] fields, string[] types)
        {
            TableParamInfo info = new TableParamInfo();
            info.lTablename = name;
            info.lFieldSum = fields.Length;
            info.lFields = fields;
            info.lFieldsType = types;
            info.lTableKeySum = keySum;
            info.lTableKey = key;
            return info;
        }

        /// <summary>
        /// Creates each table of the database that is missing and adds the fields that a table of
        /// gSQLTableInfo lacks. True when nothing had to be changed.
        /// </summary>
        private bool Check_SQLTable()
        {
            // Cleared by any created table or added column; it stays true only if both passes
            // changed nothing.
            bool flag = true;
            DatabaseOperationClass db = new DatabaseOperationClass();
            // Without a connection the check returns false and changes nothing, so the caller sees
            // the same result as for a schema that needed updates.
            if (!db.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword))
            {
                return false;
            }
            // The finally block closes the connection however the passes end, including when a
            // create or add call throws.
            try
            {
                // Each pair holds an existence test (Key) and its create call (Value). Both return
                // a byte, and a non-zero test result means the table is missing.
                List<KeyValuePair<Func<byte>, Func<byte>>> tables = new List<KeyValuePair<Func<byte>, Func<byte>>>();
                Action<Func<byte>, Func<byte>> add = (isTable, createTable) => tables.Add(new KeyValuePair<Func<byte>, Func<byte>>(isTable, createTable));
                add(db.isVersionTable, db.createVersionTable);
                add(db.isNL4DataTable, db.createNL4DataTable);
                add(db.isMicroControlUnitDataTable, db.createMicroControlUnitDataTable);
                add(db.isMicroControlUnitNameDataTable, db.createMicroControlUnitNameDataTable);
                add(db.isNL4DeviceQueryTable, db.createNL4DeviceQueryTable);
                add(db.isNL4UserRegisterTable, db.createNL4UserRegisterTable);
                add(db.isEmailSettingTable, db.createEmailSettingTable);
                add(db.isEquipmentUpgradeTable, db.createEquipmentUpgradeTable);
                add(db.isPromptUpgradeTable, db.createPromptUpgradeTable);
                add(db.isMultiClientTable, db.createMultiClientTable);
                add(db.isPOE_Table, db.createPOE_Table);
                add(db.isPDU_Table, db.createPDU_Table);
                add(db.isGroupManageTable, db.createGroupManageTable);
                add(db.isMultiUserUpgradeTable, db.createMultiUserUpgradeTable);
                add(db.isAlertEnableTable, db.createAlertEnableTable);
                add(db.isControlCenterInformationTable, db.createControlCenterInformationTable);
                add(db.isDeviceControlConfigureTable, db.createDeviceControlConfigureTable);
                add(db.isDeviceEventTable, db.createDeviceEventTable);
                add(db.isMCU_StateTable, db.createMCU_StateTable);
                add(db.isRangeTimeTable, db.createRangeTimeTable);
                add(db.isUserLockTable, db.createUserLockTable);
                add(db.isLDAP_Table, db.createLDAP_Table);
                // Adds tables numbered 1 to 24 for each of the two families. n is copied inside
                // the loop so each lambda keeps its own number and not the final value of i.
                for (int i = 1; i <= 24; i++)
                {
                    int n = i;
                    add(() => db.isFPxDataTable(n), () => db.createFPxDataTable(n));
                    add(() => db.isM8TablexDataTable(n), () => db.createM8TablexDataTable(n));
                }
                foreach (KeyValuePair<Func<byte>, Func<byte>> table in tables)
                {
                    // Only the test result decides. The create call's return value is not
                    // examined, so any missing table clears the flag whether or not its creation
                    // succeeded.
                    if (table.Key() != 0)
                    {
                        table.Value();
                        flag = false;
                    }
                }

                // The column pass covers only the tables described in gSQLTableInfo, which is
                // fewer than the set created above; the list order is just the checking order.
                SQLTableInfo t = gSQLTableInfo;
                List<TableParamInfo> infos = new List<TableParamInfo>();
                infos.Add(ToTableParamInfo(t.VersionTable_Info.TableName, t.VersionTable_Info.TableKeySum, t.VersionTable_Info.TableKey, t.VersionTable_Info.Fields, t.VersionTable_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.NL4Table_Info.TableName, t.NL4Table_Info.TableKeySum, t.NL4Table_Info.TableKey, t.NL4Table_Info.Fields, t.NL4Table_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.MCU_IxveliaTable_Info.TableName, t.MCU_IxveliaTable_Info.TableKeySum, t.MCU_IxveliaTable_Info.TableKey, t.MCU_IxveliaTable_Info.Fields, t.MCU_IxveliaTable_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.MCU_IxveliaNameTable_Info.TableName, t.MCU_IxveliaNameTable_Info.TableKeySum, t.MCU_IxveliaNameTable_Info.TableKey, t.MCU_IxveliaNameTable_Info.Fields, t.MCU_IxveliaNameTable_Info.FieldsType));
                // Indexes 0 to 23 here correspond to table numbers 1 to 24 in the creation loop.
                for (int i = 0; i < 24; i++)
                {
                    infos.Add(ToTableParamInfo(t.FPXTable_Info[i].TableName, t.FPXTable_Info[i].TableKeySum, t.FPXTable_Info[i].TableKey, t.FPXTable_Info[i].Fields, t.FPXTable_Info[i].FieldsType));
                    infos.Add(ToTableParamInfo(t.M8XTable_Info[i].TableName, t.M8XTable_Info[i].TableKeySum, t.M8XTable_Info[i].TableKey, t.M8XTable_Info[i].Fields, t.M8XTable_Info[i].FieldsType));
                }
                infos.Add(ToTableParamInfo(t.NL4DeviceTable_Info.TableName, t.NL4DeviceTable_Info.TableKeySum, t.NL4DeviceTable_Info.TableKey, t.NL4DeviceTable_Info.Fields, t.NL4DeviceTable_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.NL4UserRegisterTable_Info.TableName, t.NL4UserRegisterTable_Info.TableKeySum, t.NL4UserRegisterTable_Info.TableKey, t.NL4UserRegisterTable_Info.Fields, t.NL4UserRegisterTable_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.EmailSettingTable_Info.TableName, t.EmailSettingTable_Info.TableKeySum, t.EmailSettingTable_Info.TableKey, t.EmailSettingTable_Info.Fields, t.EmailSettingTable_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.EquipmentUpgradeTable_Info.TableName, t.EquipmentUpgradeTable_Info.TableKeySum, t.EquipmentUpgradeTable_Info.TableKey, t.EquipmentUpgradeTable_Info.Fields, t.EquipmentUpgradeTable_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.FirmwareVersionUpgradeTable_Info.TableName, t.FirmwareVersionUpgradeTable_Info.TableKeySum, t.FirmwareVersionUpgradeTable_Info.TableKey, t.FirmwareVersionUpgradeTable_Info.Fields, t.FirmwareVersionUpgradeTable_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.MultiClientManagerTable_Info.TableName, t.MultiClientManagerTable_Info.TableKeySum, t.MultiClientManagerTable_Info.TableKey, t.MultiClientManagerTable_Info.Fields, t.MultiClientManagerTable_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.POETable_Info.TableName, t.POETable_Info.TableKeySum, t.POETable_Info.TableKey, t.POETable_Info.Fields, t.POETable_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.PDUTable_Info.TableName, t.PDUTable_Info.TableKeySum, t.PDUTable_Info.TableKey, t.PDUTable_Info.Fields, t.PDUTable_Info.FieldsType));
                infos.Add(ToTableParamInfo(t.GroupManager_Info.TableName, t.GroupManager_Info.TableKeySum, t.GroupManager_Info.TableKey, t.GroupManager_Info.Fields, t.GroupManager_Info.FieldsType));

                foreach (TableParamInfo info in infos)
                {
                    List<TableFieldTypeClass> fieldList = new List<TableFieldTypeClass>();
                    // A result of zero or less skips the table instead of adding columns to it.
                    if (db.queryTableFieldTypeInformation(info.lTablename, ref fieldList) <= 0)
                    {
                        continue;
                    }
                    info.lTableFieldTypeClass = fieldList.ToArray();
                    for (int i = 0; i < info.lFieldSum; i++)
                    {
                        // The comparison is exact and case-sensitive. A live column named "id"
                        // does not satisfy a required "ID", so "ID" would be added.
                        if (!fieldList.Exists(f => f.FieldName == info.lFields[i]))
                        {
                            // A type such as "int(11),int" lists the declared type first.
                            db.addTableFieldTypeInformation(info.lTablename, info.lFields[i], info.lFieldsType[i].Split(',')[0]);
                            // Each added column clears the flag, even when one table needs
                            // several.
                            flag = false;
                        }
                    }
                }
            }
            finally
            {
                db.closeDatabase();
            }
            return flag;
        }
    }
}
