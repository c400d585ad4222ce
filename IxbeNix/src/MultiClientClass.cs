/// <summary>
/// Holds a user name, an integer SelectType and two MAC group strings, starting empty or 0.
/// </summary>
public class MultiClientClass
{//此用于多客户类
    public string UserName;
	public int SelectType;
	public string Mac_Group1;
	public string Mac_Group2;

    public MultiClientClass()
    {
        UserName = "";
        SelectType = 0;
        Mac_Group1 = "";
        Mac_Group2 = "";
    }
}
