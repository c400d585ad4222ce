/*
 * Pairs a MAC address with eight State, Control and Configure slots; the ints start at 0 and the
 * strings start null.
 */
using System;

public class DeviceControlConfigureClass
{
    public String MAC_Address = "";
    public int[] State = new int[8];
    public int[] Control = new int[8];
    public String[] Configure = new String[8];
}
