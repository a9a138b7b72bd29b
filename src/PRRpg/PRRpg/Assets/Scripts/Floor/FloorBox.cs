/*
 * Runs one square of the island, the adventure map or the war map. Init sets its id and order,
 * hides the icons, and calls UpdateFloorBox, which reloads the floor and building prefabs whenever
 * the saved UserFloorBox (or a war map's unsaved data) differs from what is shown. Each frame,
 * Update advances a pending build, releases workers once the saved job has stopped, and refreshes
 * the working and mission icons. Builds and jobs go through WorkerController and the workers list,
 * and a build's timer starts only when every assigned worker stands still on this box. Clicks open
 * a UI box or go to ClickWork, which collects, shows or starts a job.
 */
using System.Collections.Generic;
using UnityEngine;

// One square of the island: its floor, the building on it, the actors on it, and its saved UserFloorBox.
public class FloorBox : MonoBehaviour
{
    // Column FloorBoxType of GameData_Building (MAIN = 1: the houses that give missions).
    public enum FloorBoxType
    {
        NULL = 0,
        MAIN,
        TREE,
        FOOD,
        FARM,
        STORE,
        SHOP,
        MONSTER,
        DEFENCE,
        CASTLE,
        RUBBLISH,
        WAR,
        LUCKDROP,
        BUILD,
    }

    // What the working icon over the box shows.
    public enum BuildingWorkType
    {
        NULL = 0,
        BUILDING,
        WORKING,
        FINISH,
    }

    [Header("Layer")]
    public Transform tranChild;
    public Transform tranActor;

    [Header("Icon")]
    public WorkingIcon workingIcon;
    public Transform tranMissionIcon;
    public Transform tranLuckDropIcon;
    public Transform tranArrow;
    public Transform tranDropTimer;

    [Header("State")]
    public int id = -1;
    /// <summary>
    /// Base sorting order: the floor uses it as is and the building uses it plus 2.
    /// </summary>
    public int orderLayer;
    /// <summary>
    /// The state last given to workingIcon. UpdateWorkingIcon touches the icon only when the state
    /// changes.
    /// </summary>
    public BuildingWorkType workType = BuildingWorkType.NULL;

    /// <summary>
    /// Non-null only on a war map. GetData then returns this instead of the saved box, saved items
    /// are not shown, and ReleaseWorkers leaves the saved jobs alone.
    /// </summary>
    private DataObject.UserFloorBox warData;
    private Floor floor;
    private Building building;
    private GameObject buildAnim;
    /// <summary>
    /// False while builders are still walking to the site. It becomes true once UpdateBuild records
    /// the start, or at once for a build restored from the save.
    /// </summary>
    private bool buildTimerStarted;
    /// <summary>
    /// workers holds those assigned to the current job. actors holds everything standing on the
    /// box, monsters included; AddActor and RemoveActor keep it current.
    /// </summary>
    private List<ActorWorker> workers = new List<ActorWorker>();
    private List<ActorObject> actors = new List<ActorObject>();

    #region Init

    // _warData: the box of a war map (not saved); _restore: loaded from the save, a running build keeps its timer.
    public void Init(int _id, int _orderLayer, DataObject.UserFloorBox _warData, bool _restore)
    {
        id = _id;
        orderLayer = _orderLayer;
        warData = _warData;
        name = string.Format("FloorBox{0}", id);

        // All icons start hidden. UpdateFloorBox, CheckMission and Update then turn on the ones
        // the state needs.
        workingIcon.gameObject.SetActive(false);
        tranMissionIcon.gameObject.SetActive(false);
        ShowLuckDropIcon(false);
        ShowArrow(false);
        ShowDropTimer(false);

        UpdateFloorBox(_restore);

        // Only island boxes show again the goods saved as lying on their building.
        if (warData == null)
        {
            foreach (DataObject.UserItem _item in StaticHelper.GetBuildingItem(id).Values)
            {
                MainGame2DUI.Instance().AddItemObjInScreen(this, _item.getItemID(), _item.getCount(), false);
            }
        }
    }

    // Builds the box again from its saved state (after a new building, a move, a flip, an unlock...).
    public void UpdateFloorBox(bool _restore = false)
    {
        DataObject.UserFloorBox _data = GetData();

        Floor.FloorType _floorType = (Floor.FloorType)(int)_data.getFloorID();
        // Prefabs are reloaded only on a change of type, so repeated calls keep the existing
        // objects. A model is loaded even for the NULL building type, and later calls on building
        // rely on that.
        if (floor == null || floor.GetFloorType() != _floorType)
        {
            SetFloor(_floorType);
        }
        Building.BuildingType _buildingType = (Building.BuildingType)_data.getBuildingID();
        if (building == null || building.GetBuildingType() != _buildingType)
        {
            SetBuilding(_buildingType);
        }
        building.SetLevel((int)_data.getLevel());

        Flip(_data.getFlip());
        floor.LockFloor(_data.getLock());
        // A hidden box's GameObject is inactive, so Unity stops calling its Update until it is
        // displayed.
        gameObject.SetActive(_data.getDisplay());

        // The build site is created once per build. If the saved flag is cleared while a site
        // still exists, the site is removed and the real model shown.
        if (_data.getIsBuilding())
        {
            if (buildAnim == null)
            {
                // _restore passes through: a build restored from the save keeps its running timer,
                // while a new build calls for workers.
                StartBuild(_restore);
            }
        }
        else if (buildAnim != null)
        {
            Destroy(buildAnim);
            buildAnim = null;
            building.gameObject.SetActive(true);
        }

        UpdateOrderLayer();
        CheckMission();
    }

    private void SetFloor(Floor.FloorType _floorType)
    {
        if (floor != null)
        {
            // Unity's Destroy takes effect at the end of the frame, but the field is reassigned to
            // the new floor right away.
            Destroy(floor.gameObject);
        }
        GameObject _obj = FloorObjectLoader.ResLoadFloor(_floorType);
        _obj.name = _floorType.ToString();
        // worldPositionStays false keeps the prefab's local transform. The position is then zeroed
        // to centre the floor on tranChild.
        _obj.transform.SetParent(tranChild, false);
        _obj.transform.localPosition = Vector3.zero;

        floor = _obj.GetComponent<Floor>();
        floor.floorType = _floorType;
        floor.Init(this);
        // The floor's RayCastCall forwards hits to this box's RayCastCall tagged FLOOR, which is
        // how Clicked learns what was hit.
        SetClickTarget(_obj, RayCastCall.Caller.FLOOR);
    }

    private void SetBuilding(Building.BuildingType _buildingType)
    {
        if (building != null)
        {
            Destroy(building.gameObject);
        }
        GameObject _obj = FloorObjectLoader.ResLoadBuilding(_buildingType);
        _obj.name = _buildingType.ToString();
        // The building hangs from the floor's sit point, so it moves and hides together with the
        // floor.
        _obj.transform.SetParent(GetSitPoint(), false);
        _obj.transform.localPosition = Vector3.zero;

        building = _obj.GetComponent<Building>();
        building.Init(this, _buildingType, (int)GetData().getLevel());
        SetClickTarget(_obj, RayCastCall.Caller.BUILDING);
    }

    private void SetClickTarget(GameObject _obj, RayCastCall.Caller _caller)
    {
        // Every floor and building prefab must carry a RayCastCall, since the result is used
        // without a null check.
        RayCastCall _rcc = _obj.GetComponent<RayCastCall>();
        _rcc.rayType = RayCastCall.RayType.CHILD;
        _rcc.caller = _caller;
        _rcc.SetRayCastTarget(GetComponent<RayCastCall>());
    }

    #endregion

    #region Update

    void Update()
    {
        if (id == -1)
        {
            return;
        }
        DataObject.UserFloorBox _data = GetData();
        // While a build runs, only the build advances. Workers are dropped once the saved data no
        // longer marks a job, for example after FinishWork.
        if (_data.getIsBuilding())
        {
            UpdateBuild();
        }
        else if (workers.Count > 0 && !_data.getIsWorking())
        {
            ReleaseWorkers();
        }

        UpdateWorkingIcon();
        CheckMission();
        if (GetFloorBoxType() == FloorBoxType.LUCKDROP)
        {
            ShowLuckDropIcon(StaticHelper.CanLuckDrop());
        }
    }

    private void UpdateBuild()
    {
        if (!buildTimerStarted)
        {
            // The clock waits for the builders. The start is recorded through
            // StaticHelper.UpdateBuildDetail and the profile is saved, so a restart restores the
            // build with its timer running.
            if (ALLWorkerReady())
            {
                StaticHelper.UpdateBuildDetail(id);
                buildTimerStarted = true;
                StaticHelper.SaveUserProfile_Locally();
            }
        }
        else if (MonkeyTimer.GetTimeYMDHMSLong() >= GetEndBuildTime())
        {
            StaticHelper.BuildedBuilding(id);
            FinishBuild();
        }
    }

    private void UpdateWorkingIcon()
    {
        BuildingWorkType _type = BuildingWorkType.NULL;
        if (IsBuilding())
        {
            _type = BuildingWorkType.BUILDING;
        }
        else if (IsWorking())
        {
            // FINISH shows when the job's end time has passed, telling the player a click will
            // collect it.
            _type = IsEndWorking() ? BuildingWorkType.FINISH : BuildingWorkType.WORKING;
        }

        if (_type != workType)
        {
            workType = _type;
            workingIcon.gameObject.SetActive(_type != BuildingWorkType.NULL);
            if (_type != BuildingWorkType.NULL)
            {
                workingIcon.SetWorkType(_type);
            }
        }
    }

    #endregion

    #region Build

    private void StartBuild(bool _restore)
    {
        // The site model sits where the building will stand, and the real model stays hidden until
        // FinishBuild.
        buildAnim = FloorObjectLoader.ResLoadBuildAnim(Building.BuildType.BuildAnim);
        buildAnim.transform.SetParent(GetSitPoint(), false);
        buildAnim.transform.localPosition = Vector3.zero;
        building.gameObject.SetActive(false);

        // A restored build asks for no workers. UpdateBuild then goes straight to the end-time
        // check.
        buildTimerStarted = _restore;
        if (!_restore)
        {
            // The job is registered first and then dispatched. AddWorker removes it again once the
            // worker count is full.
            WorkerController.Instance().AddJob(this);
            WorkerController.Instance().StartJob(this);
        }
    }

    public void FinishBuild()
    {
        buildTimerStarted = false;
        if (buildAnim != null)
        {
            Destroy(buildAnim);
            buildAnim = null;
        }
        building.gameObject.SetActive(true);
        UpdateOrderLayer();
        // Clears the workers and their job, so the builders are free for other boxes.
        ReleaseWorkers();

        StaticHelper.SaveUserProfile_Locally();
        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Build);
        MainGame2DUI.Instance().UpdateMissionRequireList(true);
        MainGame2DUI.Instance().UpdateActorInforBox(true);
        MainGame2DUI.Instance().UpdateMissionBar();
    }

    public bool StartedBuildTimer()
    {
        return buildTimerStarted;
    }

    public long GetStartBuildTime()
    {
        return GetData().getStartBuildTime();
    }

    public long GetEndBuildTime()
    {
        return GetData().getEndBuildTime();
    }

    #endregion

    #region Work

    // Uses the building's inputs and sets its workers on a job of WorkTime seconds (shorter by level).
    private bool StartWork()
    {
        Building.BuildingType _buildingType = GetBuildingType();
        int _workTime = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.WorkTime);
        // A building with no WorkTime produces nothing. ClickWork then shows its building menu
        // instead.
        if (_workTime <= 0)
        {
            return false;
        }
        // Two passes over the five input slots: the first only checks, the second spends, so
        // nothing is taken when any input is short. UseResType1 + i * 2 relies on the enum listing
        // each type right before its count.
        for (int i = 0; i < 5; i++)
        {
            int _resType = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.UseResType1 + i * 2);
            int _count = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.UseCount1 + i * 2);
            if (_resType != -1 && !StaticHelper.IsRescoureTypeCountMoreThat(_resType, _count))
            {
                MainGame2DUI.Instance().AddTilpBox(GetSitPoint(), GameText.getInstance().GetMessage(28));
                return false;
            }
        }
        for (int i = 0; i < 5; i++)
        {
            int _resType = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.UseResType1 + i * 2);
            int _count = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.UseCount1 + i * 2);
            if (_resType != -1)
            {
                StaticHelper.UseResourceType(_resType, _count);
                // Each spent input's animation starts SUBOBJITEM_ANIMATION_TIME after the previous
                // one.
                MainGame2DUI.Instance().AddSubObjInScreen(this, _resType, _count, false, i * SubObjItem.SUBOBJITEM_ANIMATION_TIME);
            }
        }

        int _level = GetLevel();
        // The end time is now plus the work time shortened by level. The income, base WorkCoin
        // plus the level bonus, is saved with the job, so FinishWork pays the amount set here.
        long _endTime = MonkeyTimer.NextTimeYMDHMSLong(GameData_Building.GetSubTimeValueByLevel(_level, _workTime));
        long _inCome = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.WorkCoin) + GameData_Building.GetWorkCoinByLevel(_level);
        StaticHelper.SaveFloorBox_Working(id, true, _endTime, _inCome);
        WorkerController.Instance().AddJob(this);
        WorkerController.Instance().StartJob(this);

        StaticHelper.SaveUserProfile_Locally();
        MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);
        return true;
    }

    // Drops the job's goods and coins on the box; every few jobs an adventure gift box comes too.
    private void FinishWork()
    {
        Building.BuildingType _buildingType = GetBuildingType();
        // The income is read before the job is marked finished in the save, so the amount fixed at
        // StartWork is the one that drops.
        long _inCome = (long)GetData().getInCome();
        StaticHelper.SaveFloorBox_WorkingFinish(id);

        for (int i = 0; i < 5; i++)
        {
            int _resType = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.GetResType1 + i * 2);
            int _count = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.GetCount1 + i * 2);
            if (_resType != -1)
            {
                DropItem(_resType, _count);
            }
        }
        if (_inCome > 0)
        {
            DropItem((int)ResourceType.Coins, _inCome);
        }
        if (StaticHelper.FinishOneJob())
        {
            DropItem((int)ResourceType.Item + (int)Item.ItemType._ADVGIFTBOX_29, 1);
        }

        StaticHelper.SaveUserProfile_Locally();
        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes);
    }

    private void DropItem(int _resType, long _count)
    {
        // The drop is stored with this box's building items, the same store Init shows again after
        // a restart, and appears on screen.
        StaticHelper.Building_AddItem(id, _resType, _count);
        MainGame2DUI.Instance().AddItemObjInScreen(this, _resType, _count, true);
    }

    #endregion

    #region Worker and Actor

    public bool AddWorker(ActorWorker _worker)
    {
        // Refuses null, a worker already busy, a duplicate, or a full job. Filling the last slot
        // removes the job from WorkerController, so no more workers are sent.
        if (_worker == null || _worker.HadWork() || FullWorker() || workers.Contains(_worker))
        {
            return false;
        }
        workers.Add(_worker);
        if (FullWorker())
        {
            WorkerController.Instance().RemoveJob(this);
        }
        return true;
    }

    public bool FullWorker()
    {
        // The cap is BuildWorkerCount during a build and WorkerCount otherwise. If the cap is 2, a
        // third AddWorker returns false.
        GameData_Building.BuildingDataEnum _count = IsBuilding() ? GameData_Building.BuildingDataEnum.BuildWorkerCount : GameData_Building.BuildingDataEnum.WorkerCount;
        return workers.Count >= GameData_Building.GetBuildingValue(GetBuildingType(), _count);
    }

    // Every worker of the job has arrived on this box and stopped walking.
    public bool ALLWorkerReady()
    {
        int _ready = 0;
        for (int i = 0; i < actors.Count; i++)
        {
            // Only workers of this job that are on this box and not moving count. With two workers
            // and one still walking, 1 < 2 gives false.
            if (actors[i] != null && workers.Contains(actors[i].GetWorker()) && !actors[i].GetMover().IsMoving())
            {
                _ready++;
            }
        }
        // An empty workers list never counts as ready, so a build's timer cannot start without
        // builders.
        return workers.Count > 0 && _ready >= workers.Count;
    }

    private void ReleaseWorkers()
    {
        workers.Clear();
        WorkerController.Instance().RemoveJob(this);
        // War boxes have no saved jobs, so only island boxes clear theirs.
        if (warData == null)
        {
            StaticHelper.RemoveJobByFloorBox(id);
        }
    }

    public void AddActor(ActorObject _actor)
    {
        if (!actors.Contains(_actor))
        {
            actors.Add(_actor);
        }
    }

    public void RemoveActor(ActorObject _actor)
    {
        actors.Remove(_actor);
    }

    public bool HadMonster()
    {
        return GetMonster() != null;
    }

    public ActorObject GetMonster()
    {
        for (int i = 0; i < actors.Count; i++)
        {
            // Returns the first monster in arrival order, skipping destroyed entries.
            if (actors[i] != null && actors[i].IsMonster())
            {
                return actors[i];
            }
        }
        return null;
    }

    #endregion

    #region Click

    public void Clicked(RayCastCall.Caller _caller)
    {
        if (GameController.Instance().worldArea == GameController.WorldArea.AdventureWorld)
        {
            // On the adventure map, only unlocked boxes that hold a stage respond. Every other
            // click there is ignored.
            if (!IsLocked() && GameData_AdventureFloorBox.GetAdventureFloorBoxValue(id, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.AdventureIndex) != -1)
            {
                GameManager.Instance().SetSelectionActiveFloorBox(this);
                SoundController.Instance().PlayButtonSound();
                Adventure2DUI.Instance().ShowAdventureInforBox(this);
            }
            return;
        }
        FloorController _floorController = FloorController.Instance();
        // A pending move takes the click as its destination before anything else is checked.
        if (_floorController.GetMoveFloorBox() != null)
        {
            _floorController.MoveBuildingTo(this);
            return;
        }

        switch (_caller)
        {
            case RayCastCall.Caller.STATE_FLIP:
                FlipBuilding();
                return;
            case RayCastCall.Caller.STATE_MOVE:
                if (CanMoveBuilding())
                {
                    _floorController.SetMoveFloorBox(this);
                }
                return;
            case RayCastCall.Caller.STATE_DELETE:
                SellBuilding();
                return;
        }

        // Hidden boxes ignore clicks, but only after the edit-state buttons above are handled.
        if (!GetData().getDisplay())
        {
            return;
        }

        GameManager.Instance().SetSelectionActiveFloorBox(this);
        MainGame2DUI.Instance().HoldALL();
        SoundController.Instance().PlayButtonSound();

        if (IsLocked())
        {
            MainGame2DUI.Instance().ShowExpandBox(true);
            return;
        }

        CameraMove.Instance().SetMoveToBuilding(this);
        if (IsBuilding())
        {
            MainGame2DUI.Instance().ShowFuncationBox_BuildBox(true);
            return;
        }
        if (IsNullBuilding())
        {
            MainGame2DUI.Instance().ShowMainBuildingBox_NullBuidlingFloor(this);
            return;
        }
        // The work button goes to ClickWork whatever the building type, even for a house.
        if (_caller == RayCastCall.Caller.STATE_WORK)
        {
            ClickWork();
            return;
        }

        switch (GetFloorBoxType())
        {
            case FloorBoxType.MAIN:
                MainGame2DUI.Instance().ShowFuncationBox_MissionBox(true);
                break;
            case FloorBoxType.LUCKDROP:
                MainGame2DUI.Instance().ShowLuckDropBox(true, this);
                break;
            case FloorBoxType.CASTLE:
                MainGame2DUI.Instance().ShowMainInforBox();
                break;
            default:
                ClickWork();
                break;
        }
    }

    // A finished job is collected, an idle building starts one; buildings that do no work show their menu.
    private void ClickWork()
    {
        // Collecting comes first. Otherwise a running job, or one just started, shows the working
        // box. If StartWork fails for lack of inputs or work time, the building menu opens
        // instead.
        if (IsEndWorking())
        {
            FinishWork();
        }
        else if (IsWorking() || StartWork())
        {
            MainGame2DUI.Instance().ShowFuncationBox_WorkingBox(true);
        }
        else
        {
            MainGame2DUI.Instance().ShowMainBuildingBox_HadBuidlingFloor(this);
        }
    }

    // Held for a second (RayCastCall): the building's edit menu (move, flip...).
    public void LongClicked()
    {
        // Same conditions as the move button, so a long press on a busy, locked or empty box does
        // nothing.
        if (!CanMoveBuilding())
        {
            return;
        }
        GameManager.Instance().SetSelectionActiveFloorBox(this);
        MainGame2DUI.Instance().HoldALL();
        MainGame2DUI.Instance().ShowMainBuildingBox_HadBuidlingFloor(this, true);
    }

    public void ShowDropTimer(bool _show)
    {
        // The running tween is cancelled first, so a quick hide and show cannot leave the icon at
        // a partial scale. It grows from zero to full size in one second.
        LeanTween.cancel(tranDropTimer.gameObject);
        tranDropTimer.gameObject.SetActive(_show);
        if (_show)
        {
            tranDropTimer.localScale = Vector3.zero;
            LeanTween.scale(tranDropTimer.gameObject, Vector3.one, 1f);
        }
    }

    private bool CanMoveBuilding()
    {
        // True only for a shown, unlocked, idle box whose building is finished, and only while
        // GameManager holds no state.
        return CanEdit() && !IsLocked() && !IsWorking() && !GameManager.Instance().HadState();
    }

    private void FlipBuilding()
    {
        if (IsNullBuilding())
        {
            return;
        }
        // The saved flag is toggled first and then read back, so the models always match the save.
        StaticHelper.FlipBuilding(id, !IsFliped());
        Flip(IsFliped());
        StaticHelper.SaveUserProfile_Locally();
    }

    private void SellBuilding()
    {
        Building.BuildingType _buildingType = GetBuildingType();
        int _resType = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.SellOutReqType1);
        // Nothing happens for an empty box, a build or job in progress, or a building with no
        // sell-out type (-1).
        if (IsNullBuilding() || IsBuilding() || IsWorking() || _resType == -1)
        {
            return;
        }
        int _value = GameData_Building.GetSellValueByLevel(_buildingType, GetLevel());
        // After the building is deleted in the save, UpdateFloorBox loads the NULL building model
        // in its place.
        StaticHelper.DeleteFloorBox_Building(id);
        UpdateFloorBox();
        MainGame2DUI.Instance().PlayResourceTypeEmitter(_resType, _value, GetSitPoint());
        StaticHelper.SaveUserProfile_Locally();
        MainGame2DUI.Instance().UpdateActorInforBox(true);
    }

    // Opens this locked box (the expand box pays for it); the boxes shown behind it appear.
    public bool UnLock()
    {
        if (!StaticHelper.UnLockFloorBox(id))
        {
            return false;
        }
        // Records this box's row with StaticHelper.SetFloorRowLevel.
        StaticHelper.SetFloorRowLevel(FloorController.Instance().GetRow(id));
        foreach (FloorBox _floorBox in FloorController.Instance().GetAllFloorBox().Values)
        {
            // Every box whose DisplayIndex equals this id becomes visible. Unlocking box 10 shows
            // box 15, whose DisplayIndex is 10.
            if (GameData_Default.GetDefaultFloorBoxValue(_floorBox.GetID(), GameData_Default.DefaultFBDataEnum.DisplayIndex) == id)
            {
                StaticHelper.DisplayFloorBox(_floorBox.GetID());
                _floorBox.UpdateFloorBox();
            }
        }
        UpdateFloorBox();
        StaticHelper.SaveUserProfile_Locally();
        return true;
    }

    #endregion

    #region Show

    public void Flip(bool _flip)
    {
        floor.Flip(_flip);
        building.Flip(_flip);
    }

    public void UpdateOrderLayer()
    {
        floor.SetOrderLayer(orderLayer);
        // The building sits 2 orders above the floor. SetBuildingOrderLayer can override this
        // until the next call here.
        building.SetOrderLayer(orderLayer + 2);
    }

    public void SetBuildingOrderLayer(int _orderLayer)
    {
        building.SetOrderLayer(_orderLayer);
    }

    public void SetBuildingLevel(int _level)
    {
        building.SetLevel(_level);
    }

    public void ShowLevelUpBox(int _level)
    {
        MainGame2DUI.Instance().AddLevelUpObjInScreen(this, _level);
    }

    public void ShowLuckDropIcon(bool _show)
    {
        tranLuckDropIcon.gameObject.SetActive(_show);
    }

    public void ShowArrow(bool _show)
    {
        tranArrow.gameObject.SetActive(_show);
    }

    // Shows the mission icon once the house has a mission and its wait time is over; the island's making refreshes the list once at its end.
    public void CheckMission()
    {
        // The icon shows when this house can ask and its next-mission time has come.
        bool _show = CanMissionRequire() && MonkeyTimer.GetTimeYMDHMSLong() >= GetData().getNextMissionTime();
        bool _shown = tranMissionIcon.gameObject.activeSelf;
        tranMissionIcon.gameObject.SetActive(_show);
        // CheckMission runs every frame, so the list is refreshed only when the icon turns on, and
        // not at all while FloorController is still creating the island.
        if (_show && !_shown && !FloorController.Instance().IsCreating())
        {
            MainGame2DUI.Instance().UpdateMissionRequireList();
        }
    }

    #endregion

    #region Get

    public DataObject.UserFloorBox GetData()
    {
        // A war box's own data takes priority over the saved island box with the same id.
        return (warData != null) ? warData : StaticHelper.GetFloorBox(id);
    }

    public int GetID()
    {
        return id;
    }

    public Floor GetFloor()
    {
        return floor;
    }

    public Building GetBuilding()
    {
        return building;
    }

    public Building.BuildingType GetBuildingType()
    {
        // Read from the data, not the model, so it reflects the saved state even before
        // UpdateFloorBox runs.
        return (Building.BuildingType)GetData().getBuildingID();
    }

    public FloorBoxType GetFloorBoxType()
    {
        return (FloorBoxType)GameData_Building.GetBuildingValue(GetBuildingType(), GameData_Building.BuildingDataEnum.FloorBoxType);
    }

    public ActorWorker.WorkingType GetWorkingType()
    {
        // Building.GetWorkingType makes the same check through its own floorBox, so both give
        // builders during a build.
        return IsBuilding() ? ActorWorker.WorkingType.Build_Building : building.GetWorkingType();
    }

    public int GetLevel()
    {
        return (int)GetData().getLevel();
    }

    public int GetOrderLayer()
    {
        return orderLayer;
    }

    public Transform GetSitPoint()
    {
        return floor.GetSitPoint();
    }

    public Transform GetActorLayer()
    {
        return tranActor;
    }

    public MovePointer GetMovePointer()
    {
        return floor.GetMovePointer();
    }

    public MovePointer GetBuildingMovePointer()
    {
        return building.GetMovePointer();
    }

    public Transform GetFirstPoint()
    {
        return GetMovePointer().GetFirstPoint();
    }

    // The height of the floor's top, for jumps between boxes.
    public float GetFloorHeight()
    {
        // The world-space height of the sit point above the box's origin.
        return GetSitPoint().position.y - transform.position.y;
    }

    public long GetEndWorkTime()
    {
        return GetData().getEndWorkTime();
    }

    public bool IsLocked()
    {
        return GetData().getLock();
    }

    public bool IsFliped()
    {
        return GetData().getFlip();
    }

    public bool CanEdit()
    {
        // Hidden boxes, empty boxes and boxes under construction cannot be edited.
        return GetData().getDisplay() && !IsNullBuilding() && !IsBuilding();
    }

    public bool IsNullBuilding()
    {
        return GetBuildingType() == Building.BuildingType._0_NULL_0_NULL_0_0;
    }

    public bool IsBuilding()
    {
        return GetData().getIsBuilding();
    }

    public bool IsWorking()
    {
        return GetData().getIsWorking();
    }

    public bool IsEndWorking()
    {
        // The job counts as finished once SubTimeYMDHmsInvert of the end time is zero or less. A
        // box with no job is never finished.
        return IsWorking() && MonkeyTimer.SubTimeYMDHmsInvert(GetEndWorkTime()) <= 0;
    }

    public bool CanMissionRequire()
    {
        // A MissionID of -1 means the house has no mission waiting.
        return GetFloorBoxType() == FloorBoxType.MAIN && !IsLocked() && !IsBuilding() && (int)GetData().getMissionID() != -1;
    }

    #endregion
}
