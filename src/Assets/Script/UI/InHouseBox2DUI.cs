/*
 * Fills a building panel for one floor box: its icon and level, the resources its current mission
 * needs beside what the player owns, and the rewards scaled to the box level. InitInHouseBox
 * rebuilds every row on each call and returns whether all requirements are met, which it also
 * keeps in canSubmit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InHouseBox2DUI : MonoBehaviour
{
    [Header("Building")]
    public Image imgBuilding;
    public MainFont txtLevel;

    [Header("Layer")]
    public Transform tranRequireLayer;
    public Transform tranRewardLayer;
    public GameObject resRowObject;

    [Header("State")]
    public bool canSubmit = false;
    public List<ResTypeAndValueRowObj> requireObjs;
    public List<ResTypeAndValueRowObj> rewardObjs;

    public bool InitInHouseBox(int _fbID, bool _showReward, bool _anim)
    {
        CleanRows();
        canSubmit = false;

        // An id of -1 hides the icon and clears the level text; the two layers still follow
        // _showReward.
        imgBuilding.gameObject.SetActive(_fbID != -1);
        tranRequireLayer.gameObject.SetActive(_showReward);
        tranRewardLayer.gameObject.SetActive(_showReward);
        if (_fbID == -1)
        {
            txtLevel.SetText(string.Empty);
            return false;
        }

        DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(_fbID);
        int missionID = (int)ufb.getMissionID();
        imgBuilding.sprite = IconLoader.GetBuildingIcon((Building.BuildingType)ufb.getBuildingID());
        imgBuilding.SetNativeSize();
        txtLevel.SetText(string.Format("{0}{1}", GameText.getInstance().GetOther(0), ufb.getLevel()));

        // With rewards hidden or no mission (-1), only the icon and level are filled in and the
        // result is false.
        if (!_showReward || missionID == -1)
        {
            return false;
        }

        canSubmit = true;
        // A requirement's type and count sit in adjacent enum entries, so stepping by 2 from
        // Require1Type to Require5Type reads five slots; type -1 marks an empty slot.
        for (int i = (int)GameData_MissionData.MissionSetDataEnum.Require1Type; i <= (int)GameData_MissionData.MissionSetDataEnum.Require5Type; i += 2)
        {
            int resType = GameData_MissionData.GetMissionSetData(missionID, (GameData_MissionData.MissionSetDataEnum)i);
            int resCount = GameData_MissionData.GetMissionSetData(missionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));
            if (resType == -1)
            {
                continue;
            }

            double ownCount = StaticHelper.GetResourceTypeCount(resType);
            ResTypeAndValueRowObj row = ResTypeAndValueRowObj.AddRow(resRowObject, tranRequireLayer, requireObjs, "_ResRow");
            row.Init(resType, resCount, (long)ownCount);
            // A shortfall locks the row icon and clears canSubmit, so owning 3 of 5 makes the
            // result false; if no slot is filled the result stays true.
            row.LockIcon(ownCount < resCount);
            if (_anim) row.PlayInitAnim();
            canSubmit &= ownCount >= resCount;
        }

        for (int i = (int)GameData_MissionData.MissionSetDataEnum.Reward1Type; i <= (int)GameData_MissionData.MissionSetDataEnum.Reward3Type; i += 2)
        {
            int resType = GameData_MissionData.GetMissionSetData(missionID, (GameData_MissionData.MissionSetDataEnum)i);
            int resCount = GameData_MissionData.GetMissionSetData(missionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));
            if (resType == -1)
            {
                continue;
            }

            ResTypeAndValueRowObj row = ResTypeAndValueRowObj.AddRow(resRowObject, tranRewardLayer, rewardObjs, "_ResRow");
            // Reward amounts are scaled by the floor box level through GameData_Building.
            row.Init(resType, GameData_Building.GetResCountByLevel((int)ufb.getLevel(), resCount));
            if (_anim) row.PlayInitAnim();
        }

        return canSubmit;
    }

    public void PlayItemAnim()
    {
        // Only requirement rows animate here; reward rows are left alone.
        for (int i = 0; i < requireObjs.Count; i++)
        {
            requireObjs[i].PlayAnim();
        }
    }

    private void CleanRows()
    {
        // CleanRows hands back the list to keep using, so its result replaces the field.
        requireObjs = ResTypeAndValueRowObj.CleanRows(requireObjs);
        rewardObjs = ResTypeAndValueRowObj.CleanRows(rewardObjs);
    }
}
