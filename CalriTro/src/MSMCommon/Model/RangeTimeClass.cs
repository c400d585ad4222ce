/*
 * Holds a sound-enable flag with start and end times stored as strings, so any time-format
 * checking happens wherever they are parsed.
 */
namespace MSMCommon.Model
{
    public  class RangeTimeClass
    {
        public int EnableSoundFlag;
        public string StartTime = "";
        public string EndTime = "";

    }
}
