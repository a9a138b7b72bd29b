/*
 * Regenerates an army count kept in the user profile's setting map as real time passes. Setup runs
 * once the startup manager fires its ready listeners. It first catches up on the time elapsed
 * since the stored timestamp, then polls every second, adding one unit per recovery interval up to
 * the formula's limit. Regaining app focus reruns the catch-up. Both paths read and write the same
 * two setting entries: the count and a Java-long timestamp.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;


public class ArmyBG : MonoBehaviour, IReadyListener
{
    private const int ArmyID = 1000;
    private const int ArmyLastUpdatedID = 1010;

    private static ArmyBG instance;

    public Sprite[] EnemySprite;

    public static ArmyBG GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            bigCheck();
        }
    }

    void Start()
    {
        GameStartUpManager.GetInstance().SubscribeStartGame(this);
    }

    public void OnReady()
    {
        Setup();
    }

    public void Setup()
    {
        bigCheck();
        InvokeRepeating("Loop1s", 1f, 1f);
    }

    public void Stop()
    {
        if (IsInvoking("Loop1s"))
        {
            CancelInvoke("Loop1s");
        }
    }
    public void Opening()
    {

    }

    public void Closing()
    {

    }

    public void Exit()
    {

    }

    void dataInput()
    {

    }


    public void PressExit()
    {

    }

    void Loop1s()
    {
        checkTime();
    }

    void bigCheck()
    {
        var userProfile = StaticHelper.GetUserProfile();
        DateTime now = UnbiasedTime.Instance.Now();
        // With no stored timestamp there is nothing to catch up from, so nothing changes.
        if (!userProfile.getUserSettingMap().ContainsKey(ArmyLastUpdatedID))
        {
            return;
        }

        DateTime latest = StaticHelper.getTimeFromJavaLong(userProfile.getUserSettingMap()[ArmyLastUpdatedID].getCount());
        TimeSpan delta = now - latest;

        if (now > latest)
        {
            // Integer division keeps only whole intervals: 250 s elapsed with a 60 s recovery time
            // gives 4 units.
            int recover = (int) (delta.TotalSeconds/MelsatixFormula.GetInstance().GetArmyRecoverTime());
            userProfile.getUserSettingMap()[ArmyID].setCount(Math.Min(userProfile.getUserSettingMap()[ArmyID].getCount() + recover, MelsatixFormula.GetInstance().GetArmyLimit()));

            // The timestamp moves forward only by the intervals credited (4 × 60 = 240 s), so the
            // leftover 10 s counts toward the next unit.
            latest += new TimeSpan(0, 0, recover * MelsatixFormula.GetInstance().GetArmyRecoverTime());
            userProfile.getUserSettingMap()[ArmyLastUpdatedID].setCount(StaticHelper.getTimeInJavaLong(latest));
        }
    }

    void checkTime()
    {
        var userProfile = StaticHelper.GetUserProfile();
        DateTime now = UnbiasedTime.Instance.Now();
        DateTime latest = StaticHelper.getTimeFromJavaLong(userProfile.getUserSettingMap()[ArmyLastUpdatedID].getCount());
        // One unit is due once a full interval has passed since the timestamp.
        latest += new TimeSpan(0, 0, MelsatixFormula.GetInstance().GetArmyRecoverTime());
        if (now > latest)
        {
            userProfile.getUserSettingMap()[ArmyID].setCount(Math.Min(userProfile.getUserSettingMap()[ArmyID].getCount() + 1, MelsatixFormula.GetInstance().GetArmyLimit()));
            // The timestamp resets to now rather than latest plus one interval, so any time beyond
            // the interval is not carried over.
            userProfile.getUserSettingMap()[ArmyLastUpdatedID].setCount(StaticHelper.getTimeInJavaLong(now));
        }
    }

    public Sprite GetEnemySprite(int id)
    {
        return EnemySprite[id];
    }
}
