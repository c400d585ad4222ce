/*
 * Groups an integer ID with name, description and user strings into one plain record. The strings
 * start empty and ID starts at zero.
 */
namespace MSMCommon.Model
{
    public class GroupManageClass
    {
        public int ID;
        public string Name = "";
        public string Description = "";
        public string User = "";
    }
}
