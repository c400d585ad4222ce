/// <summary>
/// Holds one column description as six strings: name, type, null flag, key status, default value
/// and other information, all starting empty.
/// </summary>
public class TableFieldTypeClass
{
  public  string FieldName;
  public  string FieldType;
  public  string FieldNullFlag;
  public  string FieldKeyStatus;
  public  string FieldDefaultValue;
  public  string FiledOtherInformation;
    public TableFieldTypeClass()
    {
        FieldName = "";
        FieldType = "";
        FieldNullFlag = "";
        FieldKeyStatus = "";
        FieldDefaultValue = "";
        FiledOtherInformation = "";
    }
}
