/*
 * Builds and drives a mission panel. It gathers every floor box whose building can take missions
 * and whose next-mission time has passed, sorts them by that time and fills nine fixed slots.
 * Selecting a slot fills the right-hand area with the building name, its in-house box and the
 * submit or change buttons. Submit spends the required resources, pays rewards and building
 * experience, saves the profile and refreshes the list. Change pays a cost to roll a new mission.
 * ClickMissionRequireListBox sets selectedBoxID, selectedBox and floorBox, which Submit,
 * CheckMission and NewMission read, so a slot must be selected before they run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MissionRequireListBox2DUI : MonoBehaviour
{

    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranRequireTable;
    public Button btnBG;
    public Button BtnClose;

    [Header("LeftRequireBox")]
    public Transform tranLeftArea;
    /// <summary>
    /// The nine slot objects, assigned by SearchRequireBox; slot i shows missionRequires[i] and
    /// carries boxID i.
    /// </summary>
    public List<MissionRequireBoxObj> missionRequireBoxObjs;

    [Header("RightInHouse")]
    public Transform tranRightArea;
    public InHouseBox2DUI inHouseBox;
    public MainFont txtName;
    public Button btnSearch;
    /// <summary>
    /// Activated by ShowLockMask after a successful submit or change; only HoldLockMask deactivates
    /// it.
    /// </summary>
    public Button btnLockMask;

    [Space(5)]
    public MainFont txtSubmit;
    public Button btnSubmit;
    public Button btnChange;
    public Image imgChange;
    public MainFont txtChangel;
    public MainFont txtChangeVal;

    public Scale3DUI animBtnSubmit;
    public Scale3DUI animBtnChange;

    [Header("CompletedALL")]
    public Transform tranCompletedALL;
    public MainFont txtCompletedALL;

    [Header("WaitNewMission")]
    public Button btnSkipTime;
    public Image imgSkip;
    public MainFont txtSkipTime;
    public MainFont txtSkipTimeVal;
    public Scale3DUI animBtnSkipTime;
    public Transform tranTimer;
    public MainFont txtTime;



    [Header("State")]
    public int selectedBoxID = -1;
    /// <summary>
    /// Rebuilt by each InitMissionRequireList call and holds only missions that are due, earliest
    /// next-mission time first.
    /// </summary>
    public List<MissionRequireData> missionRequires;
    public MissionRequireBoxObj selectedBox;
    /// <summary>
    /// Floor box of the selected slot; ClickButton ignores action buttons while it is null, and
    /// CheckMission and NewMission dereference it without a check.
    /// </summary>
    public FloorBox floorBox;
    public bool canSubmit;
    /// <summary>
    /// Recomputed by Display9MissionBox and counts only displayed slots, so it is never above nine.
    /// </summary>
    public int canSubmitCount;

    [Space(5)]
    public bool inMissionTime = false;
    private IEnumerator ienumNewMissionTimer;
    public long workEndTime;


    // Use this for initialization
    void Start()
    {
    }

    //=========================================== MainBase

    public void Init()
    {
        txtCompletedALL.SetText(GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetMessage(45)));

        // Relies on missionRequireBoxObjs already holding the slots assigned by SearchRequireBox.
        for (int i = 0; i < missionRequireBoxObjs.Count; i++)
        {
            missionRequireBoxObjs[i].Init();
        }
    }

    public void ClickButton(Button _btn)
    {
        // Registers the pressed button with GameManager before any branch, including presses that
        // are later ignored.
        GameManager.Instance().SetSelectedButton(_btn);

        // --------------------------
        // @ Layer UI
        if (_btn == btnBG)
        {
            SoundController.Instance().PlayButtonSound3();

            // The background hides the panel at once with no animation, whereas close runs the
            // scale-out in PlayHoldAnimation.
            Hold();
            return;
        }
        else if (_btn == BtnClose)
        {
            SoundController.Instance().PlayButtonSound3();

            Show(false);
            return;
        }

        // Until a slot has been selected, floorBox is null and action presses return silently,
        // without even the button sound.
        if (floorBox == null)
        {
            return;
        }

        SoundController.Instance().PlayButtonSound();

        // --------------------------
        // @ Action
        if (_btn == btnSearch)
        {
            if (selectedBox != null)
            {
                // Hides the panel first, then moves the camera to the floor box of the selected
                // slot over 0.2 seconds.
                Hold();

                FloorBox searchBox = FloorController.Instance().GetFloorBox(selectedBox.GetFloorBoxID());
                CameraMove.Instance().SetMoveToBuilding(searchBox, 0.2f);
            }
        }
        else if (_btn == btnSubmit)
        {
            // On success, the list is rebuilt with animations only from the selected slot onward,
            // because _allAnim is false.
            if (Submit())
            {
                ShowLockMask();
                CheckMission();                
                InitMissionRequireList(true, false);
            }
            else
            {
                // On failure, the in-house items play their animation and tip message 28 appears.
                inHouseBox.PlayItemAnim();
                MainGame2DUI.Instance().AddTilpBox(null, GameText.getInstance().GetMessage(28));
            }
        }
        else if (_btn == btnChange)
        {
            // ChangeMission shows its own error boxes and refunds on failure, so only success
            // needs handling here.
            if (ChangeMission())
            {
                ShowLockMask();
                InitMissionRequireList(true, false);
            }
        }
    }

    public void Show(bool _show)
    {
        if (_show)
        {
            // Showing hides the rest of the UI and rebuilds the list with every slot animated;
            // hiding only starts the scale-out, which deactivates the panel when it ends.
            MainGame2DUI.Instance().HoldALL(true);
            tranSelf.gameObject.SetActive(true);

            InitMissionRequireList(true, true);

            PlayShowAnimation();
        }
        else
        {
            PlayHoldAnimation();
        }
    }

    public void Hold()
    {
        tranSelf.gameObject.SetActive(false);
    }

    public void CallHoldMissionRequireListBox()
    {
        // Runs the hide animation only when the panel is visible, so calling this while hidden
        // does nothing.
        if (IsShow())
        {
            Show(false);
        }
    }


    // (bool _updateUI, bool _allAnim)
    // return int == canSubmitCount
    public int UpdateMissionRequireList(bool _updateUI, bool _allAnim)
    {
        // The returned value is the number of displayed slots that can be submitted.
        return InitMissionRequireList(_updateUI, _allAnim);
    }

    [ContextMenu("SearchRequireBox")]
    public void SearchRequireBox()
    {
        // Includes inactive children, and the slot list is replaced only when exactly nine are
        // found.
        MissionRequireBoxObj[] tmpMissionRequireBoxObjs = tranRequireTable.GetComponentsInChildren<MissionRequireBoxObj>(true);
        if(tmpMissionRequireBoxObjs.Length != 9)
        {
            Debug.Log("<color=red>Wrong RequireBox Count!!!</color>");
            return;
        }

        missionRequireBoxObjs = new List<MissionRequireBoxObj>();
        for (int i = 0; i < tmpMissionRequireBoxObjs.Length; i++)
        {
            missionRequireBoxObjs.Add(tmpMissionRequireBoxObjs[i]);
        }

        for (int i = 0; i < missionRequireBoxObjs.Count; i++)
        {
            // Detaching all slots and reattaching them in list order makes sibling order match
            // boxID 0 to 8.
            missionRequireBoxObjs[i].transform.SetParent(null);
        }
        for (int i = 0; i < missionRequireBoxObjs.Count; i++)
        {
            missionRequireBoxObjs[i].transform.SetParent(tranRequireTable);
            missionRequireBoxObjs[i].boxID = i;
        }
    }

    [ContextMenu("Test_InitMissionRequireList")]
    public int Test_InitMissionRequireList()
    {
        return InitMissionRequireList(true, true);
    }

    // bool _updateUI, bool _allAnim
    // return int == canSubmitCount
    public int InitMissionRequireList(bool _updateUI, bool _allAnim)
    {
        // The caller's own _updateUI is kept for the animation decisions, while _updateUI is
        // widened to true whenever the panel is visible. A caller passing false therefore still
        // refreshes a visible panel, but no slot animations play, since Display9MissionBox
        // animates only when both flags are true.
        bool isLocalCallFuncation = _updateUI;

        // @ Refresh Show Box. Hide the Timer
        _updateUI = _updateUI || IsShow();

        // @Reset
        canSubmit = false;
        // Both values are accumulated again by Display9MissionBox.
        canSubmitCount = 0;

        // @All Building and All Floor

        //------------------ @ Search and Check Submit
        missionRequires = new List<MissionRequireData>();
        Dictionary<int, FloorBox> allFloorBox = FloorController.Instance().GetAllFloorBox();

        // Current time as a long, compared directly with each floor box's next-mission time.
        long curTime = MonkeyTimer.GetTimeYMDHMSLong();

        foreach (KeyValuePair<int, FloorBox> entry in allFloorBox)
        {
            // Empty floor boxes are skipped before GetBuilding is called on them.
            if (!entry.Value.IsNullBuilding())
            {
                Building.BuildingType curBuildingType = entry.Value.GetBuilding().GetBuildingType();

                if(entry.Value.CanMissionRequire())
                {
                    DataObject.UserFloorBox userFloorBoxObject = StaticHelper.GetFloorBox(entry.Value.GetID());
                    // A mission whose next-mission time lies in the future stays out of the list
                    // until that time is reached.
                    if (curTime >= userFloorBoxObject.getNextMissionTime())
                    {
                        MissionRequireData missionRequireData = new MissionRequireData();
                        missionRequireData.Init(entry.Value, userFloorBoxObject);
                        // Collected in dictionary order; the sort below orders by next-mission
                        // time and clamps the difference to -1..1 before the int cast, so times 5
                        // and 1000 compare as -1 rather than as an overflowing difference.
                        missionRequires.Add(missionRequireData);
                    }
                }
            }
        }

        //------------------ @ Sort
        missionRequires.Sort((MissionRequireData _A, MissionRequireData _B) =>
        {
            // @ Sort by NextMissionTime
            return (int)Mathf.Clamp(_A.userFloorBox.getNextMissionTime() - _B.userFloorBox.getNextMissionTime(), -1, 1);
        }
        );

        //------------------ @ Display
        Display9MissionBox(isLocalCallFuncation, _updateUI, _allAnim);

        //------------------ @ BOX Click
        if (_updateUI)
        {
            // Picks the previous slot if it is still in range, otherwise slot 0, or -1 when
            // nothing is due, which switches to the completed-all view.
            ClickMissionRequireListBox(GetFirstRequireBox(), isLocalCallFuncation);
        }

        return canSubmitCount;
    }

    // (bool _isLocalCallFuncation, bool _updateUI, bool _allAnim)
    public void Display9MissionBox(bool _isLocalCallFuncation, bool _updateUI, bool _allAnim)
    {
        // Shown slots are contiguous from 0, so the delay is 0.04 seconds times the slot index;
        // slot 3 starts at 0.12 seconds.
        int animCount = 0;
        // X. Display9MissionBox
        for (int i = 0; i < 9; i++)
        {
            // Slots beyond the mission count are hidden, and missions past the ninth are neither
            // shown nor counted.
            if (missionRequires.Count > i)
            {
                missionRequireBoxObjs[i].Show(true);
                missionRequireBoxObjs[i].Init(missionRequires[i].floorBox.GetID(), _updateUI);

                // The slot's canSubmit is read only after its Init for the current floor box.
                if (missionRequireBoxObjs[i].canSubmit)
                {
                    canSubmit = true;
                    canSubmitCount++;
                }

                if (_isLocalCallFuncation && _updateUI)
                {
                    // Without _allAnim, only the selected slot and the ones after it animate;
                    // after submitting slot 2, slots 2 to 8 replay, and with selectedBoxID -1
                    // every slot does.
                    if (_allAnim || i >= selectedBoxID)
                    {
                        missionRequireBoxObjs[i].PlayAnim(animCount * 0.04f);
                    }
                }

                animCount++;
            }
            else
            {
                missionRequireBoxObjs[i].Show(false);
            }
        }
    }

    public void Check9MissionBox()
    {
        // Logs the floor box ID, mission ID and next-mission time of up to the first nine entries,
        // and nothing before the list is first built.
        if(missionRequires != null)
        {
            for(int i = 0; i < 9; i++)
            {
                if(i >= missionRequires.Count)
                {
                    break;
                }

                StaticHelper.DebugLog(string.Format("{0}) {1}  {2}",
                    missionRequires[i].floorBox.GetID(),
                    missionRequires[i].userFloorBox.getMissionID(),
                    missionRequires[i].userFloorBox.getNextMissionTime()
                    ));
            }
        }
    }

    [ContextMenu("Print_MissionRequireList")]
    public void Print_MissionRequireList()
    {
        // Logs every mission-capable floor box whether or not its mission is due yet.
        Dictionary<int, FloorBox> allFloorBox = FloorController.Instance().GetAllFloorBox();
        foreach (KeyValuePair<int, FloorBox> entry in allFloorBox)
        {
            if(!entry.Value.IsNullBuilding())
            {
                Building.BuildingType curBuildingType = entry.Value.GetBuilding().GetBuildingType();
                if(entry.Value.CanMissionRequire())
                {
                    DataObject.UserFloorBox userFloorBoxObject = StaticHelper.GetFloorBox(entry.Value.GetID());
                    int missionID = (int)userFloorBoxObject.getMissionID();
                    System.Text.StringBuilder tmpMissionBuilder = new System.Text.StringBuilder(string.Format("  Mission : [{0}], ", missionID));

                    int requireSlotBegin = (int)GameData_MissionData.MissionSetDataEnum.Require1Type;
                    int requireSlotEnd = (int)GameData_MissionData.MissionSetDataEnum.Require5Type;
                    // The requirement entries alternate type and count, so the loop steps by 2 and
                    // reads the type at i and the count at i + 1.
                    for (int i = requireSlotBegin; i <= requireSlotEnd; i += 2)
                    {
                        int resType = GameData_MissionData.GetMissionSetData(missionID, (GameData_MissionData.MissionSetDataEnum)i);
                        int resCount = GameData_MissionData.GetMissionSetData(missionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));

                        // A type of -1 marks an empty requirement slot and is left out of the log.
                        if (resType != -1)
                        {
                            tmpMissionBuilder.Append(string.Format("{0}({1})x{2}", StaticHelper.GetResTypeName(resType), resType, resCount));
                        }
                    }

                    Debug.Log(string.Format("FloorBox[{0}] = {1}  {2}", entry.Value.GetID(), tmpMissionBuilder.ToString(), userFloorBoxObject.getNextMissionTime()));
                }
            }
        }
    }


    public void ClickMissionRequireListBox(int _requireBoxID, bool _isLocalCallFuncation)
    {
        // The index must come from the current list, because it is used directly against both
        // missionRequireBoxObjs and missionRequires.
        if (_requireBoxID != -1)
        {
            tranCompletedALL.gameObject.SetActive(false);
            tranRightArea.gameObject.SetActive(true);

            selectedBoxID = _requireBoxID;
            selectedBox = missionRequireBoxObjs[selectedBoxID];
            floorBox = missionRequires[selectedBoxID].floorBox;

            // Shows the reward and animates only when the caller itself asked for a UI update.
            InitInHouseBox(floorBox.GetID(), true, _isLocalCallFuncation);

            Building.BuildingType type = floorBox.GetBuilding().GetBuildingType();
            string name = GameText.getInstance().GetBuilding((int)type);

            name = GameText.getInstance().GetStringNewLineFormat(name);

            txtName.SetText(name);

            //--------------------- BTN State
            txtSubmit.SetText(GameText.getInstance().GetButton(18));

            // A submittable slot shows only submit; otherwise change is also shown, labelled with
            // the pass-mission resource icon and its count.
            if (selectedBox.canSubmit)
            {
                btnChange.gameObject.SetActive(false);
                btnSubmit.gameObject.SetActive(true);                
            }
            else
            {
                btnChange.gameObject.SetActive(true);
                btnSubmit.gameObject.SetActive(true);

                imgChange.sprite = IconLoader.GetResourceTypeIcon(GameData_MissionData.PASS_MISSION_RES_TYPE);
                txtChangel.SetText(GameText.getInstance().GetButton(19));
                txtChangeVal.SetText(string.Format("X{0}", GameData_MissionData.PASS_MISSION_RES_COUNT));
                // Resizes the image to the new sprite so icons of different sizes are not
                // stretched.
                imgChange.SetNativeSize();
            }

            // Pulses the submit button only when the panel is visible and the slot can submit.
            PlayUIAnimation();
        }
        else
        {
            tranRightArea.gameObject.SetActive(false);
            tranCompletedALL.gameObject.SetActive(true);

            selectedBoxID = -1;
            selectedBox = null;
            // Clears the in-house box, and no reward is shown.
            InitInHouseBox(-1, false, false);
        }

    }

    public void InitInHouseBox(int _fbID, bool _showReward, bool _anim)
    {
        inHouseBox.InitInHouseBox(_fbID, _showReward, _anim);
    }

   

    public bool Submit()
    {
        // Assumes a slot is selected, because selectedBox and selectedBoxID are used without a
        // null or range check.
        if (selectedBox.canSubmit)
        {
            FloorBox _floorBox = missionRequires[selectedBoxID].floorBox;
            StaticHelper.DebugLog("Submit Require : " + _floorBox.GetID());

            Building.BuildingType curBuildingType = _floorBox.GetBuilding().GetBuildingType();
            DataObject.UserFloorBox userFloorBoxObject = StaticHelper.GetFloorBox(_floorBox.GetID());
            int curBuildingLevel = (int)userFloorBoxObject.getMissionLevel();

            int missionType = GameData_Building.GetBuildingValue(curBuildingType, GameData_Building.BuildingDataEnum.MissionType);
            int missionID = GameData_MissionData.GetMissionData(missionType, curBuildingLevel);
            // Requirements and rewards are read from the floor box's stored mission ID.
            int curMissionID = (int)userFloorBoxObject.getMissionID();


            // Saves the floor box mission with -1 as its ID, which CheckMission later takes as
            // having no mission; resources are spent and rewards paid only if this save reports
            // success.
            if (StaticHelper.SaveFloorBox_Mission(_floorBox.GetID(), 0, -1, true))
            {
                int requireSlotBegin = (int)GameData_MissionData.MissionSetDataEnum.Require1Type;
                int requireSlotEnd = (int)GameData_MissionData.MissionSetDataEnum.Require5Type;
                int missionCount = 0;
                for (int i = requireSlotBegin; i <= requireSlotEnd; i+= 2)
                {
                    int resType = GameData_MissionData.GetMissionSetData(curMissionID, (GameData_MissionData.MissionSetDataEnum)i);
                    int resCount = GameData_MissionData.GetMissionSetData(curMissionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));

                    // UseResourceType runs for every requirement entry, and only non-empty ones
                    // get an on-screen item, each delayed by one more SUBOBJITEM_ANIMATION_TIME.
                    StaticHelper.UseResourceType(resType, resCount);
                    if (resType != -1)
                    {
                        MainGame2DUI.Instance().AddSubObjInScreen(_floorBox, resType, resCount, false, (missionCount++) * SubObjItem.SUBOBJITEM_ANIMATION_TIME);
                    }
                }

                bool isAddBuildingExp = false;
                bool isLevelUpBuilding = false;
                // Rewards use the same type and count pairs, and each count is scaled by the floor
                // box level before use.
                for (int i = (int)GameData_MissionData.MissionSetDataEnum.Reward1Type; i <= (int)GameData_MissionData.MissionSetDataEnum.Reward3Type; i += 2)
                {
                    int resType = GameData_MissionData.GetMissionSetData(curMissionID, (GameData_MissionData.MissionSetDataEnum)i);
                    int resCount = GameData_MissionData.GetMissionSetData(curMissionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));

                    resCount = GameData_Building.GetResCountByLevel((int)userFloorBoxObject.getLevel(), resCount);

                    // For Exp
                    if (resType == (int)ResourceType.BuildingExp)
                    {
                        isAddBuildingExp = true;

                        // Building exp is added from every exp reward slot, and once any addition
                        // reports a level-up the flag stays true, so a later addition cannot reset
                        // it.
                        if (!isLevelUpBuilding)
                            isLevelUpBuilding = StaticHelper.addUserProfileValue_BuildingExp(_floorBox.GetID(), resCount);
                        else
                            StaticHelper.addUserProfileValue_BuildingExp(_floorBox.GetID(), resCount);

                        // Exp rewards skip the emitter; other rewards fly out from the submit
                        // button.
                        continue;
                    }

                    MainGame2DUI.Instance().PlayResourceTypeEmitter(resType, resCount, btnSubmit.gameObject.transform);
                }

                if (isAddBuildingExp)
                {
                    // Mission completion is logged only when the mission paid building exp.
                    MissionListController.Instance().LogAction((int)MissionListController.MissionActionType.Action_Complete_Mission);                    

                    if (isLevelUpBuilding)
                    {
                        // The new level is read back from the saved floor box data after the exp
                        // was added, then applied to the floor box in the scene.
                        int nextLv = (int)StaticHelper.GetFloorBox(_floorBox.GetID()).getLevel();
                        _floorBox.SetBuildingLevel(nextLv);
                        MainGame2DUI.Instance().AddLevelUpObjInScreen(_floorBox, -1);
                        UnityAnalyticsManager.UserLevelUpBuildingDataEvent(string.Format("{0}_LEVEL_{1}", curBuildingType.ToString(), nextLv));
                    }
                }

                StaticHelper.SaveUserProfile_Locally();
                MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);

                // @ MISSION BOX
                CheckMission();
                // After CheckMission may roll a replacement mission, the list is refreshed through
                // MainGame2DUI.
                MainGame2DUI.Instance().UpdateMissionRequireList(true);

                SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes, true);
                return true;
            }
        }


        

        // Returned when the slot cannot submit or the save fails; ClickButton then shows the tip.
        return false;
    }

    public bool ChangeMission()
    {
        // Cost type and amount come from GameData_MissionData. Coins and gems are deducted first
        // and refunded if NewMission fails. Star does nothing and returns false, and Time charges
        // nothing and calls NewMission with a wait.
        int gemCount = GameData_MissionData.PASS_MISSION_RES_COUNT;
        switch (GameData_MissionData.PASS_MISSION_RES_TYPE)
        {
            case ResourceType.Coins:
                if (StaticHelper.UserProfileValue_UseCoin(gemCount))
                {
                    if(NewMission(false))
                    {
                        UnityAnalyticsManager.UserBuyDataEvent("ChangeMission");
                        MainGame2DUI.Instance().UpdateMissionRequireList(true);
                        return true;
                    }
                    StaticHelper.addUserProfileValue_Coin(gemCount);
                }
                else
                {
                    // Shows message 44 with the coin icon when the coin deduction fails.
                    ShowErrorBox(GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
                }
                break;
            case ResourceType.Gems:
                if (StaticHelper.UserProfileValue_UseGem(gemCount))
                {
                    if (NewMission(false))
                    {
                        UnityAnalyticsManager.UserBuyDataEvent("ChangeMission");
                        MainGame2DUI.Instance().UpdateMissionRequireList(true);
                        return true;
                    }
                    StaticHelper.addUserProfileValue_Gem(gemCount);
                }
                else
                {
                    // Shows message 43 with the gem icon when the gem deduction fails.
                    ShowErrorBox(GameText.getInstance().GetMessage(43), IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
                }
                break;
            case ResourceType.Star:
                break;
            case ResourceType.Time:
                if (NewMission(true))
                {
                    UnityAnalyticsManager.UserBuyDataEvent("ChangeMission");
                    MainGame2DUI.Instance().UpdateMissionRequireList(false);
                    return true;
                }
                break;
            default:
                break;
        }
        return false;
    }

    public void CheckMission()
    {
        // Needs floorBox set, and a new mission is created only when the stored mission ID is -1.
        DataObject.UserFloorBox userFloorBoxObject = StaticHelper.GetFloorBox(floorBox.GetID());

        int missionDataID = (int)(userFloorBoxObject.getMissionID());
        if (missionDataID == -1)
        {
            NewMission();
        }
    }

    public bool NewMission(bool _waitTime = true)
    {
        // @ No Mission / Wait
        // @ Set a Wait Time First
        if (StaticHelper.NewFloorBox_Mission(floorBox.GetID(), false, _waitTime))
        {
            // The new mission is saved before the floor box refreshes its own mission state.
            StaticHelper.SaveUserProfile_Locally();

            StaticHelper.DebugLog(" +NewMission In FloorBox (" + floorBox.GetID() + ")");
            floorBox.CheckMission();
            // Re-enables the submit component that an earlier failure disabled.
            btnSubmit.enabled = true;

            return true;
        }
        else
        {
            Debug.Log("<color=red>ERROR!!! Miss MissionData!!! (FB" + floorBox.GetID() + ")</color>");

            // Disabling the Button component stops submit from responding to clicks until a later
            // NewMission succeeds.
            btnSubmit.enabled = false;

            return false;
        }
    }

    public void ShowErrorBox(string _msg, Sprite _sprite = null)
    {
        MainGame2DUI.Instance().ShowErrorMsgBox(_msg, _sprite);
    }

    public void ShowLockMask()
    {
        btnLockMask.gameObject.SetActive(true);
    }

    public void HoldLockMask()
    {
        btnLockMask.gameObject.SetActive(false);
    }

    public void PlayShowAnimation()
    {
        // Stops any running tween on the child so show and hide cannot overlap; the child starts
        // at 0.9, grows to 1.1 in 0.1 seconds and settles at 1.0 in another 0.1.
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        tranChild.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() =>
        {
            LeanTween.scale(tranChild.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
        });
    }

    public void PlayHoldAnimation()
    {
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        tranChild.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The panel stays active through the pop to 1.1 and back, about 0.2 seconds, and the final
        // callback deactivates it.
        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() =>
        {
            LeanTween.scale(tranChild.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.1f).setOnComplete(() =>
            {
                Hold();
            });
        });
    }

    public void PlayUIAnimation()
    {
        // Does nothing while hidden, so the submit button pulse never starts on an invisible
        // panel.
        if (!IsShow())
        {
            return;
        }

        if (selectedBox != null)
        {
            if (selectedBox.canSubmit)
            {
                animBtnSubmit.PlayAction();
            }
            else
            {
                animBtnSubmit.StopAction();
            }
        }
        else
        {
            animBtnSubmit.StopAction();
        }
    }

    //=========================================== Other

    public bool IsShow()
    {
        // Checks only tranSelf's own active flag, not whether its parents are active.
        return tranSelf.gameObject.activeSelf;
    }

    public bool CanSubmit()
    {
        // Reflects the last Display9MissionBox pass, not a fresh check.
        return ((canSubmit));
    }

    public int GetFirstRequireBox()
    {
        // If slot 4 was selected but only three missions remain, slot 0 is returned; an empty or
        // unbuilt list gives -1.
        if (missionRequires != null && missionRequires.Count > 0)
        {
            if (selectedBoxID != -1 && missionRequires.Count > selectedBoxID)
            {
                return selectedBoxID;
            }
            return 0;
        }
        return -1;
    }
}
