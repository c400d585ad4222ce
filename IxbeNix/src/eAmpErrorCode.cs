/// <summary>Result codes of the table operations; 0 is success, as their callers test.</summary>
public enum eAmpErrorCode : byte
{
    AMP_EVENT_SUCCESS = 0,
    AMP_ERROR_SYSTEM = 1,
    AMP_ERROR_DB_QUERY_FAIL = 2,
}
