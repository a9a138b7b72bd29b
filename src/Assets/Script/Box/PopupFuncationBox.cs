/*
 * Drives the popup that appears over a selected building floor: it shows the building's name,
 * level, experience bar and a next-level info panel, and it switches between three sub-pages
 * (working time, mission upgrade, build). pageState records which sub-page is open. The Show*Box
 * methods set it before calling ShowFuncationBox, so UpdatePosition2 clamps for the right page,
 * and hiding resets it to NULL. The floorBox field is set only by Init(FloorBox) and is read later
 * by the level-up button and by ShowWorkingTimeBox. Placement maps the selected floor's sit point
 * from screen pixels into canvas reference units centred on zero, then offsets and clamps it.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using System.Text;

public class PopupFuncationBox : MonoBehaviour {
    /// <summary>
    /// Names the open sub-page so HoldFuncationBox can close just that one; NULL means no sub-page
    /// is open.
    /// </summary>
    public enum PageState
    {
        NULL = 0,
        WorkingTimeBox,
        MissionBox,
        BuildBox
    };

    static System.Action acv;

	public CanvasScaler canvasScaler;

	[Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    /// <summary>
    /// The panel that UpdatePosition/UpdatePosition2 move and that every scale tween in this class
    /// animates.
    /// </summary>
    public RectTransform tranRectChild;
    [Space(5)]
    public Transform tranWorkingTimeBox;
    public Transform tranMissionBox;
    public Transform tranBuildBox;
    [Space(5)]
    public Transform tranUpgradeBox;
    public Transform tranEditBox;
    public Transform tranWorkingBox;
    [Space(5)]
    public Transform tranNameBox;

	[Header("UI")]
    public Button btnBG;
    public Button btnNameBox;
    public Button btnLevelUp;
    public MainFont txtName;
    public MainFont txtLevel;
    public MainFont upgradeInfo;
    [Space(5)]
    public Transform tranExpBar;
    public MainFont txtExp;
    public Image imgExpBar;
    [Space(5)]
    public Button btnNextLVBox;
    public Transform tranNextLevel;
    /// <summary>
    /// Its width sets how far the next-level panel is pushed right when the pointer is on the left
    /// edge of the screen.
    /// </summary>
    public RectTransform tectTranBtnNexlLV;
    public MainFont txtNextLevel;

    [Header("WorkingTimeBox")]
    public WorkingTimeBox workingTimeBox;

    [Header("MissionUpGradeBox")]
    public MissionUpGradeBox missionUpGradeBox;

    [Header("UpGradeBox")]
    public MainFont txtUpGrade;
    public Button btnUpGrade;

    [Header("EditBox")]
    public MainFont txtEdit;
    public Button btnEdit;

    [Header("WorkingBox")]
    public MainFont txtWorking;
    public Button btnWorking;

    [Header("BuildBox")]
    public BuildBox2DUI buildBox;

    [Header("State")]
    public PageState pageState = PageState.NULL;
    public FloorBox floorBox = null;

    [Header("Setting")]
    public Vector2 popupBoxSize = new Vector2(380, 380);

    void Start () {
		
	}
    

    /// <summary>
    /// Single click router. The background button closes the open sub-page and returns before the
    /// shared button sound; every other button falls through to that sound and then to the second
    /// if-chain. A level-up click therefore plays both the level-up clip and the button sound.
    /// </summary>
    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnBG)
        {
            HoldFuncationBox();
            GameManager GM = GameManager.Instance();
            // If a previously selected floor box was recorded, the camera goes back to it;
            // otherwise the camera gets a plain touch-down.
            if (GM.IsPrevSelectedActiveFloorBox())
            {
                FloorBox prevFloorBox = GM.prevSelectActiveFloorBox;
                // Cleared before moving, so the next background tap takes the touch-down branch
                // unless a new previous box is recorded.
                GM.SetPrevSelectionActiveFloorBox(null);
                CameraMove.Instance().SetMoveToBuilding(prevFloorBox);
            }
            else
            {
                CameraMove.Instance().SetTouchDown();
            }
            return;
        }
        else if (_btn == btnLevelUp)
        {
            DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(floorBox.GetID());
            Building.BuildingType bt = (Building.BuildingType)ufb.getBuildingID();
            int upGradeID = GameData_Building.GetBuildingValue(bt, GameData_Building.BuildingDataEnum.UpGradeType);
            // The exp granted equals the current level's threshold, the same number Init shows as
            // the bar's denominator. For example, a level-3 building whose threshold is 120 gains
            // 120 exp.
            int exp = GameData_Building.GetUpgradeTypeValue(upGradeID, ufb.getLevel(), GameData_Building.UpGradeTypeDataEnum.Exp);
            StaticHelper.addUserProfileValue_BuildingExp(floorBox.GetID(), exp);
            MainGame2DUI.Instance().HoldFuncationBox();
            MainGame2DUI.Instance().AddLevelUpObjInScreen(floorBox);
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.BuildingLevelUp);
        }
        else if (_btn == btnNameBox || _btn == btnNextLVBox)
        {
            // Toggles the panel against its current active state, so a second tap on either button
            // closes it.
            ShowNextLevelBox(!tranNextLevel.gameObject.activeSelf);
        }

        SoundController.Instance().PlayButtonSound();
        // A separate chain from the one above; each button matches at most one branch across both
        // chains.
        if (_btn == btnUpGrade)
        {
            HoldFuncationBox();
            ShowMissionBox(true);
        }
        else if (_btn == btnEdit)
        {
            HoldFuncationBox();
            MainGame2DUI.Instance().ShowMainBuildingBox_HadBuidlingFloor(true);
        }
        else if (_btn == btnWorking)
        {
            HoldFuncationBox();
            ShowWorkingTimeBox(true);
        }
    }

    public void Init()
    {
    }
    /// <summary>
    /// Fills the popup for one floor box and always returns true. The level-up button is visible
    /// only when GameConfig.debug is set.
    /// </summary>
    public bool Init(FloorBox _floorBox)
    {
        btnLevelUp.gameObject.SetActive(GameConfig.debug);
        floorBox = _floorBox;
        
        DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox( _floorBox.GetID() );
        int level = ufb.getLevel();
        long exp = ufb.getExp();
        string building_name = GameText.getInstance().GetBuilding(ufb.getBuildingID());
        building_name = GameText.getInstance().GetStringNewLineFormat_NULL(building_name);

        txtName.SetText(building_name);
        txtLevel.SetText(string.Format("{0}{1}", GameText.getInstance().GetOther(0), level));

        Building.BuildingType bt = floorBox.GetBuilding().GetBuildingType();
        // The floor box type from the building table decides whether the exp bar shows and which
        // bonus line is written below.
        FloorBox.FloorBoxType fbt = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(bt, GameData_Building.BuildingDataEnum.FloorBoxType);
        bool showExpBar = true;
        switch (fbt)
        {
            case FloorBox.FloorBoxType.RUBBLISH:
            case FloorBox.FloorBoxType.CASTLE:
            case FloorBox.FloorBoxType.LUCKDROP:
                showExpBar = false;
                break;
            default:
                break;
        }

        if (showExpBar)
        {
            tranExpBar.gameObject.SetActive(true);
            int buildingUpGradeID = GameData_Building.GetBuildingValue(bt, GameData_Building.BuildingDataEnum.UpGradeType);
            int expNeededForNextLevel = GameData_Building.GetUpgradeTypeValue(buildingUpGradeID, level, GameData_Building.UpGradeTypeDataEnum.Exp);
            txtExp.SetText(string.Format("{0}/{1}", exp, expNeededForNextLevel));
            // Multiplying by 1f makes this a float division; with long/int it would stay 0 until
            // the bar was full. For example, 30 exp out of 120 gives a fill of 0.25.
            imgExpBar.fillAmount = exp / (expNeededForNextLevel * 1f);
        }
        else
        {
            tranExpBar.gameObject.SetActive(false);
            txtExp.SetText(string.Empty);
            imgExpBar.fillAmount = 0;
        }

        // Current-level block: a label and level on one line, then the bonus. MAIN types show a
        // resource gain "+N"; every other type shows a time cut "-N%", rounded to whole numbers by
        // {1:0}.
        StringBuilder sb = new StringBuilder(string.Empty);
        sb.Append(string.Format("{0} {1}", GameText.getInstance().GetOther(3), level));
        sb.Append("\r\n");
        switch (fbt)
        {
            case FloorBox.FloorBoxType.MAIN:
                sb.Append(string.Format("{0} +{1}", GameText.getInstance().GetOther(17), GameData_Building.GetResCountByLevel(level)));
                break;
            default:
                sb.Append(string.Format("{0} -{1:0}%", GameText.getInstance().GetOther(5), GameData_Building.GetSubTimeValueByLevel(level)));
                break;
        }

        // Below the level cap, a yellow rich-text block for level + 1 is appended; at the cap only
        // the current block is shown.
        if (level < GameData_Building.MAX_BUILDING_LEVEL)
        {
            int nextLevel = Mathf.Min(GameData_Building.MAX_BUILDING_LEVEL, level + 1);
            StringBuilder sbNext = new StringBuilder(string.Empty);
            sbNext.Append(string.Format("<color=yellow>{0} {1}</color>", GameText.getInstance().GetOther(4), nextLevel));
            sbNext.Append("\r\n");
            switch (fbt)
            {
                case FloorBox.FloorBoxType.MAIN:
                    sbNext.Append(string.Format("<color=yellow>{0} +{1}</color>", GameText.getInstance().GetOther(17), GameData_Building.GetResCountByLevel(nextLevel)));
                    break;
                default:
                    sbNext.Append(string.Format("<color=yellow>{0} -{1:0}%</color>", GameText.getInstance().GetOther(5), GameData_Building.GetSubTimeValueByLevel(nextLevel)));
                    break;
            }
            
            // Line break between the current block and the yellow next-level block, so at level 2
            // the text reads current label/level, bonus, then the yellow level-3 label and bonus.
            sb.Append("\r\n");

            txtNextLevel.SetText(sb.ToString() + sbNext.ToString());
        }
        else
        {
            txtNextLevel.SetText(sb.ToString());
        }

        // The current bonus line appears only from level 2 upward; at level 1 the text object is
        // hidden and keeps its old text.
        if (level > 1)
        {
            upgradeInfo.gameObject.SetActive(true);
            StringBuilder upgrade_sb = new StringBuilder(string.Empty);
            switch (fbt)
            {
                case FloorBox.FloorBoxType.MAIN:
                    upgrade_sb.Append(string.Format("{0} +{1}", GameText.getInstance().GetOther(17), GameData_Building.GetResCountByLevel(level)));
                    break;
                default:
                    upgrade_sb.Append(string.Format("{0} -{1:0}%", GameText.getInstance().GetOther(5), GameData_Building.GetSubTimeValueByLevel(level)));
                    break;
            }
            upgradeInfo.SetText(upgrade_sb.ToString());
        }
        else
        {
            upgradeInfo.gameObject.SetActive(false);
        }
        // The next-level panel starts hidden after every Init, whatever state it was in before.
        ShowNextLevelBox(false);
        return true;
    }

    public void ShowNextLevelBox()
    {
        ShowNextLevelBox(true);
    }
    public void HoldNextLevelBox()
    {
        ShowNextLevelBox(false);
    }

    /// <summary>
    /// Places the panel at the pointer in screen pixels. The pointer x is converted to centred
    /// reference units only to pick a side. For example, with a 1280 px screen, a 1920 reference
    /// and the pointer at 320, x = 480 - 960 = -480, which is below -200, so the panel shifts right
    /// by the button width (scaled by screen/reference) plus one finger width; otherwise it shifts
    /// left by a finger width.
    /// </summary>
    public void ShowNextLevelBox(bool _show)
    {
        tranNextLevel.gameObject.SetActive(_show);
        if (_show)
        {
            Vector3 pos = Input.mousePosition;
            float screen_x = ((pos.x / Screen.width) * canvasScaler.referenceResolution.x) - (canvasScaler.referenceResolution.x / 2f);
            float screen_y = ((pos.y / Screen.height) * canvasScaler.referenceResolution.y) - (canvasScaler.referenceResolution.y / 2f);
            if (screen_x >= -200)
            {
                pos.x -= GameData_Default.FINGER_SIZE_WIDTH;
            }
            else
            {
                pos.x += tectTranBtnNexlLV.sizeDelta.x * (Screen.width / canvasScaler.referenceResolution.x) + GameData_Default.FINGER_SIZE_WIDTH;
            }
            pos.z = 0;
            tranNextLevel.position = pos;

            // Stops any running tween on the panel before resetting its scale, so an older tween
            // cannot finish over the new 0.9→1 pop-in.
            LeanTween.pause(tranNextLevel.gameObject);
            LeanTween.cancel(tranNextLevel.gameObject);
            tranNextLevel.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            LeanTween.scale(tranNextLevel.gameObject, new Vector3(1, 1, 1), 0.1f);
        }
    }

    /// <summary>
    /// Showing activates the root, repositions it with UpdatePosition2 and plays the name-box
    /// pulse. Hiding also resets pageState to NULL and stops the map sound that ShowWorkingTimeBox
    /// starts.
    /// </summary>
    public void ShowFuncationBox(bool _show)
    {
        if (_show)
        {
            tranSelf.gameObject.SetActive(true);
            UpdatePosition2();
            PlayShowNameBoxAnim();
        }
        else
        {
            pageState = PageState.NULL;
            SoundController.Instance().StopMapSound();
            tranSelf.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only deactivates the root; unlike ShowFuncationBox(false), pageState and the map sound are
    /// left as they are.
    /// </summary>
    public void Hold()
    {
        tranSelf.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes only the sub-page that pageState names, skipping the double-click guard. Each close
    /// path ends in ShowFuncationBox(false), which clears pageState.
    /// </summary>
    public void HoldFuncationBox()
    {
        switch (pageState)
        {
            case PageState.NULL:
                break;
            case PageState.WorkingTimeBox:
                ShowWorkingTimeBox(false, false);
                break;
            case PageState.MissionBox:
                ShowMissionBox(false, false);
                break;
            case PageState.BuildBox:
                ShowBuildBox(false, false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Decides from each panel's own active flag instead of pageState, so it closes every active
    /// sub-page even when pageState disagrees.
    /// </summary>
    public void HoldAllFuncationBox()
    {
        if( tranWorkingTimeBox.gameObject.activeSelf )
        {
            ShowWorkingTimeBox(false, false);
        }
        if( tranMissionBox.gameObject.activeSelf )
        {
            ShowMissionBox(false, false);
        }
        if( tranBuildBox.gameObject.activeSelf )
        {
            ShowBuildBox(false, false);
        }
    }
    /// <summary>
    /// Does nothing unless the popup root itself is active.
    /// </summary>
    public void CallHoldFuncationBox()
    {
        if( IsShow() )
        {
            HoldAllFuncationBox();
        }
    }

    public void SetDefaultPosition()
    {
        tranRectChild.anchoredPosition3D = Vector3.zero;
    }
    /// <summary>
    /// Converts the sit point to centred reference units. For example, with a 1920×1080 reference,
    /// a 960×540 screen and a point at (720, 135), the result is x = 1440 - 960 = 480 and y = 270 -
    /// 540 = -270.
    /// </summary>
    public void UpdatePosition()
    {
        Vector3 pos = Camera.main.WorldToScreenPoint((GameManager.Instance().GetSelectionActiveFloorBox().GetFloor().GetSitPoint().position));
        float screen_x = ((pos.x / Screen.width) * canvasScaler.referenceResolution.x) - (canvasScaler.referenceResolution.x / 2f);
        float screen_y = ((pos.y / Screen.height) * canvasScaler.referenceResolution.y) - (canvasScaler.referenceResolution.y / 2f);
        
        tranRectChild.anchoredPosition3D = new Vector3(screen_x, screen_y, 0);
    }
    /// <summary>
    /// Same conversion as UpdatePosition, then the popup is pushed 400 units toward the other side
    /// of centre and 50 units vertically toward centre, and clamped. For example, a point at (480,
    /// -270) becomes x = 80 and y = -220, which clamps to -65 outside the mission page.
    /// </summary>
    public void UpdatePosition2()
    {
        Vector3 pos = Camera.main.WorldToScreenPoint((GameManager.Instance().GetSelectionActiveFloorBox().GetFloor().GetSitPoint().position));
        float screen_x = ((pos.x / Screen.width) * canvasScaler.referenceResolution.x) - (canvasScaler.referenceResolution.x / 2f);
        float screen_y = ((pos.y / Screen.height) * canvasScaler.referenceResolution.y) - (canvasScaler.referenceResolution.y / 2f);
        Vector3 clickPos = new Vector3(screen_x, screen_y, 0);
        // Points near the centre end up on the opposite side: x = 100 becomes -300, and x = -100
        // becomes 300.
        if (screen_x >= 0)
        {
            screen_x -= 400;
        }
        else
        {
            screen_x += 400;
        }
        if (screen_x > 300)
        {
            screen_x = 300;
        }
        else if (screen_x < -300)
        {
            screen_x = -300;
        }
        if (screen_y > 0)
        {
            screen_y -= 50;
        }
        else
        {
            screen_y+= 50;
        }
        // The mission page allows only y from 30 to 40; other pages allow -65 to 40.
        if (pageState == PageState.MissionBox)
        {
            if (screen_y > 40)
            {
                screen_y = 40;
            }
            else if (screen_y < 30)
            {
                screen_y = 30;
            }
        }
        else
        {
            if (screen_y > 40)
            {
                screen_y = 40;
            }
            else if (screen_y < -65)
            {
                screen_y = -65;
            }
        }

        Vector3 pos2 = new Vector3(screen_x, screen_y, 0);
        tranRectChild.anchoredPosition3D = new Vector3(screen_x, screen_y, 0);
    }
    

    /// <summary>
    /// pageState is set before the double-click guard and before the finished-work check, so it
    /// already reads WorkingTimeBox on either early return even though nothing is shown. The map
    /// sound uses the clip of the floorBox stored by Init, while the panel is built from
    /// GameManager's selected floor box.
    /// </summary>
    public void ShowWorkingTimeBox(bool _show, bool _checkDoubleClick = true)
    {
        if(_show)
        {
            pageState = PageState.WorkingTimeBox;
            FloorBox fb = GameManager.Instance().GetSelectionActiveFloorBox();
            if (_checkDoubleClick)
            {
                // A repeat request for the same floor box within 0.5 s is ignored. For example, a
                // request at Time.time 10.3 after activation at 10.0 differs by 0.3 and returns.
                if (workingTimeBox.IsSameFloorBox(fb) && Time.time - workingTimeBox.GetActiveTime() <= 0.5f)
                {
                    return;
                }
            }
            
            workingTimeBox.Init(fb);
            if (workingTimeBox.IsFinishWork())
            {
                return;
            }
            PlayShowWorkingTimeBoxAnim();
            SoundController.Instance().PlayMapSound(floorBox.GetBuilding().GetAudioClip());
        }
        else
        {
            workingTimeBox.StopWorkTimer();
        }

        ShowFuncationBox(_show);
        workingTimeBox.Show(_show);
        if(_show == true)
        {
            workingTimeBox.PlayUIAnimation();
        }
    }
    /// <summary>
    /// Follows the same order as ShowWorkingTimeBox, but without the finished check or any sound.
    /// Setting pageState before ShowFuncationBox makes UpdatePosition2 use the narrow mission
    /// y-range.
    /// </summary>
    public void ShowMissionBox(bool _show, bool _checkDoubleClick = true)
    {
        if (_show)
        {
            pageState = PageState.MissionBox;
            FloorBox fb = GameManager.Instance().GetSelectionActiveFloorBox();
            if (_checkDoubleClick)
            {
                if (missionUpGradeBox.IsSameFloorBox(fb) && Time.time - missionUpGradeBox.GetActiveTime() <= 0.5f)
                {
                    return;
                }
            }
            missionUpGradeBox.Init(fb);
            PlayShowMissionBoxAnim();
        }
        else
        {
            missionUpGradeBox.StopNewMissionTimer();
        }

        ShowFuncationBox(_show);
        missionUpGradeBox.Show(_show);
        if(_show)
        {
            missionUpGradeBox.PlayUIAnimation();
        }
    }
	
    /// <summary>
    /// Plays the build clip on show; unlike the other two sub-pages it does not call
    /// PlayUIAnimation afterwards.
    /// </summary>
    public void ShowBuildBox(bool _show, bool _checkDoubleClick = true)
    {
        if(_show)
        {
            pageState = PageState.BuildBox;
            FloorBox fb = GameManager.Instance().GetSelectionActiveFloorBox();
            if (_checkDoubleClick)
            {
                if (buildBox.IsSameFloorBox(fb) && Time.time - buildBox.GetActiveTime() <= 0.5f)
                {
                    return;
                }
            }
            
            buildBox.Init(fb);
            PlayShowBuildBoxAnim();
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Build);
        }
        else
        {
            buildBox.StopWorkTimer();
        }

        ShowFuncationBox(_show);
        buildBox.Show(_show);
    }

    /// <summary>
    /// This and the two methods below only toggle their sub-box; nothing here updates pageState.
    /// </summary>
    public void ShowUpGradeBox(bool _show)
    {
        if (_show)
        {
            PlayShowSubUpGradeBoxAnim();
        }
        tranUpgradeBox.gameObject.SetActive(_show);
    }
    public void ShowEditBox(bool _show)
    {
        if (_show)
        {
            PlayShowSubEditBoxAnim();
        }
        tranEditBox.gameObject.SetActive(_show);
    }
    public void ShowWorkingBox(bool _show)
    {
        if (_show)
        {
            PlayShowSubWorkingBoxAnim();
        }
        tranWorkingBox.gameObject.SetActive(_show);
    }

    /// <summary>
    /// Forwards a resource-type change only to the mission or working-time page; the build page and
    /// NULL ignore it.
    /// </summary>
    public void UpdateBuildingUIValue(int _resType)
    {
        switch (pageState)
        {
            case PageState.MissionBox:
                GetMissionUpGradeBox().UpdateUIValue(_resType);
                break;
            case PageState.WorkingTimeBox:
                GetWorkingTimeBox().UpdateUIValue(_resType);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Snaps the panel to _from, then tweens x and y as two separate 0.2 s tweens after cancelling
    /// any running tween.
    /// </summary>
    public void PlayBGBoxAnimation(Vector3 _from, Vector3 _to)
    {
        LeanTween.pause(tranRectChild.gameObject);
        LeanTween.cancel(tranRectChild.gameObject);

        tranRectChild.anchoredPosition3D = _from;
        LeanTween.moveX(tranRectChild, _to.x, 0.2f);
        LeanTween.moveY(tranRectChild, _to.y, 0.2f);
    }

    /// <summary>
    /// The panel grows from 0 to 0.1 in 0.1 s, jumps to 0.95, then eases to 1 in 0.2 s. The final
    /// assignment leaves the scale at exactly 1.
    /// </summary>
    public void PlayShowAnimation()
    {
        LeanTween.pause(tranRectChild.gameObject);
        LeanTween.cancel(tranRectChild.gameObject);

        tranRectChild.localScale = new Vector3(0f, 0f, 0f);
        LeanTween.scale(tranRectChild.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.1f).setOnComplete(delegate () {
            tranRectChild.localScale = new Vector3(0.95f, 0.95f, 0.95f);
            LeanTween.scale(tranRectChild.gameObject, new Vector3(1, 1, 1), 0.2f).setOnComplete(delegate () {
                tranRectChild.localScale = new Vector3(1f, 1f, 1f);
            });
        });
    }
    /// <summary>
    /// A 1→1.1→1 pulse; unlike PlayHoldNameBoxAnim it does not hide anything.
    /// </summary>
    public void PlayHoldAnimation()
    {
        LeanTween.pause(tranRectChild.gameObject);
        LeanTween.cancel(tranRectChild.gameObject);

        tranRectChild.localScale = new Vector3(1f, 1f, 1f);
        LeanTween.scale( tranRectChild.gameObject, new Vector3( 1.1f, 1.1f, 1.1f), 0.1f ).setOnComplete(delegate (){
            LeanTween.scale(tranRectChild.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setOnComplete(delegate () {
            });
        });
    }
    public void PlayShowWorkingTimeBoxAnim()
    {
    }
    public void PlayShowMissionBoxAnim()
    {
    }
    public void PlayShowBuildBoxAnim()
    {
    }
    public void PlayShowSubUpGradeBoxAnim()
    {
    }

    public void PlayShowSubEditBoxAnim()
    {
    }

    public void PlayShowSubWorkingBoxAnim()
    {
    }
    /// <summary>
    /// A 1→1.05→1 pulse called by ShowFuncationBox(true); it starts without cancelling running
    /// tweens, and the final assignment pins the scale at exactly 1.
    /// </summary>
    public void PlayShowNameBoxAnim()
    {
        tranRectChild.transform.localScale = new Vector3(1, 1, 1);
        LeanTween.scale(tranRectChild.gameObject, new Vector3(1.05f, 1.05f, 1.05f), 0.2f).setOnComplete(delegate ()
        {
            LeanTween.scale(tranRectChild.gameObject, new Vector3(1f, 1f, 1f), 0.1f).setOnComplete(delegate ()
            {
                tranRectChild.transform.localScale = new Vector3(1, 1, 1);
            });
        });
    }
    /// <summary>
    /// A fast 0.05 s pulse whose end calls Hold(), so the root is deactivated while pageState is
    /// left unchanged.
    /// </summary>
    public void PlayHoldNameBoxAnim()
    {
        LeanTween.pause(tranRectChild.gameObject);
        LeanTween.cancel(tranRectChild.gameObject);

        tranRectChild.transform.localScale = new Vector3(1, 1, 1);
        LeanTween.scale(tranRectChild.gameObject, new Vector3(1.05f, 1.05f, 1.05f), 0.05f).setOnComplete(delegate ()
        {
            LeanTween.scale(tranRectChild.gameObject, new Vector3(1f, 1f, 1f), 0.05f).setOnComplete(delegate ()
            {
                Hold();
            });
        });
    }
    public void PlayClickNameBoxAnim()
    {
    }
    public void PlayClickMissionBoxAnim()
    {
    }

    /// <summary>
    /// Reads the root's own activeSelf flag, not whether it is active in the hierarchy.
    /// </summary>
    public bool IsShow()
    {
        return tranSelf.gameObject.activeSelf;
    }
    public bool IsShowBuildBox()
    {
        return GetBuildBox().IsShow();
    }
    public bool IsShowWorkingBox()
    {
        return GetWorkingTimeBox().IsShow();
    }
    public bool IsShowMissionUpGradeBox()
    {
        return GetMissionUpGradeBox().IsShow();
    }

    public WorkingTimeBox GetWorkingTimeBox()
    {
        return workingTimeBox;
    }
    public MissionUpGradeBox GetMissionUpGradeBox()
    {
        return missionUpGradeBox;
    }
    public BuildBox2DUI GetBuildBox()
    {
        return buildBox;
    }
}
