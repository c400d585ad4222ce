/// <summary>
/// Holds a device MAC with eight-slot State and Control integer arrays and an eight-slot Configure
/// string array.
/// </summary>
public class DeviceControlConfigureClass
{//此用于设备控制配置类
    public string MAC_Address = "";
    public int[] State;             //状态
   public int[] Control;           //控制    
    public string[] Configure;      //配置 
  public DeviceControlConfigureClass()
    {
        State = new int[8];
        Control = new int[8];
        Configure = new string[8];
    }
}
