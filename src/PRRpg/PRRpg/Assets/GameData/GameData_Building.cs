/*
 * Holds static game-balance tables for buildings and reads them by row and column. BuildingData
 * rows are indexed by building type id and its columns by BuildingDataEnum, while the upgrade,
 * upgrade-level and resource-level tables are indexed by level or building id and by their own
 * enums. The tables are static and are read as ints through small getters, so they must be filled
 * before any getter runs, or a NullReferenceException follows. Level-based helpers derive sell
 * value, time reduction, storage, extra resource count and work coin from a building level with
 * fixed formulas. Context-menu methods dump the tables to the console.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;

//BuildingData Table 참조 하시오.
public partial class GameData_Building : MonoBehaviour
{
    // BuildingData
    public static ObscuredInt[,] BuildingData;

    /*
     * Building Sell Table
    Building.BuildingType,ResourceType,SellOutValue|
    Object Sell Table
    BuildingObjUI.BuildingObjType,ResourceType,SellOutValue|
     */
    public static ObscuredString SellList;

    // UpgradeData
    // House
    public static ObscuredInt[,] UpGradeData0;
    // Building
    public static ObscuredInt[,] UpGradeData1;

    // UpGrade Levle Table
    public static ObscuredInt[,] UpGradeType0;
    public static ObscuredInt[,] UpGradeType1;
    public static ObscuredInt[,] UpGradeType2;

    // Building Res Level Count
    public static ObscuredInt[,] BuildingResLevelCountData;

    // 인게임 Start 시 딱 한번만 호출한다.
    public static void InitBuildingData()
    {
        // Logs the whole BuildingData table, one line per building with space-separated column
        // values; GetLength throws if the table has not been assigned yet.
        int buildingCount = BuildingData.GetLength(0);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < buildingCount; i++)
        {
            for (int j = 0; j < BuildingData.GetLength(1); j++)
            {
                sb.Append(string.Format("{0} ", GetBuildingValue(i, (BuildingDataEnum)j)));
            }
            sb.Append("\r\n");
        }
        Debug.Log(sb.ToString());
    }

    /// <summary>
    /// Same dump as InitBuildingData, but as an instance method so it can be run from the
    /// component's context menu in the Inspector.
    /// </summary>
    [ContextMenu("PrintBuildingData")]
    public void PrintBuildingData()
    {
        int buildingCount = BuildingData.GetLength(0);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < buildingCount; i++)
        {
            for (int j = 0; j < BuildingData.GetLength(1); j++)
            {
                sb.Append(string.Format("{0} ", GetBuildingValue(i, (BuildingDataEnum)j)));
            }
            sb.Append("\r\n");
        }
        Debug.Log(sb.ToString());
    }

    [ContextMenu("PrintSellOutVal")]
    public void PrintSellOutVal()
    {
        // For each row, logs the building type, the resource type of the first sell-out entry and
        // its amount; the row index is cast to Building.BuildingType, so row order has to follow
        // that enum.
        int buildingCount = BuildingData.GetLength(0);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < buildingCount; i++)
        {
            sb.Append(string.Format("{0} SellOut : {1} {2}",
                (Building.BuildingType)i, (ResourceType)GetBuildingValue(i, BuildingDataEnum.SellOutReqType1), GetBuildingValue(i, BuildingDataEnum.SellOutVal1)));
            sb.Append("\r\n");
        }
        Debug.Log(sb.ToString());
    }

    // BuildingData 값 가져오기
    public static int GetBuildingValue(Building.BuildingType _buildingType, BuildingDataEnum _enum)
    {
        return GetBuildingValue((int)_buildingType, _enum);
    }

    /// <summary>
    /// An id outside the rows, or an enum value past the last column, throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int GetBuildingValue(int _id, BuildingDataEnum _enum)
    {
        return (int)BuildingData[_id, (int)_enum];
    }

    public static int GetSellValueByLevel(Building.BuildingType _buildingType, int _buildingLevel)
    {
        int retNum = 0;
        retNum = GetBuildingValue(_buildingType, BuildingDataEnum.SellOutVal1);
        // Level 1 keeps the table value; level 2 adds 10 and each further level adds 20 more, so a
        // base of 50 gives 60 at level 2 and 50 + 10 + 40 = 100 at level 4.
        if (_buildingLevel > 1)
        {
            retNum = retNum + (10 + (_buildingLevel - 2) * 20);
        }
        return retNum;
    }

    public static int GetSortOrder(int _buildingID)
    {
        // Maps the floor box type to a sort rank, lower first; any type not listed falls through
        // to 100.
        FloorBox.FloorBoxType _floorBoxType = (FloorBox.FloorBoxType)GetBuildingValue(_buildingID, BuildingDataEnum.FloorBoxType);
        switch (_floorBoxType)
        {
            case FloorBox.FloorBoxType.MAIN:
                return 10;
            case FloorBox.FloorBoxType.TREE:
                return 20;
            case FloorBox.FloorBoxType.FOOD:
                return 30;
            case FloorBox.FloorBoxType.FARM:
                return 50;
            case FloorBox.FloorBoxType.STORE:
                return 70;
            case FloorBox.FloorBoxType.SHOP:
                return 80;
            case FloorBox.FloorBoxType.DEFENCE:
                return 90;
        }
        return 100;
    }

    [ContextMenu("PrintSellList")]
    public void PrintSellList()
    {
        // SellList holds 'type,resource,value' entries separated by '|'; empty pieces such as
        // after a trailing '|' are dropped, and an entry with fewer than three fields or a
        // non-number throws while parsing.
        string[] _sellDatas = SellList.ToString().Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < _sellDatas.Length; i++)
        {
            string[] _sellData = _sellDatas[i].Split(',');
            sb.Append(string.Format("{0} Sell : {1} {2}",
                (Building.BuildingType)(int.Parse(_sellData[0])), (ResourceType)(int.Parse(_sellData[1])), (int.Parse(_sellData[2]))));

            sb.Append("\r\n");
        }
        Debug.Log(sb.ToString());
    }

    public static string GetSellList()
    {
        return SellList;
    }

    // 건물 Upgrade Data

    public enum UpGradeType
    {
        HOUSE = 0,
        BUILDING = 1,
        STORE = 2
    }

    /// <summary>
    /// Column indices of the upgrade tables: a level id followed by up to four resource type and
    /// count pairs, in table column order.
    /// </summary>
    public enum UpGradeDataEnum
    {
        LevelID = 0,
        ResType1,
        Count1,
        ResType2,
        Count2,
        ResType3,
        Count3,
        ResType4,
        Count4,
    }
    /*
    LevelID,ResType1,Count1,ResType2,Count2,ResType3,Count3,ResType4,Count4

    1,2,5
    2,2,10,3,10
    3,2,20,3,20,4,2
    */

    public static int GetUpgradeValue(int _upgradeTypeID, int _level, UpGradeDataEnum _enum)
    {
        // HOUSE reads UpGradeData0; BUILDING, STORE and any other id all read UpGradeData1. The
        // level is used directly as the row index.
        switch ((UpGradeType)_upgradeTypeID)
        {
            case UpGradeType.HOUSE:
                return (int)UpGradeData0[_level, (int)_enum];
            case UpGradeType.BUILDING:
                return (int)UpGradeData1[_level, (int)_enum];
            case UpGradeType.STORE:
                return (int)UpGradeData1[_level, (int)_enum];
        }
        return (int)UpGradeData1[_level, (int)_enum];
    }


    public enum UpGradeTypeDataEnum
    {
        LevelID = 0,
        Exp
    }

    public static int GetUpgradeTypeValue(int _upgradeTypeID, int _level, UpGradeTypeDataEnum _enum)
    {
        // Each upgrade type has its own level table; an id other than 0, 1 or 2 falls back to the
        // house table UpGradeType0.
        switch (_upgradeTypeID)
        {
            case (int)UpGradeType.HOUSE:
                return (int)UpGradeType0[_level, (int)_enum];
            case (int)UpGradeType.BUILDING:
                return (int)UpGradeType1[_level, (int)_enum];
            case (int)UpGradeType.STORE:
                return (int)UpGradeType2[_level, (int)_enum];
        }
        return (int)UpGradeType0[_level, (int)_enum];
    }

    // UpgradeType 값 가져오기 끝


    // BuildingResLevelCountData 값 가져오기 시작
    // LevelCountData
    public enum BuildingResLevelCountDataEnum
    {
        /// <summary>
        /// Columns come in level/count pairs, up to three per building id.
        /// </summary>
        Level1 = 0,
        Count1,
        Level2,
        Count2,
        Level3,
        Count3,
    }

    public static int GetBuildingResLevelCountValue(Building.BuildingType _buildingType, BuildingResLevelCountDataEnum _enum)
    {
        return GetBuildingResLevelCountValue((int)_buildingType, _enum);
    }

    public static int GetBuildingResLevelCountValue(int _buildingID, BuildingResLevelCountDataEnum _enum)
    {
        return (int)BuildingResLevelCountData[_buildingID, (int)_enum];
    }
    // BuildingResLevelCountData 값 가져오기 끝

    public static int GetSubTimeValueByLevel(int _buildingLevel)
    {
        int retNum = 0;
        // A reduction percent of 3 per level above 1: level 1 gives 0, level 4 gives 9.
        retNum = (_buildingLevel-1) * 2 + (_buildingLevel-1);
        return retNum;
    }

    public static int GetSubTimeValueByLevel(int _buildingLevel, int _time)
    {
        int _subPercent = 0;
        _subPercent = GetSubTimeValueByLevel(_buildingLevel);

        // Shrinks the time by that percent and truncates toward zero: time 50 at level 2 is 50 -
        // 50 * 0.03 = 48.5, returned as 48. From level 35 the percent passes 100 and the result
        // becomes negative.
        return (int)(_time + _time * ((-1.0f * _subPercent) / 100.0f));
    }

    public static int GetStoreValueByLevel(int _buildingLevel)
    {
        int retNum = 0;
        // Adds 1.5 per level above 1, rounded down: level 2 gives 1, level 4 gives 4 (from 4.5).
        retNum = (int)Mathf.Floor(((_buildingLevel - 1) / 2.0f) * 3);
        return retNum;
    }

    public static int GetResCountByLevel(int _buildingLevel)
    {
        int retNum = 0;
        // Half the level rounded down: level 5 gives 2, so a base count of 3 becomes 5 in the
        // overload below.
        retNum = (int)Mathf.Floor(_buildingLevel / 2.0f);
        return retNum;
    }

    public static int GetResCountByLevel(int _buildingLevel, int _count)
    {
        int _plusCount = 0;
        _plusCount = GetResCountByLevel(_buildingLevel);

        return _count + _plusCount;
    }

    public static int GetWorkCoinByLevel(int _buildingLevel)
    {
        int retNum = 0;
        // Five coins per level above 1: level 3 gives 10.
        retNum = (int)Mathf.Floor((_buildingLevel-1) * 5);
        return retNum;
    }



    /// <summary>
    /// Column indices of BuildingData in table order; inserting or reordering members shifts every
    /// later column read through GetBuildingValue.
    /// </summary>
    public enum BuildingDataEnum
    {
        BuildingID = 0,
        FloorBoxType,
        TypeIndex,
        SubeType,
        CreateDay,
        SellOutReqType1,
        SellOutVal1,
        AddActor,
        ActorID,
        StoreVal,
        CivilVal,
        DefenceVal,
        UseResType1,
        UseCount1,
        UseResType2,
        UseCount2,
        UseResType3,
        UseCount3,
        UseResType4,
        UseCount4,
        UseResType5,
        UseCount5,
        GetResType1,
        GetCount1,
        GetResType2,
        GetCount2,
        GetResType3,
        GetCount3,
        GetResType4,
        GetCount4,
        GetResType5,
        GetCount5,
        GetTime,
        WorkCoin,
        WorkTime,
        WorkerCount,
        UpGradeType,
        MissionType,
        BuildResType,
        BuildResCount,
        BuildResLevel,
        BuildMaxCount,
        BuildWorkerCount,
        BuildTime,
        Special,
    }
    /*
    BuildingID, FloorBoxType, TypeIndex, SubType, CreateDay,
    Sell Res ResourceType(ResID), Value,
    AddActor, ActorType(ActorEnum ID),
    StoreVal, CivilVal, DefenceVal
    Use Res1 ResourceType(ResID), Value, // 비용표시 1번째 칸
    Use Res2 ResourceType(ResID), Value, // 비용표시 2번째 칸
    Use Res3 ResourceType(ResID), Value,
    Use Res4 ResourceType(ResID), Value,
    Use Res5 ResourceType(ResID), Value, // 아이템 2개 옆에 붙음
    Get Res1 ResourceType(ResID), Value, // 아웃풋 1번째 칸
    Get Res2 ResourceType(ResID), Value, // 아웃풋 2번째 칸
    Get Res3 ResourceType(ResID), Value,
    Get Res4 ResourceType(ResID), Value,
    Get Res5 ResourceType(ResID), Value, // 아이템 2개 옆에 붙음
    GetTime,
    WorkCoin, WorkTime, WorkerCount,
    UpGradeType,
    MissionType,
    BuildResType, BuildResCount, BuildResLevel, BuildMaxCount, BuildWorkerCount, BuildTime,
    Special
    */
}
