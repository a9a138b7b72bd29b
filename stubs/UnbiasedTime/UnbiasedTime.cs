// Stand-in for the Unbiased Time plug-in: the device clock, moved on by the player loop's time (a host `wait` lets that time pass).
using System;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();

    public DateTime Now()
    {
        return DateTime.Now.AddSeconds(UnityEngine.Engine.realTime);
    }
}
