/// <summary>
/// Holds a start time and an end time as strings plus an integer sound flag.
/// </summary>
public class RangeTimeClass
{//时间段起止
  public  string StartTime;
  public  string EndTime;
    public int EnableSoundFlag;

    public RangeTimeClass()
    {
        StartTime = "";
        EndTime = "";
        EnableSoundFlag = 0;
    }
}
