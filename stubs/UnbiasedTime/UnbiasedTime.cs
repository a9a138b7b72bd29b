// Stand-in for the Unbiased Time plug-in: the device clock.
using System;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
