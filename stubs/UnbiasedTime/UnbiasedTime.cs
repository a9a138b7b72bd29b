// Stand-in for the Unbiased Time plug-in: the device clock, moved on by the player loop's time (a host `wait` lets that time pass).
// Like a device's clock it never goes back: the last time it gave is kept with the PlayerPrefs, and a new start goes on from there.
using System;
using UnityEngine;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();

    private string dataPath;
    private double offset;

    public DateTime Now()
    {
        if (dataPath != Engine.DataPath || Engine.realTime == 0)
        {
            dataPath = Engine.DataPath;
            long last;
            long.TryParse(PlayerPrefs.GetString("UnbiasedTime.Now", "0"), out last);
            offset = Math.Max(0, (new DateTime(last) - DateTime.Now).TotalSeconds);
        }
        DateTime now = DateTime.Now.AddSeconds(offset + Engine.realTime);
        PlayerPrefs.SetString("UnbiasedTime.Now", now.Ticks.ToString());
        return now;
    }
}
