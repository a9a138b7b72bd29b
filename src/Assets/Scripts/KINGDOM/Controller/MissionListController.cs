/*
 * Advances mission progress when the game reports an action. Every displayed, unfinished,
 * uncollected mission in the user profile has its three requirement columns compared with the
 * action id, each matching column is updated by its index, and the mission is then checked for
 * completion. The mission bar is redrawn once at the end, and only if some update or finish
 * reported a change.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class MissionListController : MonoBehaviour
{
    /// <summary>
    /// Action ids are this head plus a MissionActionType value: CountOfBuilding gives 32000, and
    /// GAINEXP, which shares 10000 with Action_Complete_Mission, gives 40000.
    /// </summary>
    public static int MISSION_ACTION_HEAD = 30000;

    public enum MissionActionType
    {
        CountOfBuilding = 2000,
        UpgradeBuilding = 6000,
        Action_Complete_Mission = 10000,
        GAINEXP = Action_Complete_Mission,
    }

    private static GameData_MissionListData.MissionListDataEnum[] REQUIREMENTS = new GameData_MissionListData.MissionListDataEnum[]
    {
        GameData_MissionListData.MissionListDataEnum.Requirement1,
        GameData_MissionListData.MissionListDataEnum.Requirement2,
        GameData_MissionListData.MissionListDataEnum.Requirement3,
    };

    private static MissionListController instance;

    void Awake()
    {
        instance = this;
    }

    public static MissionListController Instance()
    {
        return instance;
    }

    /// <summary>
    /// The int is cast to MissionActionType and counted once, so LogAction(6000) logs id 36000 with
    /// a count of 1.
    /// </summary>
    public void LogAction(int _actionType)
    {
        LogAction((MissionActionType)_actionType, 1L);
    }

    public void LogAction(MissionActionType _actionType, long _count)
    {
        LogAction(MISSION_ACTION_HEAD + (int)_actionType, _count);
    }

    public void LogAction(int _missionType, long _count)
    {
        bool _updated = false;
        foreach (KeyValuePair<ObscuredInt, DataObject.UserMission> item in StaticHelper.GetUserProfile().getUserMission())
        {
            int _missionID = (int)item.Key;
            if (!item.Value.getDisplay() || item.Value.getFinish() || item.Value.getGeted())
            {
                continue;
            }
            for (int _reqIndex = 0; _reqIndex < REQUIREMENTS.Length; _reqIndex++)
            {
                if (GameData_MissionListData.GetMissionListValue(_missionID, REQUIREMENTS[_reqIndex]) == _missionType)
                {
                    // The |= keeps the flag true once any call has returned true.
                    _updated |= StaticHelper.UpdateMission(_missionID, _reqIndex, _count);
                }
            }
            if (StaticHelper.CheckMissionFinish(_missionID))
            {
                _updated |= StaticHelper.FinishMission(_missionID);
            }
        }

        if (_updated)
        {
            MainGame2DUI.Instance().UpdateMissionBar();
        }
    }
}
