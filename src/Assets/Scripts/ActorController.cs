/*
 * Keeps the scene's actor objects in step with the profile's actor dictionary. InitActor first
 * tops up the profile with the villagers each built building brings, then spawns and places one
 * object per saved actor and sets isInit. After that, Update repeats the top-up every frame and
 * spawns objects for profile entries beyond the current list. Placing an actor either puts it to
 * work in its saved floor box or sets it wandering. InitWarActor instead spawns every actor as a
 * sword fighter at war path box 0 and leaves isInit false, so Update does nothing.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ActorController : MonoBehaviour
{
    /// <summary>
    /// The actor type's enum name is appended to this Resources path.
    /// </summary>
    public static string PATH_ACTOR = "Prefabs/Actor/";

    [Header("Layer")]
    public Transform tranActorLayer;

    [Header("State")]
    public List<ActorObject> actors = new List<ActorObject>();
    public bool isInit;

    private static ActorController instance;

    void Awake()
    {
        instance = this;
    }

    public static ActorController Instance()
    {
        return instance;
    }

    void Update()
    {
        if (isInit == false)
        {
            return;
        }
        AddBuildingActors();
        Dictionary<ObscuredInt, DataObject.UserActor> _userActors = StaticHelper.GetUserProfile().getUserActor();
        // New actors are found by count. Example: with 5 objects and 7 profile entries, ids 5 and
        // 6 are looked up, and an id with no profile entry is skipped.
        for (int i = actors.Count; i < _userActors.Count; i++)
        {
            DataObject.UserActor _user = StaticHelper.GetActor(i);
            if (_user != null)
            {
                PlaceActor(CreateActor(i, _user), _user);
                // Each spawned actor triggers a job hand-out and a people-count refresh.
                WorkerController.Instance().StartJob();
                MainGame2DUI.Instance().UpdateActorInforBox_People(false);
            }
        }
    }

    public void InitActor()
    {
        ClearActor();
        AddBuildingActors();
        foreach (KeyValuePair<ObscuredInt, DataObject.UserActor> item in StaticHelper.GetUserProfile().getUserActor())
        {
            PlaceActor(CreateActor((int)item.Key, item.Value), item.Value);
        }
        MainGame2DUI.Instance().UpdateActorInforBox(false);
        MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);
        isInit = true;
    }

    public void InitWarActor()
    {
        ClearActor();
        FloorBox _floorBox = FloorController.Instance().GetFloorBoxWithWarPathIndex(0);
        foreach (KeyValuePair<ObscuredInt, DataObject.UserActor> item in StaticHelper.GetUserProfile().getUserActor())
        {
            ActorObject _actor = CreateActor((int)item.Key, item.Value);
            // Fighters are not placed in a work box; all of them start at war path box 0.
            _actor.SetWork(_floorBox, ActorWorker.WorkingType.Fight_Sword, false, false);
        }
    }

    public void ClearActor()
    {
        // Clearing isInit stops Update from spawning until InitActor finishes.
        isInit = false;
        for (int i = 0; i < actors.Count; i++)
        {
            if (actors[i] != null)
            {
                Destroy(actors[i].gameObject);
            }
        }
        actors = new List<ActorObject>();
    }

    // every built building brings its AddActor villagers (of its ActorID) to the profile
    private void AddBuildingActors()
    {
        // The wanted count per building id is the sum of AddActor over every finished floor box
        // with that id. Example: two finished boxes of a building with AddActor 2 want 4; if 3
        // villagers are already tied to that building, one more is added.
        Dictionary<int, int> _wanted = new Dictionary<int, int>();
        foreach (DataObject.UserFloorBox _floorBox in StaticHelper.GetUserProfile().getUserFloorBox().Values)
        {
            int _buildingID = _floorBox.getBuildingID();
            // Boxes still under construction bring no villagers yet.
            if (!_floorBox.getIsBuilding())
            {
                int _count;
                _wanted.TryGetValue(_buildingID, out _count);
                _wanted[_buildingID] = _count + GameData_Building.GetBuildingValue(_buildingID, GameData_Building.BuildingDataEnum.AddActor);
            }
        }
        foreach (KeyValuePair<int, int> item in _wanted)
        {
            int _modeID = GameData_Building.GetBuildingValue(item.Key, GameData_Building.BuildingDataEnum.ActorID);
            // This only adds villagers; a building with more than wanted loses none.
            for (int i = StaticHelper.GetCountOfActorBuildIn(item.Key); i < item.Value; i++)
            {
                StaticHelper.AddActor(_modeID, (Building.BuildingType)item.Key);
            }
        }
    }

    private ActorObject CreateActor(int _actorID, DataObject.UserActor _user)
    {
        int _modeID = (int)_user.getModeID();
        // Spawned at the origin under the actor layer; PlaceActor positions it afterwards.
        GameObject obj = Instantiate(GetActorModel((GameData_Actor.ActorType)_modeID), Vector3.zero, Quaternion.identity);
        obj.name = string.Format("Actor_{0}", _actorID);
        obj.transform.SetParent(tranActorLayer);
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);

        ActorObject _actor = obj.GetComponent<ActorObject>();
        _actor.Init(_actorID, _modeID);
        actors.Add(_actor);
        return _actor;
    }

    private void PlaceActor(ActorObject _actor, DataObject.UserActor _user)
    {
        int _workIn = (int)_user.getWorkIn();
        // -1 means no work place. A work-in id that has no floor box object also falls back to
        // wandering.
        FloorBox _floorBox = (_workIn != -1) ? FloorController.Instance().GetFloorBox(_workIn) : null;
        if (_floorBox != null)
        {
            // The worker is registered with the floor box before SetWork is called.
            _floorBox.AddWorker(_actor.GetWorker());
            _actor.SetWork(_floorBox, _floorBox.GetWorkingType(), false, false);
        }
        else
        {
            _actor.GetMover().SetRandomFloorBox(false);
            _actor.GetMover().StartIdleDelayMoveAgain(1f);
        }
    }

    public GameObject GetActorModel(GameData_Actor.ActorType _actorType)
    {
        return Resources.Load(PATH_ACTOR + _actorType.ToString(), typeof(GameObject)) as GameObject;
    }

    // The nearest free actor; when all are busy, the nearest one, whose worker the job's AddWorker refuses.
    public ActorObject GetFreeActor(FloorBox _floorBox)
    {
        ActorObject _freeActor = null;
        float _distance = float.MaxValue;
        for (int i = 0; i < actors.Count; i++)
        {
            DataObject.UserActor _user = StaticHelper.GetActor(actors[i].GetID());
            bool _busy = actors[i].GetWorker().HadWork() || _user == null || (int)_user.getWorkIn() != -1 || _user.getFightCoin() > 0;
            // Busy means having a job, no profile entry, a saved work place, or fight coin above
            // zero. Busy actors get 1e6 added to their distance, so a free actor 30 units away
            // beats a busy one 2 units away.
            float _actorDistance = Vector2.Distance(actors[i].GetMover().GetTransform().position, _floorBox.GetFirstPoint().position) + (_busy ? 1e6f : 0f);
            if (_actorDistance < _distance)
            {
                _distance = _actorDistance;
                _freeActor = actors[i];
            }
        }
        // Returns null when the list is empty.
        return _freeActor;
    }

    public int GetActorCount()
    {
        return actors.Count;
    }

    public ActorObject GetActor(int _index)
    {
        return actors[_index];
    }
}
