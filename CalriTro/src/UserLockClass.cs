/*
 * Tracks one user's error count, lock flag, lock time and lock period.
 */
using System;

public class UserLockClass
{
    public string UserName = "";
    public int ErrorCount;
    public byte LockFlag;
    public DateTime LockDateTime;
    public int LockPeriod;
}
