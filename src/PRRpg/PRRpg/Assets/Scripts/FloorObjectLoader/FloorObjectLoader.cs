/*
 * Loads prefabs by name from Unity Resources folders and returns a new instance of each, building
 * the path from a folder constant plus a format string. Floors are named by the FloorType number;
 * buildings, build animations and in-house buildings by enum member names; building objects by the
 * given string. Each loader returns null when no prefab exists at the path, so callers must check
 * the result.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class FloorObjectLoader : MonoBehaviour
{
    public static string PATH_FLOOR = "Prefabs/Floor/";
    public static string PATH_BUILDING = "Prefabs/Building/";
    public static string PATH_BUILDING_OBJ = "Prefabs/BuildingObj/";
    public static string PATH_MONSTER = "Prefabs/Monster/";
    public static string PATH_BUILDING_INHOUSE = "Prefabs/BuildingInHouse/";


    public static string NAME_FLOOR = "Floor{0}";
    public static string NAME_BUILDING = "{0}";
    public static string NAME_BUILDING_OBJ = "{0}";
    public static string NAME_MONSTER = "{0}";
    public static string NAME_BUILDING_INHOUSE = "{0}";

    public static GameObject ResLoadFloor(Floor.FloorType _floorType)
    {
        // The enum's integer value names the file: Floor3 loads Prefabs/Floor/Floor3, and
        // FloorNULL asks for Floor-1.
        GameObject _prefabFloor = Resources.Load(PATH_FLOOR + string.Format(FloorObjectLoader.NAME_FLOOR, (int)_floorType), typeof(GameObject)) as GameObject;
        if (_prefabFloor)
        {
            return GameObject.Instantiate(_prefabFloor);
        }
        return null;
    }
    public static GameObject ResLoadBuilding(Building.BuildingType _buildingType)
    {
        // The enum member name is the prefab name inside Prefabs/Building/.
        GameObject _prefabBuilding = Resources.Load(PATH_BUILDING + string.Format(FloorObjectLoader.NAME_BUILDING, _buildingType.ToString()), typeof(GameObject)) as GameObject;
        if (_prefabBuilding)
        {
            return GameObject.Instantiate(_prefabBuilding);
        }
        return null;
    }

    public static GameObject ResLoadBuildingObj( string _buildingObjName )
    {
        GameObject _prefabBuildingObj = Resources.Load(PATH_BUILDING_OBJ + string.Format(FloorObjectLoader.NAME_BUILDING_OBJ, _buildingObjName), typeof(GameObject)) as GameObject;
        if (_prefabBuildingObj)
        {
            return GameObject.Instantiate(_prefabBuildingObj);
        }
        return null;
    }

    public static GameObject ResLoadMonster( Monster.MonsterType _monsterName )
    {
        // string.Format writes the enum's member name, so the prefab is named after its
        // MonsterType member.
        GameObject _prefabMonster = Resources.Load(PATH_MONSTER + string.Format(FloorObjectLoader.NAME_MONSTER, _monsterName), typeof(GameObject)) as GameObject;
        if (_prefabMonster)
        {
            return GameObject.Instantiate(_prefabMonster);
        }
        return null;
    }

    // 건물 미리 배치 하기
    public static GameObject ResLoadBuildAnim(Building.BuildType _buildType)
    {
        // Uses the same folder as ResLoadBuilding, so a BuildType and a BuildingType with the same
        // name load the same prefab.
        GameObject _prefabBuildAnim = Resources.Load(PATH_BUILDING + string.Format(FloorObjectLoader.NAME_BUILDING, _buildType.ToString()), typeof(GameObject)) as GameObject;
        if (_prefabBuildAnim)
        {
            return GameObject.Instantiate(_prefabBuildAnim);
        }
        return null;
    }

    // 집안에 배치할 건물 로드
    public static GameObject ResLoadBuildingInHouse(Building.BuildingType _buildingType)
    {
        GameObject _prefabBuildingInHouse = Resources.Load(PATH_BUILDING_INHOUSE + string.Format(FloorObjectLoader.NAME_BUILDING_INHOUSE, _buildingType.ToString()), typeof(GameObject)) as GameObject;
        if (_prefabBuildingInHouse)
        {
            return GameObject.Instantiate(_prefabBuildingInHouse);
        }
        return null;
    }
}
