using UnityEngine;
using System.Collections.Generic;

#if UNITY_5_3 || UNITY_5_3_OR_NEWER
using UnityEngine.UI;
#endif

using CodeStage.AntiCheat.ObscuredTypes;

public class MainGame2DUI : MonoBehaviour
{
    [HeaderAttribute("Point")]
    public RectTransform tranCenterPoint;

    [HeaderAttribute("ActorInforBar")]
    public ActorInforBar2DUI actorInforBar;

    [HeaderAttribute("SettingBar")]
    public SettingBar2DUI settingBar;

    [HeaderAttribute("StoreBar")]
    public StoreBar2DUI storeBar;

    [HeaderAttribute("HappyBar")]
    public HappyBar2DUI happyBar;

    [HeaderAttribute("ShopBar")]
    public ShopBar2DUI shopBar;

    [HeaderAttribute("MainInforBox")]
    public MainInforBox2DUI mainInforBox;

    [HeaderAttribute("ErrorMsgBox")]
    public ErrorMsgBox errorMsgBox;

    [HeaderAttribute("TouchMsgBox")]
    public TouchMessageBox touchMsgBox;

    [HeaderAttribute("PopupFuncationBox")]
    public PopupFuncationBox popupFuncationBox;

    [HeaderAttribute("MIssionRequireList")]
    public MissionRequireListBox2DUI missionRequireBox;

    [HeaderAttribute("MissionBar")]
    public MissionList2DUI missionBar;

    [HeaderAttribute("RankingBox")]
    public Ranking2DUI rankingBox;

    [HeaderAttribute("Mask")]
    public GameMask2DUI gameMask;

    [HeaderAttribute("GameTutorial")]
    public GameTutorial2DUI gameTutorial;

    [HeaderAttribute("LevelUpBox")]
    public LevelUpBox2DUI levelUpBox;

    [HeaderAttribute("LuckDropBox")]
    public LuckDropBox2DUI luckDropBox;

    [HeaderAttribute("GiftPackage")]
    public GiftPackageBox2DUI giftPackageBox;

    [HeaderAttribute("ReviewBox")]
    public ReviewBox2DUI reviewBox;

    [HeaderAttribute("MainPageUIAnim")]
    public MainPageUIAnimation mainPageUIAnim;

    [HeaderAttribute("UIFont")]
    [Space(10)]
    public SearchSceneFont gameFont;

    [HeaderAttribute("GameItemObj")]
    public GameItemController gameItemController;

    [HeaderAttribute("CoinObj")]
    public IconEmitter2DUI iconEmitter;

    [HeaderAttribute("ExpandBox")]
    [Space(10)]
    public ExpandBox2DUI expandBox;

    [HeaderAttribute("MainBuildingBox")]
    public MainBuildingBox2DUI mainBuildingBox;

    [HeaderAttribute("OpenGiftBox")]
    public OpenGiftBox2DUI openGiftBox;

    [HeaderAttribute("OpenAdvGiftBox")]
    public OpenAdvGiftBox2DUI openAdvGiftBox;

    #region Debug
    [HeaderAttribute("Debug")]
    [Space(10)]
    public Transform tranDebug;
    public TestMessage2DUI testMsg2DUI;

    #endregion

    public static MainGame2DUI mainGame2DUI = null;
    void Awake()
    {
        if (mainGame2DUI != null)
        {
            Destroy(this.transform.gameObject);
            return;
        }
        mainGame2DUI = this;
        DontDestroyOnLoad(this);
    }

    public static MainGame2DUI Instance()
    {
        return mainGame2DUI;
    }

    // Use this for initialization
    void Start()
    {
        if (gameFont == null)
        {
            Debug.Log("<color=red>Miss Init SceneFont!!!</color>");
        }
        else
        {
            gameFont.SetFont(GameText.GetLanguage());
        }

        Init();
    }

    public void Init()
    {
        if (iconEmitter == null)
        {
            Debug.Log("<color=red>Miss Init IconEmitter!!!</color>");
        }
        else
        {
            iconEmitter.Init();
        }

        if (actorInforBar == null)
        {
            Debug.Log("<color=red>Miss Init ActorInforBox!!!</color>");
        }
        else
        {
            actorInforBar.Init();
        }

        if (settingBar == null)
        {
            Debug.Log("<color=red>Miss Init ActorInforBox!!!</color>");
        }
        else
        {
            settingBar.Init();
        }


        if (storeBar == null)
        {
            Debug.Log("<color=red>Miss Init StoreBar!!!</color>");
        }
        else
        {
            storeBar.Init();
        }

        if (happyBar == null)
        {
            Debug.Log("<color=red>Miss Init HappyBar!!!</color>");
        }
        else
        {
            happyBar.Init();
        }

        if (shopBar == null)
        {
            Debug.Log("<color=red>Miss Init ShopBar!!!</color>");
        }
        else
        {
            shopBar.Init();
        }

        if (mainInforBox == null)
        {
            Debug.Log("<color=red>Miss Init MainInforBox!!!</color>");
        }
        else
        {
            mainInforBox.Init();
        }

        if (missionBar == null)
        {
            Debug.Log("<color=red>Miss Init MissionList2DUI!!!</color>");
        }
        else
        {
            missionBar.Init();
        }

        if (gameTutorial == null)
        {
            Debug.Log("<color=red>Miss Init GameTutorial2DUI!!!</color>");
        }
        else
        {
            gameTutorial.Init();
        }

        if (levelUpBox == null)
        {
            Debug.Log("<color=red>Miss Init LevelUpBox2DUI!!!</color>");
        }
        else
        {
            levelUpBox.Init();
        }

        if (luckDropBox == null)
        {
            Debug.Log("<color=red>Miss Init LuckDropBox2DUI!!!</color>");
        }
        else
        {
            luckDropBox.Init();
        }

        if (giftPackageBox == null)
        {
            Debug.Log("<color=red>Miss Init GiftPackageBox2DUI!!!</color>");
        }
        else
        {
            giftPackageBox.Init();
        }

        if (reviewBox == null)
        {
            Debug.Log("<color=red>Miss Init ReviewBox2DUI!!!</color>");
        }
        else
        {
            reviewBox.Init();
        }

        if (rankingBox == null)
        {
            Debug.Log("<color=red>Miss Init RankingBox!!!</color>");
        }
        else
        {
            rankingBox.Init();
        }

        if (errorMsgBox == null)
        {
            Debug.Log("<color=red>Miss Init ErrorMsgBox!!!</color>");
        }
        else
        {
            errorMsgBox.Init();
        }

        if (touchMsgBox == null)
        {
            Debug.Log("<color=red>Miss Init TouchMsgBox!!!</color>");
        }
        else
        {
            touchMsgBox.Init();
        }

        if (popupFuncationBox == null)
        {
            Debug.Log("<color=red>Miss Init PopupFuncationBox!!!</color>");
        }
        else
        {
            popupFuncationBox.Init();
        }

        if (missionRequireBox == null)
        {
            Debug.Log("<color=red>Miss Init MissionRequireListBox2DUI!!!</color>");
        }
        else
        {
            missionRequireBox.Init();
        }

        if (expandBox == null)
        {
            Debug.Log("<color=red>Miss Init ExpandBox!!!</color>");
        }
        else
        {
            expandBox.Init();
        }

        if (mainBuildingBox == null)
        {
            Debug.Log("<color=red>Miss Init MainBuildingBox!!!</color>");
        }
        else
        {
            mainBuildingBox.Init();
        }

        if (openGiftBox == null)
        {
            Debug.Log("<color=red>Miss Init OpenGiftBox!!!</color>");
        }
        else
        {
            openGiftBox.Init();
        }
        if (openAdvGiftBox == null)
        {
            Debug.Log("<color=red>Miss Init OpenAdvGiftBox!!!</color>");
        }
        else
        {
            openAdvGiftBox.Init();
        }

        if (gameItemController == null)
        {
            Debug.Log("<color=red>Miss Init GameItemController!!!</color>");
        }


        if (gameMask == null)
        {
            Debug.Log("<color=red>Miss Init GameMask!!!</color>");
        }
        else
        {
            gameMask.Init();
        }
        if (mainPageUIAnim == null)
        {
            Debug.Log("<color=red>Miss Init MainPageUIAnim!!!</color>");
        }
        else
        {
            mainPageUIAnim.Init();
        }

        if (ExlporeUI.GetInstance() != null)
        {
            ExlporeUI.GetInstance().LangChange();
        }

        Adventure2DUI.Instance().Init();

        if (SettingMapper.GetInstance() != null)
        {
            SettingMapper.GetInstance().SetLang();
        }

    }

    //==========================
    public void ShowMainPageUI(bool _show)
    {
        if (_show)
        {
            mainPageUIAnim.Show();
            gameMask.StopLoadingBar();
            gameMask.ShowCloud(false);
        }
        else
        {
            mainPageUIAnim.Hold();
            gameMask.StartLoadingBar();
            gameMask.ShowCloud(true);
        }
    }
    public void ShowMainPageDefaultButtonUI(bool _show)
    {
        if (_show)
        {
            mainPageUIAnim.Show();
        }
        else
        {
            mainPageUIAnim.HoldALL();
        }
    }

    public void UpdateActorInforBox(bool _anim)
    {
        actorInforBar.UpdateActorInforBox(_anim);
        mainInforBox.UpdateIslandInforValue();
    }
    public void UpdateActorInforBox_People(bool _anim)
    {
        actorInforBar.UpdateActorInforBox_People(_anim);
    }
    public void UpdateActorInforBox_Level(bool _anim)
    {
        actorInforBar.UpdateActorInforBox_Level(_anim);
    }
    public void UpdateStorageBox(bool _anim)
    {
        actorInforBar.UpdateStorageBox(_anim);
    }
    public void UpdateSubInforBox(bool _anim)
    {
        actorInforBar.UpdateSubInforBox(_anim);
    }

    public void UpdateMissionBar()
    {
        missionBar.UpdateMissionBar(true);
    }

    public void UpdateShopValue(int _resType)
    {
        if (GetMainBuildingBox().IsShowPage(MainBuildingBox2DUI.PageState.BUILDING))
            GetMainBuildingBox().UpdateBuildingUIValue(_resType);
    }

    public void UpdatePopupFuncationBoxValue(int _resType)
    {
        if (GetPopupFuncationBox().IsShow())//如果這時候有打開購買視窗
            GetPopupFuncationBox().UpdateBuildingUIValue(_resType);
    }

    public void HoldCoinGoldBar()
    {
        GetActorInforBox().CallHoldCoinGoldBar();
    }

    public void HoldSelectStoreBox()
    {
        GetStoreBar().CallHoldSelectBox();
    }

    public void HoldMissionListBox()
    {
        GetMissionBar().CallHoldMissionBox();
    }

    public void HoldALL(bool _includeArrow = false)
    {
        HoldCoinGoldBar();
        HoldFuncationBox();
        HoldMainInforBox();
        HoldMainBuildingBox();
        HoldSelectStoreBox();
        HoldMissionListBox();
        HoldTouchMsgBox();
        HoldMissionRequireListBox();

        if (_includeArrow)
            FloorController.Instance().HoldAllArrow_WithMathTarget();
    }

    public void ShowStorageBar()
    {
        storeBar.ShowStorageBar();
    }

    public void UpdateALLStoreUICountValue(bool _anim = false)
    {
        UpdateStoreBoxCountValue(false);
        UpdateStoreBarCountValue();//需在UpdateStorageBox前
        UpdateStorageBox(_anim);
        UpdateShopValue(-1);
        UpdatePopupFuncationBoxValue(-1);//如果這時候有打開升級or生產視窗
    }

    public void UpdateStoreBoxCountValue(bool needSort)
    {
        mainInforBox.UpdateStoreCountValue(needSort);
    }

    public void UpdateStoreBarCountValue()
    {
        storeBar.UpdateStoreCountValue();
    }

    //===================
    public void PlayResourceTypeEmitter(int _resType, int _count, Transform _creater = null, Transform _target = null, bool _2D = false)
    {
        if (_resType == -1 || _count == 0)
        {
            return;
        }

        if (_creater == null)
        {
            FloorBox floor = GameManager.Instance().GetSelectionActiveFloorBox();
            if (floor)
                _creater = floor.GetSitPoint();
        }

        switch ((ResourceType)StaticHelper.GetResourceType(_resType))
        {
            case ResourceType.Coins:
                if (_2D)
                    PlayIconEmitter_Coin_2D(_creater, _count);
                else
                    PlayIconEmitter_Coin(_creater, _count);
                break;
            case ResourceType.Gems:
                if (_2D)
                    PlayIconEmitter_Diamond_2D(_creater, _count);
                else
                    PlayIconEmitter_Diamond(_creater, _count);
                break;
            case ResourceType.Star:
            case ResourceType.Food:
            case ResourceType.Wood:
            case ResourceType.Iron:
            case ResourceType.IslandExp:
            case ResourceType.BuildingExp:
            case ResourceType.Civil:
            case ResourceType.Defence:
            case ResourceType.Item:
                if (_2D)
                    PlayIconEmitter_Item_2D(_creater, _target != null ? _target : actorInforBar.GetCenterPoint(_resType), _resType, _count);
                else
                    PlayIconEmitter_Item(_creater, _target != null ? _target : actorInforBar.GetCenterPoint(_resType), _resType, _count);
                break;
        }
    }

    public void Test_PlayIconEmitter(Transform _creater)
    {
        if (Random.Range(0, 2) == 0)
        {
            PlayIconEmitter_Coin(_creater, Random.Range(10, 100000));
        }
        else
        {
            PlayIconEmitter_Diamond(_creater, Random.Range(10, 101));
        }
    }

    public void PlayIconEmitter_Coin(Transform _creater, ObscuredDouble _val)
    {
        iconEmitter.Edmit_Coin(_creater.gameObject, _val, 1, 0.0f, 1.0f, false);
    }
    public void PlayIconEmitter_Coin_2D(Transform _creater, ObscuredDouble _val)
    {
        iconEmitter.Edmit_Coin_2D(_creater.gameObject, _val, 1, 0.0f, 1.0f, false);
    }

    public void PlayIconEmitter_Diamond(Transform _creater, ObscuredDouble _val)
    {
        iconEmitter.Edmit_Diamond(_creater.gameObject, _val, 1, 0.0f, 1.0f, false);
    }
    public void PlayIconEmitter_Diamond_2D(Transform _creater, ObscuredDouble _val)
    {
        iconEmitter.Edmit_Diamond_2D(_creater.gameObject, _val, 1, 0.0f, 1.0f, false);
    }

    public void PlayIconEmitter_Item(Transform _creater, Transform _target, int _resType, ObscuredDouble _val)
    {
        iconEmitter.Edmit_Item(_creater.gameObject, _val, 1, _target.gameObject, _resType, 0.4f, 1.0f, false);
        UpdateALLStoreUICountValue( false);//會促使數量跳動
    }

    public void PlayIconEmitter_Item_2D(Transform _creater, Transform _target, int _resType, ObscuredDouble _val)
    {
        iconEmitter.Edmit_Item_2D(_creater.gameObject, _val, 1, _target.gameObject, _resType, 0.4f, 1.0f, false);
        UpdateALLStoreUICountValue(false);//會促使數量跳動
    }

    public void DeleteIcoALLEmitter()
    {
        iconEmitter.DeleteALL();
    }


    //===============

    public void AddItemObjInScreen(FloorBox _floorBox, int _resType, long _count, bool _anim = true)
    {
        ResourceType _resourceType = (ResourceType)StaticHelper.GetResourceType(_resType);
        if (_resourceType == ResourceType.Item)
        {
            int itemID = _resType - (int)ResourceType.Item;
            GameData_Item.ItemType itemType = (GameData_Item.ItemType)GameData_Item.GetItemValue(itemID, GameData_Item.ItemDataEnum.ItemSubType);
            if (itemType == GameData_Item.ItemType.AdvGiftBox)
            {
                AddAdvGiftBoxObjInScreen(_floorBox, _resType, _count, _anim);
                return;
            }
        }
        gameItemController.AddItemObjInScreen(_floorBox, _resType, _count, _anim);
    }

    public void AddItemObjInScreen(Transform _creater, FloorBox _floorBox, int _resType, long _count, bool _anim = true)
    {
        gameItemController.AddItemObjInScreen(_creater, _floorBox, _resType, _count, _anim);
    }

    public void AddGiftBoxObjInScreen(FloorBox _floorBox)
    {
        gameItemController.AddGiftBoxObjInScreen(_floorBox);
    }

    public void AddSubObjInScreen(FloorBox _floorBox, int _itemType, long _count, bool _up, float _delay = 0.0f)
    {
        gameItemController.AddSubObjInScreen(_floorBox, _itemType, _count, _up, _delay);
    }

    public void AddSubObjInScreen(FloorBox _floorBox, int _itemType, long _count, float _delay = 0.0f)
    {
        gameItemController.AddSubObjInScreen(_floorBox, _itemType, _count, SubObjItem.ActionType.MoveUp, _delay);
    }

    public void AddLevelUpObjInScreen(FloorBox _floorBox, int _level = -1)
    {
        gameItemController.AddLevelUpObjInScreen(_floorBox, _level);
    }

    public void AddAdvGiftBoxObjInScreen(FloorBox _floorBox, int _resType, long _count, bool _anim = true)
    {
        gameItemController.AddAdvGiftBoxObjInScreen(_floorBox, _resType, _count, _anim);
    }

    public void PlayUnLockFloorAreaEffect()
    {
    }

    public bool IsShowFuncationBox()
    {
        return GetPopupFuncationBox().IsShow();
    }
    public void ShowFuncationBox_WorkingBox(bool _checkDoubleClick)
    {
        if (popupFuncationBox.Init(GameManager.Instance().GetSelectionActiveFloorBox()))
            popupFuncationBox.ShowWorkingTimeBox(true, _checkDoubleClick);
    }

    public void ShowFuncationBox_MissionBox(bool _checkDoubleClick)
    {
        if (popupFuncationBox.Init(GameManager.Instance().GetSelectionActiveFloorBox()))
            popupFuncationBox.ShowMissionBox(true, _checkDoubleClick);
    }

    public void ShowFuncationBox_BuildBox(bool _checkDoubleClick)
    {
        if (popupFuncationBox.Init(GameManager.Instance().GetSelectionActiveFloorBox()))
            popupFuncationBox.ShowBuildBox(true, _checkDoubleClick);
    }

    public void HoldFuncationBox()
    {
        popupFuncationBox.CallHoldFuncationBox();
    }

    public void ShowExpandBox(bool _show)
    {
        if (GameManager.Instance().GetState() == GameManager.State.BUYING_FLOOR ||
            GameManager.Instance().GetState() == GameManager.State.BUYING_BUILDING ||
            GameManager.Instance().GetState() == GameManager.State.MOVE_BUILDING)
            return;
        expandBox.Show(_show);
    }

    public void ShowErrorMsgBox(string _msg, Sprite _sprite = null, ErrorMsgBox.OnActionEvent _yes = null, ErrorMsgBox.OnActionEvent _no = null, ErrorMsgBox.OnActionEvent _exit = null)
    {
        HoldALL();
        errorMsgBox.Show(true, _msg, _sprite, _yes, _no, _exit);
    }

    public void ShowTouchMsgBox(bool _show, string _msg = "", Sprite _sprite = null)
    {
        if (_show)
        {
            touchMsgBox.Show(true, _msg, _sprite);
        }
        else
        {
            touchMsgBox.Hold();
        }
    }


    public void HoldTouchMsgBox()
    {
        touchMsgBox.CallHold();
    }

    public void AddTilpBox(Transform _point, string _msg)
    {
        touchMsgBox.AddTilpBox(_point, _msg);
    }

    public void AddTilpItemBox(Transform _point, string _msg, int _resType)
    {
        touchMsgBox.AddTilpItemBox(_point, _msg, _resType);
    }

    public void OpenGiftBox(List<OpenGiftBoxData> gifts, OpenGiftBox2DUI.OnActionEvent _callBack)
    {
        openGiftBox.OpenGiftBox(gifts, _callBack);
    }

    public void OpenAdvGiftBox(OpenAdvGiftBox2DUI.OnActionEvent _yes, OpenAdvGiftBox2DUI.OnActionEvent _no)
    {
        openAdvGiftBox.OpenGiftBox(_yes, _no);
    }


    //===========================
    public void ShowMainInforBox(MainInforBox2DUI.PageState _pageState)
    {
        mainInforBox.Show(true, _pageState);
    }
    public void ShowMainInforBox()
    {
        mainInforBox.Show(true);
    }
    public void HoldMainInforBox()
    {
        mainInforBox.CallHoldMainInforBox();
    }

    public void ShowMissionRequireListBox(bool _show)
    {
        missionRequireBox.Show(_show);
    }
    public void HoldMissionRequireListBox()
    {
        missionRequireBox.CallHoldMissionRequireListBox();
    }
    public void UpdateMissionRequireList(bool _updateUI = false)
    {
        int  _requireCount = missionRequireBox.UpdateMissionRequireList(_updateUI, false);
        GetShopBar().UpdateRequireListIcon(_requireCount);
    }

    public void ShowLevelUpBox(bool _show = true)
    {
        levelUpBox.Show(_show);
    }

    public void ShowLuckDropBox(bool _show = true, FloorBox _floorBox = null)
    {
        luckDropBox.Show(_show, _floorBox);
    }

    public void ShowGiftPackageBox(bool _show = true, int _giftID = 0)
    {
        giftPackageBox.Show(_show, _giftID);
    }

    [ContextMenu("Test_ShowReviewBox")]
    public void Test_ShowReviewBox()
    {
        LeanTween.delayedCall(1.0f, () =>
        {
            ShowReviewBox();
        });
    }

    public void ShowReviewBox_LevelUp(float _delay = 1.0f)
    {
        if (GameData_Default.CanShowReview())
        {
            LeanTween.delayedCall(_delay, () =>
            {
                ShowReviewBox();
            });
        }
    }

    public void ShowReviewBox()
    {
        reviewBox.Show(true);
    }

    public void ShowRankingBox()
    {
        rankingBox.Show();
    }
    public void HoldRankingBox()
    {
        rankingBox.HoldRankingBox();
    }

    /// <summary>
    /// 打開下方首層一排的物品按鈕
    /// </summary>
    public void ShowMainBuildingBox_NullBuidlingFloor(FloorBox _floorBox)
    {
        mainBuildingBox.Show(true, MainBuildingBox2DUI.PageType.NULL_BUILDING_BOX, MainBuildingBox2DUI.PageState.BUILDING, _floorBox);
    }
    /// <summary>
    /// 打開下方首層一排的按鈕
    /// </summary>
    public void ShowMainBuildingBox_HadBuidlingFloor(FloorBox _floorBox, bool _edit = false)
    {
        MainBuildingBox2DUI.PageState _state = MainBuildingBox2DUI.PageState.BUILDING_HAD;
        if (_edit)
            _state = MainBuildingBox2DUI.PageState.BUILDING_UP_DOWN;
        mainBuildingBox.Show(true, MainBuildingBox2DUI.PageType.HAD_BUILDING_BOX, _state, _floorBox);
    }

    /// <summary>
    /// 打開下方首層一排的按鈕
    /// </summary>
    public void ShowMainBuildingBox_HadBuidlingFloor(bool _edit = false)
    {
        FloorBox _floorBox = GameManager.Instance().GetSelectionActiveFloorBox();
        if (_floorBox != null)
        {
            MainBuildingBox2DUI.PageState _state = MainBuildingBox2DUI.PageState.BUILDING_HAD;
            if (_edit)
                _state = MainBuildingBox2DUI.PageState.BUILDING_UP_DOWN;
            mainBuildingBox.Show(true, MainBuildingBox2DUI.PageType.HAD_BUILDING_BOX, _state, _floorBox);
        }
    }

    /// <summary>
    /// 打開下方首層一排的按鈕
    /// </summary>
    public void ShowMainBuildingBox_WithBuidlingID(int _buildingID)
    {
        mainBuildingBox.ShowBuildingPageWithBuildingID(_buildingID);
    }

    public void ShowMainBuildingBox(FloorBox _floorBox)
    {
        mainBuildingBox.Show(true, MainBuildingBox2DUI.PageType.NULL_BUILDING_BOX, mainBuildingBox.pageState, _floorBox);
    }
    public void HoldMainBuildingBox()
    {
        if (mainBuildingBox.IsShow())
            mainBuildingBox.Show(false, MainBuildingBox2DUI.PageType.NULL, MainBuildingBox2DUI.PageState.FLOOR, null);
    }

    public void SetMainBuildingBoxOutOffScreen(bool _outOff)
    {
        mainBuildingBox.OutOffScreen(_outOff);
    }

    public void ShowSettingBox(bool _show)
    {
        GetSettingBar().ShowSoundBox(_show);
    }

    public void UpdateNewBuildingIcon()
    {
        GetShopBar().UpdateNewBuildingIcon();
        GetMainBuildingBox().UpdateNewBuildingIcon();
        GetMainBuildingBox().GetBuyBuildingBox().UpdateNewBuildingIcon();
    }

    public void ShowMask(bool _show = true)
    {
        gameMask.Show(_show);
    }
    public void FadeOutMask()
    {
        gameMask.PlayMaskAnim();
    }
    public void SetLoadingBarMessage( string _msg)
    {
        gameMask.SetLoadingBarMessage(_msg);
    }
    public bool IsShowMask()
    {
        return gameMask.IsShowMask();
    }

    public void ShowPaymentMask(bool _show)
    {
        gameMask.ShowPaymentMask(_show);
    }

    public void OpenDebugMod(bool _open)
    {
        if (_open)
        {
            tranDebug.gameObject.SetActive(true);
            testMsg2DUI.enabled = true;
        }
        else
        {
            testMsg2DUI.enabled = false;
            tranDebug.gameObject.SetActive(false);
        }
    }

    public bool IsDebugMod()
    {
        return tranDebug.gameObject.activeSelf;
    }

    public MainBuildingBox2DUI GetMainBuildingBox()
    {
        return mainBuildingBox;
    }

    public MainInforBox2DUI GetMainInforBox()
    {
        return mainInforBox;
    }

    public ActorInforBar2DUI GetActorInforBox()
    {
        return actorInforBar;
    }

    public PopupFuncationBox GetPopupFuncationBox()
    {
        return popupFuncationBox;
    }

    public ShopBar2DUI GetShopBar()
    {
        return shopBar;
    }

    public StoreBar2DUI GetStoreBar()
    {
        return storeBar;
    }

    public MissionList2DUI GetMissionBar()
    {
        return missionBar;
    }

    public ExpandBox2DUI GetExpandBox()
    {
        return expandBox;
    }

    public Ranking2DUI GetRankingBox()
    {
        return rankingBox;
    }

    public GameTutorial2DUI GetTutorialUI()
    {
        return gameTutorial;
    }

    public TouchMessageBox GetTouchMsgBox()
    {
        return touchMsgBox;
    }

    public GameMask2DUI GetGameMask()
    {
        return gameMask;
    }


    public SearchSceneFont GetGameFont()
    {
        return gameFont;
    }

    public SettingBar2DUI GetSettingBar()
    {
        return settingBar;
    }
    public GiftPackageBox2DUI GetGiftPackageBox()
    {
        return giftPackageBox;
    }
    public MissionRequireListBox2DUI GetMissionRequireListBox()
    {
        return missionRequireBox;
    }

    public RectTransform GetScreenCenterPoint()
    {
        return tranCenterPoint;
    }

    public void GoToAdvantureMode()
    {
    }
}
