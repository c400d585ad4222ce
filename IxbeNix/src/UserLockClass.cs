/*
 * Holds a user's lock record: error count, lock time, lock flag byte and lock period, all starting
 * at zero.
 */
using System;

public class UserLockClass
{//此用户用户锁定类
   public string UserName;
    public int ErrorCount;
    public DateTime LockDateTime;
    public byte LockFlag;
    public int LockPeriod;
    public UserLockClass()
    {
        UserName = "";
        ErrorCount = 0;
        LockDateTime = new DateTime();
        LockFlag = 0;
        LockPeriod = 0;
    }
}
