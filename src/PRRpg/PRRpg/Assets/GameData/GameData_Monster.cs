using CodeStage.AntiCheat.ObscuredTypes;

// The war map, 3 rows of 3: the war camp in the middle, monster nests in the corners.
public class GameData_Monster
{
    public enum WarFloorBox1DataEnum
    {
        FloorBoxID = 0,
        Floor,
        Building,
    }

    // FloorBoxID, Floor (Floor.FloorType), Building (building id)
    public static ObscuredInt[,] WarFloorBox1 = new ObscuredInt[,]
    {
        { 0, 5, 13 },
        { 1, 6, 0 },
        { 2, 5, 13 },
        { 3, 6, 0 },
        { 4, 7, 14 },
        { 5, 6, 0 },
        { 6, 5, 13 },
        { 7, 6, 0 },
        { 8, 5, 13 },
    };

    public static int GetWarFloorBox1Value(int _floorBoxID, WarFloorBox1DataEnum _enum)
    {
        return (int)WarFloorBox1[_floorBoxID, (int)_enum];
    }
}
