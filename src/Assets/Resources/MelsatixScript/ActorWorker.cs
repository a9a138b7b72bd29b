/*
 * Tracks one actor's job and fight state: the kind of job, which floor box it works in, whether it
 * has started, and hit points and attack for fights. Update polls the saved profile. Once the
 * profile no longer places the actor in its assigned floor box, the job is cleared, the actor goes
 * back to idle wandering, and the worker controller is asked to hand out jobs again. Fighting
 * pairs this worker with a target actor: each AttackTarget call deals this worker's attack to the
 * target and takes the target's attack back unless the target died.
 */
using UnityEngine;

public class ActorWorker : MonoBehaviour
{
    public enum WorkingType
    {
        NULL = 0,
        /// <summary>
        /// Each job value equals an ActorSpriteAnimation action value, so StartWork can cast the
        /// job straight to the animation to play; NULL means no job.
        /// </summary>
        Build_Building = (int)ActorSpriteAnimation.ActionType.BUILD_BUILDING,
        Work_In_Building = (int)ActorSpriteAnimation.ActionType.WORK_IN_BUILDING,
        Work_In_Field = (int)ActorSpriteAnimation.ActionType.WORK_IN_FIELD,
        Cut_Tree = (int)ActorSpriteAnimation.ActionType.CUT_TREE,
        Feed_The_Chicken = (int)ActorSpriteAnimation.ActionType.FEED_THE_CHICKEN,
        Fight_Sword = (int)ActorSpriteAnimation.ActionType.FIGHT_SWORD,
        Hit_Stone = (int)ActorSpriteAnimation.ActionType.HIT_SONE,
    }

    [Header("Work")]
    public WorkingType workingType = WorkingType.NULL;
    /// <summary>
    /// -1 means no floor box; IsJobOver compares this id with the profile's work-in id.
    /// </summary>
    public int workFloorBoxID = -1;
    public bool isWorking;

    [Header("War")]
    public int hp = 3;
    public int attack = 1;
    public int warPathIndex;
    private ActorObject target;

    private ActorObject actor;

    private void Update()
    {
        // Fighters are skipped, so a fight is never ended by the profile check.
        if (HadWork() && !IsFighter() && IsJobOver())
        {
            FinishWork();
        }
    }

    private ActorObject GetActor()
    {
        if (actor == null)
        {
            actor = GetComponent<ActorObject>();
        }
        return actor;
    }

    public void SetWork(int _floorBoxID, WorkingType _workingType)
    {
        workFloorBoxID = _floorBoxID;
        workingType = _workingType;
        // The job is assigned here but not started; StartWork or StartFight sets isWorking.
        isWorking = false;
    }

    public bool HadWork()
    {
        return workingType != WorkingType.NULL;
    }

    public bool IsWorking()
    {
        return isWorking;
    }

    public bool IsFighter()
    {
        return workingType == WorkingType.Fight_Sword;
    }

    public void StartWork()
    {
        isWorking = true;
        GetActor().PlayAction((ActorSpriteAnimation.ActionType)workingType);
    }

    public void StartFight()
    {
        isWorking = true;
        GetActor().PlayAction(ActorSpriteAnimation.ActionType.FIGHT_SWORD);
        GetActor().GetMover().DoWar();
    }

    private bool IsJobOver()
    {
        DataObject.UserActor _user = StaticHelper.GetActor(GetActor().GetID());
        // A missing profile entry also ends the job. Example: assigned box 4 while the profile now
        // says work-in -1, so 4 != -1 and the job is over.
        return _user == null || (int)_user.getWorkIn() != workFloorBoxID;
    }

    private void FinishWork()
    {
        // Clearing the job first makes HadWork false, so Update does not run FinishWork again on
        // the next frame.
        SetWork(-1, WorkingType.NULL);
        ActorMovePointer _mover = GetActor().GetMover();
        _mover.StopAllAction();
        _mover.BoxSetRest();
        _mover.StartIdleDelayMoveAgain(1f);
        MainGame2DUI.Instance().UpdateActorInforBox_People(false);
        // StartJob runs after the job is cleared, so this actor no longer counts as having work
        // when jobs are handed out.
        WorkerController.Instance().StartJob();
    }

    #region War

    public void SetTaregt(Component _target)
    {
        // Stores the ActorObject on the given component's object, or null when no component is
        // given.
        target = (_target == null) ? null : _target.GetComponent<ActorObject>();
    }

    public int GetNextWarPathIndex()
    {
        // Increments before returning, so the first call from 0 returns 1.
        warPathIndex += 1;
        return warPathIndex;
    }

    /// <summary>
    /// Returns false without acting when either side is dead. Example: this worker has hp 3 and
    /// attack 1. Against an enemy with hp 1, the enemy drops to 0 and is deleted, and this worker
    /// takes no damage. Against an enemy with hp 2 and attack 1, the enemy drops to 1 and this
    /// worker drops from 3 to 2.
    /// </summary>
    public bool AttackTarget()
    {
        if (TargetIsDie() || IsDie())
        {
            return false;
        }
        GetActor().PlayAction(ActorSpriteAnimation.ActionType.FIGHT_SWORD);
        target.GetMover().PlayHited();
        ActorWorker _enemy = target.GetWar();
        _enemy.hp -= attack;
        if (_enemy.IsDie())
        {
            target.Delete();
            // Clearing the target makes TargetIsDie true for later calls.
            target = null;
        }
        else
        {
            hp -= _enemy.attack;
        }
        return true;
    }

    public bool IsDie()
    {
        return hp <= 0;
    }

    public bool TargetIsDie()
    {
        // A null target counts as dead.
        return target == null || target.GetWar().IsDie();
    }

    #endregion
}
