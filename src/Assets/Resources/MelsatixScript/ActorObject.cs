/*
 * An actor or monster on the island. It creates its helper components lazily: a mover, a worker
 * and a sprite animation, each reused from the object when already there and added otherwise.
 * Work, movement and display calls are handed on to them. Work assignment can also record the job
 * in the profile, and a monster can use up one random stored item.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ActorObject : GameObjClick
{
    [Header("State")]
    public int actorID = -1;
    public int modeID;
    public bool isMonster;
    public bool isTouchable = true;

    private ActorMovePointer mover;
    private ActorSpriteAnimation spriter;
    private ActorWorker worker;

    public void Init(int _actorID, int _modeID)
    {
        actorID = _actorID;
        modeID = _modeID;
        GetMover().SetRandomMoveTime();
    }

    public override void CallClick()
    {
        if (isTouchable)
        {
            GetMover().PlayHited();
        }
    }

    public void HoldALLCollider()
    {
        isTouchable = false;
    }

    #region Work

    /// <summary>
    /// With _saveJob the job is first stored for the box and actor. With _moveTo the actor walks to
    /// the box; otherwise it is placed on the box and starts work there at once.
    /// </summary>
    public void SetWork(FloorBox _floorBox, ActorWorker.WorkingType _workingType, bool _moveTo = true, bool _saveJob = true)
    {
        if (_saveJob)
        {
            StaticHelper.AddJobByFloorBoxAndActor(_floorBox.GetID(), actorID);
        }
        GetWorker().SetWork(_floorBox.GetID(), _workingType);
        if (_moveTo)
        {
            GetMover().SetRealMoveToFloorBox(_floorBox, true);
        }
        else
        {
            GetMover().SetStartFloorBox(_floorBox, true, true, true);
            GetMover().DoWork();
        }
    }

    public bool IsWorking()
    {
        return GetWorker().IsWorking();
    }

    /// <summary>
    /// Gives 0 when the actor has no work. A building job gives the box's end build time, and any
    /// other job gives its end work time.
    /// </summary>
    public long GetEndWorkTime()
    {
        if (!GetWorker().HadWork())
        {
            return 0;
        }
        DataObject.UserFloorBox _floorBox = StaticHelper.GetFloorBox(GetWorker().workFloorBoxID);
        if (GetWorker().workingType == ActorWorker.WorkingType.Build_Building)
        {
            return _floorBox.getEndBuildTime();
        }
        return _floorBox.getEndWorkTime();
    }

    public double GetTotalWorkedTime()
    {
        DataObject.UserActor _user = StaticHelper.GetActor(actorID);
        // An actor that is not in the profile counts as 0 worked time.
        return (_user == null) ? 0 : (double)_user.getTotalWorkedTime();
    }

    #endregion

    #region Monster

    /// <summary>
    /// Only items with a count above 0 can be picked, each with equal chance, and one unit is used.
    /// With counts {3:2, 5:0, 7:1} the pick is item 3 or 7, and with none left nothing changes.
    /// </summary>
    public void RandomKillStorageItem()
    {
        List<int> _itemIDs = new List<int>();
        foreach (KeyValuePair<ObscuredInt, DataObject.UserItem> item in StaticHelper.GetUserProfile().getUserItem())
        {
            if (item.Value.getCount() > 0)
            {
                _itemIDs.Add((int)item.Key);
            }
        }
        if (_itemIDs.Count > 0)
        {
            StaticHelper.UserProfileValue_UseItem(_itemIDs[Random.Range(0, _itemIDs.Count)], 1);
            MainGame2DUI.Instance().UpdateStorageBox(false);
        }
    }

    public void Delete()
    {
        StopMove();
        // Only actors and monsters that stand on a box are taken off it before the object is
        // destroyed.
        if (IsActor() && GetMover().GetCurrFloorBox() != null)
        {
            GetMover().GetCurrFloorBox().RemoveActor(this);
        }
        Destroy(gameObject);
    }

    #endregion

    #region Show

    public void PlayAction(ActorSpriteAnimation.ActionType _action)
    {
        GetActorSpriter().PlayAction(_action);
    }

    public void SetSpeedUp(bool _speedUp)
    {
        GetActorSpriter().SetSpeedUp(_speedUp);
    }

    public void SetActorSpriteFlip(bool _flip)
    {
        GetActorSpriter().Flip(_flip);
    }

    public void SetFlip(bool _flip)
    {
        GetMover().Flip(_flip);
    }

    public void SetFlipY(bool _flip)
    {
        GetMover().FlipY(_flip);
    }

    public void SetOrderLayer(int _orderLayer)
    {
        GetMover().SetOrderLayer(_orderLayer);
    }

    public void StopMove()
    {
        GetMover().StopMove();
    }

    #endregion

    #region Get

    public int GetID()
    {
        return actorID;
    }

    public bool IsActor()
    {
        return actorID != -1 || isMonster;
    }

    public bool IsMonster()
    {
        return isMonster;
    }

    public Transform GetFacePoint()
    {
        return GetMover().GetFacePoint();
    }

    public ActorMovePointer GetMover()
    {
        if (mover == null)
        {
            // The first call links the mover back to this actor and its transform.
            mover = Need<ActorMovePointer>();
            mover.actorObject = this;
            mover.tranSelf = transform;
        }
        return mover;
    }

    public ActorWorker GetWorker()
    {
        if (worker == null)
        {
            worker = Need<ActorWorker>();
        }
        return worker;
    }

    public ActorWorker GetWar()
    {
        return GetWorker();
    }

    public ActorSpriteAnimation GetActorSpriter()
    {
        if (spriter == null)
        {
            // Makes sure the mover exists, with its back links, before the sprite animation is set
            // up.
            GetMover();
            spriter = Need<ActorSpriteAnimation>();
            spriter.tranSelf = transform;
            spriter.sprIdle = InitSpriteAnim(spriter.sprIdle, ActorSpriteAnimation.ActionType.IDLE);
            spriter.sprMove = InitSpriteAnim(spriter.sprMove, ActorSpriteAnimation.ActionType.MOVE);
            spriter.sprJump = InitSpriteAnim(spriter.sprJump, ActorSpriteAnimation.ActionType.JUMP);
            spriter.sprBuild = InitSpriteAnim(spriter.sprBuild, ActorSpriteAnimation.ActionType.BUILD_BUILDING);
            spriter.sprField = InitSpriteAnim(spriter.sprField, ActorSpriteAnimation.ActionType.WORK_IN_FIELD);
            spriter.sprCutTree = InitSpriteAnim(spriter.sprCutTree, ActorSpriteAnimation.ActionType.CUT_TREE);
            spriter.sprFeedChicken = InitSpriteAnim(spriter.sprFeedChicken, ActorSpriteAnimation.ActionType.FEED_THE_CHICKEN);
            spriter.sprFightSword = InitSpriteAnim(spriter.sprFightSword, ActorSpriteAnimation.ActionType.FIGHT_SWORD);
            spriter.sprHitSone = InitSpriteAnim(spriter.sprHitSone, ActorSpriteAnimation.ActionType.HIT_SONE);
        }
        return spriter;
    }

    private T Need<T>() where T : Component
    {
        T _component = GetComponent<T>();
        // A component already on the object, such as one from a prefab, is kept, so each type is
        // added at most once through this call.
        return (_component != null) ? _component : gameObject.AddComponent<T>();
    }

    private List<SpriteAnim> InitSpriteAnim(List<SpriteAnim> _anims, ActorSpriteAnimation.ActionType _action)
    {
        if (_anims == null)
        {
            _anims = new List<SpriteAnim>();
        }
        // Pads the list to (int)FaceType.RIGHT + 1 entries, adding one SpriteAnim of this action's
        // image for the actor's modeID each time. Entries already present are kept, so a null list
        // comes back with the full count.
        while (_anims.Count <= (int)ActorSpriteAnimation.FaceType.RIGHT)
        {
            _anims.Add(new SpriteAnim(IconLoader.GetActorImage(_action, modeID)));
        }
        return _anims;
    }

    #endregion
}
