/// <summary>
/// Holds one group: a numeric ID, name, description and user, starting as 0 and empty strings.
/// </summary>
public class GroupManageClass
{//此用于群组管理类
    public int ID;	//id serial
    public string Name;
    public string Description;
    public string User;
    public GroupManageClass()
    {
        ID = 0;
        Name = "";
        Description = "";
        User = "";
    }
}
