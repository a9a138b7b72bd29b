/*
 * Holds the model of a building standing on a floor box. FloorBox loads the prefab, calls Init
 * once, and then drives its level, mirroring and sprite sorting through this class. Init hands the
 * owning floor box to every FarmPet under the model, inactive ones included. The building type is
 * looked up in GameData_Building to pick the animation workers play on it.
 */
using UnityEngine;

// The building model standing on a floor box (Prefabs/Building/<BuildingType>).
public class Building : MonoBehaviour
{
    // Row of GameData_Building.BuildingData: _ID_FloorBoxType_TypeIndex_Name_SubType_CreateDay.
    public enum BuildingType
    {
        _0_NULL_0_NULL_0_0 = 0,
        _1_CASTLE_0_CASTLE_0_0,
        _2_RUBBLISH_0_RUBBISH_0_0,
        _3_MAIN_0_HOUSE_0_0,
        _4_MAIN_1_BIGHOUSE_0_0,
        _5_TREE_0_LUMBERCAMP_0_0,
        _6_FARM_0_WHEATFARM_0_0,
        _7_FARM_1_CHICKENFARM_0_0,
        _8_FOOD_0_BAKERY_0_0,
        _9_FOOD_1_FISHINGHUT_0_0,
        _10_STORE_0_WAREHOUSE_0_0,
        _11_SHOP_0_MARKET_0_0,
        _12_DEFENCE_0_SMITHY_0_0,
        _13_MONSTER_0_MONSTERNEST_0_0,
        _14_WAR_0_WARCAMP_0_0,
        _15_LUCKDROP_0_LUCKDROP_0_0,
    }

    // The building-site model shown while a building is being built.
    public enum BuildType
    {
        BuildAnim = 0,
    }

    [Header("Setting")]
    public AudioClip audioClip;

    [Header("State")]
    public BuildingType buildingType;
    /// <summary>
    /// Starts at 1 and is overwritten by Init through SetLevel. Nothing shown here changes the
    /// model when the level changes.
    /// </summary>
    public int level = 1;

    public MovePointer movePointer;
    /// <summary>
    /// Null until Init runs. GetWorkingType checks for null, so an uninitialised model falls
    /// through to the work of its type.
    /// </summary>
    private FloorBox floorBox;

    public void Init(FloorBox _floorBox, BuildingType _buildingType, int _level)
    {
        floorBox = _floorBox;
        buildingType = _buildingType;
        SetLevel(_level);

        FarmPet[] _pets = GetComponentsInChildren<FarmPet>(true);
        for (int i = 0; i < _pets.Length; i++)
        {
            _pets[i].Init(_floorBox);
        }
    }

    public void SetLevel(int _level)
    {
        level = _level;
    }

    public void Flip(bool _flip)
    {
        // Mirrors by a negative x scale and resets y and z to 1, so any other scale on the model's
        // root is replaced.
        transform.localScale = new Vector3(_flip ? -1f : 1f, 1f, 1f);
    }

    public void SetOrderLayer(int _orderLayer)
    {
        // Every sprite under the model gets the same order, inactive ones included. FloorBox
        // passes its own order layer plus 2, so the building draws over its floor.
        SpriteRenderer[] _sprites = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < _sprites.Length; i++)
        {
            _sprites[i].sortingOrder = _orderLayer;
        }
    }

    public BuildingType GetBuildingType()
    {
        return buildingType;
    }

    public AudioClip GetAudioClip()
    {
        return audioClip;
    }

    // Builders while its floor box is being built, then the work of its type.
    public ActorWorker.WorkingType GetWorkingType()
    {
        if (floorBox != null && floorBox.IsBuilding())
        {
            return ActorWorker.WorkingType.Build_Building;
        }
        switch ((FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.FloorBoxType))
        {
            case FloorBox.FloorBoxType.TREE:
                return ActorWorker.WorkingType.Cut_Tree;
            case FloorBox.FloorBoxType.FARM:
                return ActorWorker.WorkingType.Work_In_Field;
            case FloorBox.FloorBoxType.RUBBLISH:
            case FloorBox.FloorBoxType.DEFENCE:
            case FloorBox.FloorBoxType.MONSTER:
                return ActorWorker.WorkingType.Hit_Stone;
        }
        // Floor-box types not listed above, such as MAIN, FOOD or STORE, get the generic
        // in-building work.
        return ActorWorker.WorkingType.Work_In_Building;
    }

    public int GetFloorBoxTypeIndex()
    {
        return GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.TypeIndex);
    }

    // The walk area inside the building (its farm pets walk there), if the model has one.
    public MovePointer GetMovePointer()
    {
        if (movePointer == null)
        {
            // The result is cached. If the model has no MovePointer, the field stays null and the
            // search repeats on every call.
            movePointer = GetComponentInChildren<MovePointer>(true);
        }
        return movePointer;
    }
}
