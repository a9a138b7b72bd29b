using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

// House missions: what a house (MAIN floor box) asks for and what it gives back.
// Rows are mission ids; the building's MissionType column picks the mission type.
public class GameData_MissionData
{
    // seconds before a house asks again (shorter while there are fewer than 6 houses)
    public const long NEXT_MISSION_CREATE_TIME = 300;

    public const ResourceType PASS_MISSION_RES_TYPE = ResourceType.Gems;
    public const int PASS_MISSION_RES_COUNT = 2;
    public const ResourceType SKIP_NEXT_MISSION_TIME_RES_TYPE = ResourceType.Gems;
    public const int SKIP_NEXT_MISSION_TIME_RES_COUNT = 1;

    public enum MissionSetDataEnum
    {
        Require1Type = 0,
        Require1Count,
        Require2Type,
        Require2Count,
        Require3Type,
        Require3Count,
        Require4Type,
        Require4Count,
        Require5Type,
        Require5Count,
        Reward1Type,
        Reward1Count,
        Reward2Type,
        Reward2Count,
        Reward3Type,
        Reward3Count,
        MissionType,
        Level,
    }

    // Require1..5 (res id, count), Reward1..3 (res id, count; 102 = building exp), MissionType, Level
    public static ObscuredInt[,] MissionSetData = new ObscuredInt[,]
    {
        { 6011, 2, -1, 0, -1, 0, -1, 0, -1, 0,  1, 50, 102, 10, -1, 0,  0, 1 },
        { 6001, 3, -1, 0, -1, 0, -1, 0, -1, 0,  1, 60, 102, 10, -1, 0,  0, 1 },
        { 6011, 2, 6001, 2, -1, 0, -1, 0, -1, 0,  1, 100, 102, 15, -1, 0,  0, 1 },
        { 6014, 2, -1, 0, -1, 0, -1, 0, -1, 0,  1, 120, 102, 20, -1, 0,  0, 2 },
        { 6004, 2, 6011, 3, -1, 0, -1, 0, -1, 0,  1, 150, 102, 20, 6029, 1,  0, 2 },
        { 6016, 3, -1, 0, -1, 0, -1, 0, -1, 0,  1, 200, 102, 25, -1, 0,  0, 3 },
        { 6014, 2, 6016, 2, -1, 0, -1, 0, -1, 0,  1, 250, 102, 30, -1, 0,  0, 3 },
        { 6014, 3, 6004, 3, 6016, 3, -1, 0, -1, 0,  1, 400, 102, 40, 6029, 1,  0, 5 },
        { 6014, 3, 6004, 3, -1, 0, -1, 0, -1, 0,  1, 300, 102, 30, -1, 0,  1, 3 },
        { 6016, 4, 6011, 4, -1, 0, -1, 0, -1, 0,  1, 400, 102, 40, 6029, 1,  1, 4 },
        { 6014, 4, 6016, 4, 6011, 4, -1, 0, -1, 0,  1, 600, 102, 50, -1, 0,  1, 5 },
    };

    public static int GetMissionSetData(int _missionID, MissionSetDataEnum _enum)
    {
        if (_missionID < 0 || _missionID >= MissionSetData.GetLength(0))
        {
            return -1;
        }
        return (int)MissionSetData[_missionID, (int)_enum];
    }

    // how many missions of this type are open at this level (_levelIndex = island level - 1)
    public static int GetMissionData(int _missionType, int _levelIndex)
    {
        return GetMissionIDs(_levelIndex + 1, _missionType, false).Count;
    }

    // a random mission of this type for the island level, other than _exceptMissionID when there is another;
    // _sameLevel: only missions of exactly that level. -1 when there is none.
    public static int GetRandomMissionSetDataSubID(int _islandLevel, int _missionType, bool _sameLevel, int _exceptMissionID)
    {
        List<int> ids = GetMissionIDs(_islandLevel, _missionType, _sameLevel);
        if (ids.Count > 1)
        {
            ids.Remove(_exceptMissionID);
        }
        if (ids.Count == 0)
        {
            return -1;
        }
        return ids[UnityEngine.Random.Range(0, ids.Count)];
    }

    private static List<int> GetMissionIDs(int _islandLevel, int _missionType, bool _sameLevel)
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < MissionSetData.GetLength(0); i++)
        {
            int level = GetMissionSetData(i, MissionSetDataEnum.Level);
            if (GetMissionSetData(i, MissionSetDataEnum.MissionType) == _missionType
                && (_sameLevel ? level == _islandLevel : level <= _islandLevel))
            {
                ids.Add(i);
            }
        }
        return ids;
    }
}
