/// <summary>
/// Result codes of the database operations: 0 is success (OK) or "no" (FALSE), 1 is an error or "yes".
/// </summary>
public static class DEFINE
{
    public const byte OK = 0;
    public const byte ERROR = 1;
    public const byte FALSE = 0;
    public const byte TRUE = 1;
}

/// <summary>Result codes of the table operations; OK is 0, as an affected-row count of a create.</summary>
public enum MySQLError : byte
{
    OK = 0,
    Other,
    ConnectionError,
    InternalDataDuplicate,
}

public enum DataBaseOperationError : byte
{
    SUCCESS = 0,
    OTHERERROR,
    SQLEXECUTEERROR,
}
