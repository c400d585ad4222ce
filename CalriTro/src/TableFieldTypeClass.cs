/*
 * Holds six strings describing one table column: name, type, null flag, key, default and other
 * information.
 */
using System;

public class TableFieldTypeClass
{
    public String FieldName = "";
    public String FieldType = "";
    public String FieldNullFlag = "";
    public String FieldKeyStatus = "";
    public String FieldDefaultValue = "";
    public String FiledOtherInformation = "";
}
