/*
 * Plain mutable holder pairing an AlertSbit integer with an ID.
 */
namespace MSM
{
    public class AlertEnableClass
    {
        public int AlertSbit;
        public int ID;
    }
}
