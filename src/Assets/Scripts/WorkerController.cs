/*
 * Keeps one persistent list of FloorBox jobs without duplicates and staffs a job with free actors
 * from ActorController. Awake makes the first instance the singleton, and that instance survives
 * scene loads. StartJob reads the building's worker count and makes that many attempts to assign
 * an actor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorkerController : MonoBehaviour {
    #region PARAMETER
    public static WorkerController workController = null;
    public List<FloorBox> jobs;
    #endregion

    #region FRAMEWORK
    void Awake()
    {
        if (workController == null)
        {
            workController = this; // In first scene, make us the singleton.
            DontDestroyOnLoad(this);
        }
        else
        {
            // Later copies destroy their whole GameObject, not just this component.
            Destroy(gameObject);
        }
    }

    public static WorkerController Instance()
    {
        if(workController != null)
        {
            return workController;
        }
        return null;
    }

    // Use this for initialization
    void Start () {
        
    }
    #endregion

    #region STATE
    public bool AddJob(FloorBox _floorBox)
    {
        if(!Contain(_floorBox))
        {
            jobs.Add(_floorBox);
            return true;
        }

        return false;
    }

    public bool RemoveJob(FloorBox _floorBox)
    {
        if(jobs.Remove(_floorBox))
        {
            return true;
        }

        return false;
    }

    public FloorBox GetJob()
    {
        if(jobs.Count > 0)
        {
            // Returns the oldest job without removing it; StartJob does not remove it either.
            return jobs[0];
        }

        return null;
    }

    public void StartJob()
    {
        StartJob( GetJob() );
    }

    public void StartJob(FloorBox _floorBox)
    {
        // Floors that are not queued are ignored. With an empty list GetJob passes null, which is
        // not in the list unless null was added.
        if(!Contain(_floorBox))
        {
            return ;
        }

        int maxWorkContain = GameData_Building.GetBuildingValue( _floorBox.GetBuilding().GetBuildingType(), GameData_Building.BuildingDataEnum.WorkerCount);

        for(int i = 0 ; i < maxWorkContain ; i++)
        {
            ActorObject actor = ActorController.Instance().GetFreeActor(_floorBox);
            // FullWorker is checked first, so AddWorker is not called once the floor is full, but
            // a free actor is still requested on each attempt.
            if(!_floorBox.FullWorker() && _floorBox.AddWorker( actor.GetWorker() ))
            {
                actor.SetWork( _floorBox, _floorBox.GetBuilding().GetWorkingType(), true, true);
                MainGame2DUI.Instance().UpdateActorInforBox_People(false);
            }
        }
    }

    public bool Contain(FloorBox _floorBox)
    {
        return jobs.Contains(_floorBox);
    }
    #endregion
}
