/*
 * Keeps a mission button badge and a mission list in step with the user profile. UpdateMissionBar
 * walks every mission in the static table: it reveals missions whose unlock conditions are met,
 * marks displayed ones finished when their check passes, counts finished but uncollected rewards
 * for the badge, and rebuilds the rows while the list is open. Clicking a finished row collects
 * its rewards through StaticHelper, launches reward icons from that row, saves, and runs
 * UpdateMissionBar again so the badge and the list reflect the collection.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class MissionList2DUI : MonoBehaviour
{
    [Header("MissionBar")]
    public Button btnMission;
    public Transform tranFinishIcon;
    public MainFont txtFinishCount;

    [Header("MissionBox")]
    public Transform tranMissionBox;
    public Transform tranContent;
    public GameObject missionRowObj;
    public List<GameObject> rowObjs;

    public void Init()
    {
        tranMissionBox.gameObject.SetActive(false);
        UpdateMissionBar(false);
    }

    public void ButtonClick(Button _btn)
    {
        // Clicks are ignored while GameManager.HadState returns true, before the button is even
        // recorded as selected.
        if (GameManager.Instance().HadState()) { return; }

        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnMission)
        {
            SoundController.Instance().PlayButtonSound();
            if (IsShowMissionBox())
            {
                CallHoldMissionBox();
            }
            else
            {
                // Opening the list hides the other main screens first; UpdateMissionBar then finds
                // the box active and builds the rows.
                MainGame2DUI.Instance().HoldALL();
                tranMissionBox.gameObject.SetActive(true);
                UpdateMissionBar(false);
            }
        }
    }

    public void UpdateMissionBar(bool _anim)
    {
        int finishCount = 0;
        // The mission count is the row count of the static mission table, so ids run from 0 to
        // that count minus one.
        int missionCount = GameData_MissionListData.MissionListData.GetLength(0);
        for (int i = 0; i < missionCount; i++)
        {
            DataObject.UserMission mission = StaticHelper.GetMission(i);
            // A mission is revealed only if it is hidden, its reward has not been collected and
            // CanDisplay passes.
            if (!mission.getDisplay() && !mission.getGeted() && CanDisplay(i))
            {
                StaticHelper.DisplayMission(i);
            }
            if (mission.getDisplay() && !mission.getFinish() && StaticHelper.CheckMissionFinish(i))
            {
                StaticHelper.FinishMission(i);
            }
            // The badge counts missions that are shown and finished but whose reward has not been
            // taken.
            if (mission.getDisplay() && mission.getFinish() && !mission.getGeted())
            {
                finishCount++;
            }
        }

        tranFinishIcon.gameObject.SetActive(finishCount > 0);
        txtFinishCount.SetText(string.Format("{0}", finishCount));

        if (IsShowMissionBox())
        {
            CreateRowList();
        }

        // Skipping the punch while the button is already tweening keeps repeated updates from
        // restarting it.
        if (_anim && !LeanTween.isTweening(btnMission.gameObject))
        {
            LeanTween.scale(btnMission.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.6f).setEase(LeanTweenType.punch);
        }
    }

    public void CallHoldMissionBox()
    {
        if (IsShowMissionBox())
        {
            tranMissionBox.gameObject.SetActive(false);
            CleanRowList();
        }
    }

    private bool IsShowMissionBox()
    {
        return tranMissionBox.gameObject.activeSelf;
    }

    private void ClickMission(int _missionID, Transform _row)
    {
        SoundController.Instance().PlayButtonSound();
        // When GetMissionGift returns false nothing else happens: no icons fly and nothing is
        // saved.
        if (!StaticHelper.GetMissionGift(_missionID))
        {
            return;
        }

        // i takes 0 and 2, reading RewardType1 and RewardCount1 and then the entries two places
        // after each, so two reward slots are emitted.
        for (int i = 0; i <= 2; i += 2)
        {
            int resType = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.RewardType1 + i);
            int resCount = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.RewardCount1 + i);
            MainGame2DUI.Instance().PlayResourceTypeEmitter(resType, resCount, _row, null, true);
        }

        StaticHelper.SaveUserProfile_Locally();
        UpdateMissionBar(true);
    }

    private bool CanDisplay(int _missionID)
    {
        int unLock = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.UnLock);
        int unLockReq = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.UnLockReq);
        // UnLock names a mission that must be finished first and UnLockReq a resource type whose
        // count must reach UnLockCount; -1 turns either condition off, and with both at -1 the
        // mission can always be shown.
        if (unLock != -1 && !StaticHelper.GetMission(unLock).getFinish())
        {
            return false;
        }
        if (unLockReq != -1)
        {
            int unLockCount = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.UnLockCount);
            return StaticHelper.GetResourceTypeCount(unLockReq) >= unLockCount;
        }
        return true;
    }

    private void CreateRowList()
    {
        CleanRowList();

        foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, DataObject.UserMission> item in StaticHelper.GetUserProfile().getUserMission())
        {
            // Only missions that are shown and not yet collected get a row.
            if (!item.Value.getDisplay() || item.Value.getGeted())
            {
                continue;
            }

            int missionID = (int)item.Key;
            GameObject obj = Instantiate(missionRowObj, Vector3.zero, Quaternion.identity);
            obj.name = string.Format("{0}", missionID);
            obj.transform.SetParent(tranContent);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);

            obj.GetComponent<MainFont>().SetText(GetMissionText(missionID, item.Value));
            Button btn = obj.GetComponent<Button>();
            // A row is clickable only once its mission is finished; missionID is a fresh local
            // each pass, so every listener keeps its own id.
            btn.enabled = item.Value.getFinish();
            btn.onClick.AddListener(() => ClickMission(missionID, obj.transform));

            rowObjs.Add(obj);
        }
    }

    private string GetMissionText(int _missionID, DataObject.UserMission _mission)
    {
        StringBuilder sb = new StringBuilder(string.Empty);
        long[] counts = { _mission.getCount1(), _mission.getCount2(), _mission.getCount3() };
        for (int i = 0; i < 3; i++)
        {
            // Each requirement spans three enum entries starting at Requirement1, ReqCount1 and
            // ReqSubVal1, so slot i is read at offset i times 3; slots whose type is -1 are
            // skipped.
            int reqType = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.Requirement1 + i * 3);
            if (reqType == -1)
            {
                continue;
            }
            long reqCount = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.ReqCount1 + i * 3);
            long nowCount = counts[i];
            string name;
            // Types 36000 to 39999 count buildings with a level threshold: for 36005 the name
            // comes from ResourceType.Building plus 5, the current count from
            // GetCountOfBuildingAndLevelOverThat with ReqCount as its second argument, and the
            // target shown is ReqSubVal. Types 32000 to 35999 count buildings of type reqType
            // minus 32000 against ReqCount, and other types use the progress stored on the
            // mission.
            if (reqType >= 36000 && reqType < 40000)
            {
                name = StaticHelper.GetResTypeName((int)ResourceType.Building + reqType - 36000);
                nowCount = StaticHelper.GetCountOfBuildingAndLevelOverThat(reqType - 36000, (int)reqCount);
                reqCount = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.ReqSubVal1 + i * 3);
            }
            else if (reqType >= 32000 && reqType < 36000)
            {
                name = StaticHelper.GetResTypeName((int)ResourceType.Building + reqType - 32000);
                nowCount = StaticHelper.GetCountOfBuilding(reqType - 32000);
            }
            else
            {
                name = StaticHelper.GetResTypeName(reqType);
            }
            // Progress is capped at the target, so owning 7 of a required 5 prints 5/5.
            sb.Append(string.Format("{0} {1}/{2}\r\n", name, System.Math.Min(nowCount, reqCount), reqCount));
        }
        return sb.ToString();
    }

    private void CleanRowList()
    {
        if (rowObjs != null)
        {
            for (int i = 0; i < rowObjs.Count; i++)
            {
                // Null or already destroyed entries are skipped, and the list is then replaced
                // with an empty one.
                if (rowObjs[i] != null) Destroy(rowObjs[i]);
            }
        }
        rowObjs = new List<GameObject>();
    }
}
