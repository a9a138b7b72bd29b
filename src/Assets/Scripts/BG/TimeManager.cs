/*
 * A clock that starts from UnbiasedTime's reading taken in Init and moves on with Unity's
 * Time.time; call Init before relying on Now.
 */
using System;
using UnityEngine;

public class TimeManager
{
    public static TimeManager instance = new TimeManager();

    private DateTime startTime = DateTime.Now;
    private float startGameTime;

    public void Init()
    {
        startTime = UnbiasedTime.Instance.Now();
        startGameTime = Time.time;
    }

    public DateTime Now()
    {
        return startTime.AddSeconds(Time.time - startGameTime);
    }
}
