/// <summary>
/// Holds a control center's ID and name as public string fields that start out empty.
/// </summary>
public class ControlCenterClass
{
    public string ControlCenterID = "";
    public string ControlCenterName = "";
}
