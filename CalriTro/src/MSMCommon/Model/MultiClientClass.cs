/*
 * Pairs a user name and an integer SelectType with two text fields, Mac_Group1 and Mac_Group2. All
 * fields default to empty or zero.
 */
namespace MSMCommon.Model
{
    public class MultiClientClass
    {
        public string UserName = "";
        public int SelectType;
        public string Mac_Group1 = "";
        public string Mac_Group2 = "";
    }
}
