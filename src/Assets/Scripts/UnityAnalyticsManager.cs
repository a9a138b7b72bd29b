/*
 * Sends every analytics event through LogEvent, which only writes a debug log line;
 * UserBuyDataEvent with value x logs "[Analytics] UserBuyData : x". The enum-based events use the
 * member name as the value, so UserCreateNewAccount logs that name.
 */
using UnityEngine;

public class UnityAnalyticsManager
{
    public static void UserGameDataEvent(UserGameDataEventType _type)
    {
        LogEvent("UserGameData", _type.ToString());
    }

    public static void UserOtherDataEvent(UnityAnalyticsOtherDataType _type)
    {
        LogEvent("UserOtherData", _type.ToString());
    }

    public static void UserLevelUpIslandDataEvent(string _value)
    {
        LogEvent("UserLevelUpIslandData", _value);
    }

    public static void UserLevelUpBuildingDataEvent(string _value)
    {
        LogEvent("UserLevelUpBuildingData", _value);
    }

    public static void UserLuckDropDataEvent(string _value)
    {
        LogEvent("UserLuckDropData", _value);
    }

    public static void UserBuyDataEvent(string _value)
    {
        LogEvent("UserBuyData", _value);
    }

    private static void LogEvent(string _event, string _value)
    {
        Debug.Log(string.Format("[Analytics] {0} : {1}", _event, _value));
    }
}
