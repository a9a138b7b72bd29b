using CodeStage.AntiCheat.ObscuredTypes;

// The adventure map, 3 rows of 3; AdventureIndex is the stage (GameData_AdventureBattleData row), -1 none.
public class GameData_AdventureFloorBox
{
    public enum AdventureFloorBoxDataEnum
    {
        FloorBoxID = 0,
        Floor,
        AdventureIndex,
    }

    // FloorBoxID, Floor (Floor.FloorType), AdventureIndex
    public static ObscuredInt[,] AdventureFloorBoxData = new ObscuredInt[,]
    {
        { 0, 2, -1 },
        { 1, 9, 1 },
        { 2, 10, 2 },
        { 3, 8, 0 },
        { 4, 11, 3 },
        { 5, 2, -1 },
        { 6, 12, 4 },
        { 7, 2, -1 },
        { 8, 13, 5 },
    };

    public static int GetAdventureFloorBoxValue(int _floorBoxID, AdventureFloorBoxDataEnum _enum)
    {
        return (int)AdventureFloorBoxData[_floorBoxID, (int)_enum];
    }
}
