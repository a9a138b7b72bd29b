/*
 * Serializable plain class whose Init binds it to a transform, caches the MovePoint on that
 * transform as the next point and takes its id from InitPointID; SetNextPoint can later redirect
 * it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LocalMovePoint {
    #region STATE
    public int id;
    public Transform tranPoint;
    public MovePoint nextPoint;
    #endregion

    #region ENDER
    public void Init(Transform _tranPoint)
    {
        tranPoint = _tranPoint;

        nextPoint = _tranPoint.GetComponent<MovePoint>();
        id = nextPoint.InitPointID();
    }

    public void SetNextPoint(MovePoint _movePoint)
    {
        nextPoint = _movePoint;
    }

    public void Flip(bool _flip)
    {
    }
    #endregion
}
