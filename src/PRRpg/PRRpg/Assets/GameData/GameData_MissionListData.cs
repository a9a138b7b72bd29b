using CodeStage.AntiCheat.ObscuredTypes;

// The mission list (quests). Rows are mission ids.
// Requirement ids: a res id counted from the logged actions (6011 = wood collected, 1 = coins,
// 40000 = house missions completed);
// 32000 + building id: that many such buildings (ReqCount);
// 36000 + building id: ReqSubVal such buildings at level ReqCount or more.
public class GameData_MissionListData
{
    public enum MissionListDataEnum
    {
        MissionID = 0,
        UnLock,
        UnLockReq,
        UnLockCount,
        Requirement1,
        ReqCount1,
        ReqSubVal1,
        Requirement2,
        ReqCount2,
        ReqSubVal2,
        Requirement3,
        ReqCount3,
        ReqSubVal3,
        RewardType1,
        RewardCount1,
        RewardType2,
        RewardCount2,
    }

    // MissionID, UnLock (mission to finish first), UnLockReq (res id), UnLockCount,
    // Requirement1..3 (id, count, sub value), Reward1..2 (res id, count)
    public static ObscuredInt[,] MissionListData = new ObscuredInt[,]
    {
        { 0, -1, -1, 0,  32003, 2, 0,  -1, 0, 0,  -1, 0, 0,  1, 200, 3, 20 },
        { 1, 0, -1, 0,  6011, 10, 0,  -1, 0, 0,  -1, 0, 0,  1, 150, 3, 20 },
        { 2, 1, -1, 0,  36003, 2, 1,  -1, 0, 0,  -1, 0, 0,  2, 3, 3, 30 },
        { 3, 0, 0, 3,  1, 1000, 0,  -1, 0, 0,  -1, 0, 0,  2, 5, 3, 40 },
        { 4, 2, -1, 0,  32005, 2, 0,  32006, 2, 0,  -1, 0, 0,  1, 300, 3, 40 },
        { 5, 4, 0, 5,  6025, 3, 0,  6026, 3, 0,  -1, 0, 0,  2, 5, 3, 50 },
        { 6, 1, -1, 0,  40000, 5, 0,  -1, 0, 0,  -1, 0, 0,  1, 300, 3, 30 },
    };

    public static int GetMissionListValue(int _missionID, MissionListDataEnum _enum)
    {
        return (int)MissionListData[_missionID, (int)_enum];
    }
}
