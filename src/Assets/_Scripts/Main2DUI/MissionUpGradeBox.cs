/*
 * Runs the mission panel for one floor box. It reads that box's saved mission and shows the
 * required resources, with owned counts, and the rewards as spawned rows. The player can then
 * submit, pay to change the mission, or, while the next mission time is still ahead, pay to skip
 * the countdown. Init picks the floor box and sets inMissionTime, and InitRequireList rebuilds the
 * rows and sets canSubmit. InitButtonBar and PlayUIAnimation read those two flags to choose which
 * buttons show and pulse, so they must run after them. ButtonClick routes the three buttons to
 * Submit, ChangeMission and SkipMissionTime, which change the profile through StaticHelper before
 * the panel re-runs Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DataObject;
using UnityEngine.UI;


/// <summary>
/// Inspector-wired panel; the fields under State are overwritten by Init and InitRequireList each
/// time the panel is rebuilt.
/// </summary>
public class MissionUpGradeBox : MonoBehaviour
{
    [Header( "MissionUpGradeBox" )]
    public Transform tranSelf;

    public Transform tranItemLayer;
    public Transform tranItemLayer2;
    public Transform tranMakeIcon;

    [Space( 5f )]
    public MainFont txtTitle;

    public MainFont txtNowLevel;
    public MainFont txtPercent;
    public MainFont txtSubmit;
    public Image imgExpBar;
    public Image imgNextExpBar;

    [Space( 5f )]
    public Button btnSubmit;

    public Button btnChange;
    public Image imgChange;
    public MainFont txtChangel;
    public MainFont txtChangeVal;

    public Scale3DUI animBtnSubmit;
    public Scale3DUI animBtnChange;

    [Space( 5f )]
    public List<ResTypeAndValueRowObj> resObjs;

    [Header( "WaitNewMission" )]
    public Button btnSkipTime;

    public Image imgSkip;
    public MainFont txtSkipTime;
    public MainFont txtSkipTimeVal;
    public Scale3DUI animBtnSkipTime;
    public Transform tranTimer;
    public MainFont txtTime;


    [Header( "InHouse" )]
    public InHouseBox2DUI inHouseBox;


    [Header( "InforBox" )]
    public Transform tranInforBox;
    public MainFont txtInfor;
    public Button btnInfor;

    [Header( "State" )]
    public int missionID = -1;
    /// <summary>
    /// Reset to true by InitRequireList and cleared by AddItemRow when any required resource is
    /// short; InitButtonBar, PlayUIAnimation and Submit all read it.
    /// </summary>
    public bool canSubmit = true;
    public bool inMissionTime = false; //目前是否正在任務時間
    public long nextWorkTime = 20161001120000;
    public FloorBox floorBox;
    /// <summary>
    /// Written by Show from Time.time on every show or hide call, and returned by GetActiveTime.
    /// </summary>
    public float activeTime = 0;

    [Header( "RowObject" )]
    public GameObject resRowObject;

    private void Start()
    {
    }

    /// <summary>
    /// One click handler is shared by the panel's buttons, which are told apart by reference. A
    /// successful submit holds the panel and lets CheckMission create the next mission once the
    /// saved one has been cleared. A failed submit pulses every row and the in-house box and shows
    /// a tip. Change and skip re-run Init with null, so the floor box is taken again from the
    /// GameManager selection.
    /// </summary>
    public void ButtonClick( Button _btn )
    {
        GameManager.Instance().SetSelectedButton( _btn );
        SoundController.Instance().PlayButtonSound();


        if( _btn == btnSubmit )
        {
            if( Submit() )
            {
                MainGame2DUI.Instance().HoldFuncationBox();
                CheckMission();
            }
            else
            {
                for( int i = 0 ; i < resObjs.Count ; i++ )
                {
                    resObjs[ i ].PlayAnim();
                }

                inHouseBox.PlayItemAnim();

                MainGame2DUI.Instance().AddTilpBox( null , GameText.getInstance().GetMessage( 28 ) );
            }
        }
        else if( _btn == btnChange )
        {
            if( ChangeMission() )
            {
                Init( null );
                PlayUIAnimation();
            }
        }
        else if( _btn == btnSkipTime )
        {
            if( SkipMissionTime() )
            {
                Init( null );
                PlayUIAnimation();
            }
        }
    }


    /// <summary>
    /// The time is recorded when hiding as well, so GetActiveTime reports the last call, whichever
    /// way it went.
    /// </summary>
    public void Show( bool _show )
    {
        activeTime = Time.time;
        tranSelf.gameObject.SetActive( _show );
    }


    /// <summary>
    /// Uses the passed floor box, or the currently selected one when null, and makes sure it has a
    /// mission. It then takes the waiting branch (timer, plus the in-house box without rewards) or
    /// the mission branch (full requirement list). InitButtonBar comes last because it reads
    /// inMissionTime and the canSubmit set by InitRequireList.
    /// </summary>
    public void Init( FloorBox _floorBox )
    {
        // Cleared first, so an early return for missing mission data leaves inMissionTime false.
        inMissionTime = false;

        txtTitle.SetText( GameText.getInstance().GetOther( 26 ) );


        if( _floorBox == null )
        {
            floorBox = GameManager.Instance().GetSelectionActiveFloorBox();
        }
        else
        {
            floorBox = _floorBox;
        }

        var _building = floorBox.GetBuilding().GetBuildingType();
        // The UserFloorBox found by ID supplies the mission ID, times, level and exp; the scene
        // FloorBox only gives the ID and the building.
        UserFloorBox fb = StaticHelper.GetFloorBox( floorBox.GetID() );

        missionID = ( int ) fb.getMissionID();


        // When the mission ID is -1, NewMission creates a mission with the default wait and the ID
        // is read again. If that fails, NewMission has already blanked the level texts and
        // disabled submit, and the rest of Init is skipped.
        if( missionID == -1 )
        {
            if( NewMission() )
            {
                missionID = ( int ) fb.getMissionID();
            }
            else
            {
                return;
            }
        }

        //判斷是否為可任務時間
        long _nextMissionTime = fb.getNextMissionTime();
        long nowTime = MonkeyTimer.GetTimeYMDHMSLong();

        // Both timestamps come from MonkeyTimer.GetTimeYMDHMSLong and are compared as plain longs;
        // equality counts as the time having arrived.
        if( nowTime >= fb.getNextMissionTime() )
        {
            inMissionTime = true;
        }

        ShowInHouse( true );

        // While waiting, the in-house box shows without rewards or intro animation, the countdown
        // runs to the stored next mission time, and the info text becomes a placeholder.
        if( !inMissionTime )
        {
            InitInHouseBox( floorBox.GetID() , false , false );
            StartNewMissionTimer( _nextMissionTime );
            txtInfor.SetText( "..." );
        }
        else
        {
            InitRequireList( true );
        }

        InitButtonBar();

        CloseInforBox();
    }


    /// <summary>
    /// Rebuilds both row lists from the mission set data and fills the level text, exp bar and info
    /// text; _init controls whether new rows and the in-house box play their intro animation.
    /// canSubmit is set back to true here and only AddItemRow can clear it, for a requirement row.
    /// Callers must therefore run this before InitButtonBar or PlayUIAnimation.
    /// </summary>
    public void InitRequireList( bool _init )
    {
        // Old rows are destroyed, not reused, so every rebuild clones fresh rows from the prefab.
        if( resObjs != null )
        {
            for( int i = 0 ; i < resObjs.Count ; i++ )
            {
                Destroy( resObjs[ i ].transform.gameObject );
            }
        }

        resObjs = new List<ResTypeAndValueRowObj>();
        canSubmit = true;

        // The mission ID is read again from the saved floor box instead of from the missionID
        // field, so this method also works when called from UpdateUIValue.
        UserFloorBox fb = StaticHelper.GetFloorBox( floorBox.GetID() );
        // The building type picks the upgrade type, which together with the floor box level gives
        // the exp target.
        Building.BuildingType _building = floorBox.GetBuilding().GetBuildingType();

        int _upGradeType = 0;
        int _missionType = 0;
        int _missionID = ( int ) fb.getMissionID();


        StringBuilder msg = new StringBuilder( string.Empty );
        msg.Append( string.Format( "{0} \r\n" , GameText.getInstance().GetMessage( 8 ) ) );


        //InHouse
        InitInHouseBox( floorBox.GetID() , true , _init );


        //存放目前盤子數量
        float _val = fb.getExp() * 1.0f;

        //UpGradeType
        _upGradeType = GameData_Building.GetBuildingValue( _building , GameData_Building.BuildingDataEnum.UpGradeType );

        //讀取盤子資料 (需要盤子數量才能再升級)
        int _tmax = GameData_Building.GetUpgradeTypeValue( _upGradeType , ( int ) fb.getLevel() , GameData_Building.UpGradeTypeDataEnum.Exp );

        // Stays 0 when the level has no exp target, which avoids dividing by zero. Example: 30 exp
        // against a target of 120 gives 0.25, shown as "30/120Exp (25%)" with a quarter-filled
        // bar.
        float _percent = 0;

        if( _tmax != 0 )
        {
            _percent = _val / _tmax;
        }

        txtNowLevel.SetText( string.Format( "{0} {1}" , GameText.getInstance().GetOther( 3 ) , fb.getLevel() ) );
        txtPercent.SetText( string.Format( "{0}/{1}Exp ({2:0}%)" , fb.getExp() , _tmax , _percent * 100 ) );
        txtSubmit.SetText( GameText.getInstance().GetButton( 18 ) );
        imgExpBar.fillAmount = _percent;


        //Mission
        int _minRes = ( int ) GameData_MissionData.MissionSetDataEnum.Require1Type;
        int _maxRes = ( int ) GameData_MissionData.MissionSetDataEnum.Require5Type;

        int _missionNowSetCount = 0; //目前是第幾個Row (超過3個才換行)

        // Requirement entries are stored as consecutive type/count enum pairs. The loop therefore
        // steps by two from Require1Type to Require5Type and reads the count at i + 1, which
        // relies on that enum layout. A type of -1 marks an empty slot and is skipped.
        for( int i = _minRes ; i <= _maxRes ; i += 2 )
        {
            int _restype = GameData_MissionData.GetMissionSetData( _missionID , ( GameData_MissionData.MissionSetDataEnum ) i );
            int _count = GameData_MissionData.GetMissionSetData( _missionID , ( GameData_MissionData.MissionSetDataEnum ) ( i + 1 ) );

            if( _restype == -1 )
            {
                continue; //沒有資料 略過
            }

            AddItemRow( _init , tranItemLayer , _restype , _count , true );

            // Entries are comma-separated, and a line break is added before every fourth entry.
            // With five requirements the text reads "a, b, c, " then a new line and "d, e".
            if( _missionNowSetCount != 0 )
            {
                msg.Append( ", " );

                if( _missionNowSetCount % 3 == 0 )
                {
                    msg.Append( "\r\n" );
                }
            }

            msg.Append( GetMessage( _restype , _count ) );
            _missionNowSetCount++;
        }

        tranMakeIcon.SetParent( null );


        // At this point resObjs holds only requirement rows, because reward rows are added later.
        // When there are none, the whole header built so far is replaced with a different message
        // before the rewards are appended.
        if( resObjs.Count > 0 )
        {
            msg.Append( string.Format( "\r\n {0} \r\n" , GameText.getInstance().GetMessage( 9 ) ) );
        }
        else
        {
            msg = new StringBuilder( string.Format( "{0} \r\n" , GameText.getInstance().GetMessage( 14 ) ) );
        }

        int _minRes2 = ( int ) GameData_MissionData.MissionSetDataEnum.Reward1Type;
        int _maxRes2 = ( int ) GameData_MissionData.MissionSetDataEnum.Reward3Type;

        // The same counter is reused so the reward list wraps after three entries just like the
        // requirement list.
        _missionNowSetCount = 0; //目前是第幾個Row (超過3個才換行)

        //計算該關卡會獲得的Exp
        long _getMissionExp = 0;

        for( int i = _minRes2 ; i <= _maxRes2 ; i += 2 )
        {
            int _restype = GameData_MissionData.GetMissionSetData( _missionID , ( GameData_MissionData.MissionSetDataEnum ) i );
            int _count = GameData_MissionData.GetMissionSetData( _missionID , ( GameData_MissionData.MissionSetDataEnum ) ( i + 1 ) );
            // Reward counts are scaled by the floor box level before the empty-slot check;
            // requirement counts are shown unscaled.
            _count = GameData_Building.GetResCountByLevel( ( int ) fb.getLevel() , _count );

            if( _restype == -1 )
            {
                continue; //沒有資料 略過
            }

            // Only BuildingExp rewards add to the total used for the preview bar below.
            if( _restype == ( int ) ResourceType.BuildingExp ) //Exp
            {
                _getMissionExp += _count;
            }

            AddItemRow( _init , tranItemLayer2 , _restype , _count , false );

            if( _missionNowSetCount != 0 )
            {
                msg.Append( ", " );

                if( _missionNowSetCount % 3 == 0 )
                {
                    msg.Append( "\r\n" );
                }
            }

            msg.Append( GetMessage( _restype , _count ) );
            _missionNowSetCount++;
        }

        txtInfor.SetText( msg.ToString() );



        //計算Exp獲取後為多少Exp bar
        if( _tmax != 0 && _getMissionExp > 0 )
        {
            // Previews the bar after submitting: 30 exp held plus a 60 exp reward against a target
            // of 120 gives 0.75. Unity's Image.fillAmount clamps any value above 1, so a level-up
            // preview shows a full bar.
            float _newPercent = ( ( _val + _getMissionExp ) / _tmax );
            imgNextExpBar.fillAmount = _newPercent;
            imgNextExpBar.gameObject.SetActive( true );
        }
        else
        {
            imgNextExpBar.gameObject.SetActive( false );
        }

    }

    /// <summary>
    /// In the waiting state only the skip button and the timer show, priced with the skip cost
    /// constants. In mission time submit always shows, and change is added with its price only when
    /// requirements are short.
    /// </summary>
    public void InitButtonBar()
    {
        if( !inMissionTime )
        {
            btnChange.gameObject.SetActive( false );
            btnSubmit.gameObject.SetActive( false );
            btnSkipTime.gameObject.SetActive( true );
            tranTimer.gameObject.SetActive( true );

            imgSkip.sprite = IconLoader.GetResourceTypeIcon( GameData_MissionData.SKIP_NEXT_MISSION_TIME_RES_TYPE );
            txtSkipTime.SetText( GameText.getInstance().GetButton( 15 ) );

            txtSkipTimeVal.SetText( string.Format( "X{0}" , GameData_MissionData.SKIP_NEXT_MISSION_TIME_RES_COUNT ) );
            imgSkip.SetNativeSize();
        }
        else
        {
            if( canSubmit )
            {
                btnChange.gameObject.SetActive( false );
                btnSubmit.gameObject.SetActive( true );
            }
            else
            {
                btnChange.gameObject.SetActive( true );
                // Submit stays visible even when requirements are short, so pressing it goes down
                // the failure path in ButtonClick, which pulses the rows and shows a tip.
                btnSubmit.gameObject.SetActive( true );

                imgChange.sprite = IconLoader.GetResourceTypeIcon( GameData_MissionData.PASS_MISSION_RES_TYPE );
                txtChangel.SetText( GameText.getInstance().GetButton( 19 ) );

                txtChangeVal.SetText( string.Format( "X{0}" , GameData_MissionData.PASS_MISSION_RES_COUNT ) );
                imgChange.SetNativeSize();
            }

            btnSkipTime.gameObject.SetActive( false );
            tranTimer.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Clones the row prefab under the given layer with a reset local transform. With _checkCount,
    /// the owned amount is read and compared with the required count; if it is lower, the icon is
    /// locked and canSubmit is cleared. Example: owning 4 of a required 5 locks that row and blocks
    /// submitting. Every row is added to resObjs, and with _init it plays its intro animation.
    /// </summary>
    public void AddItemRow( bool _init , Transform _tranLayer , int _resType , int _count , bool _checkCount = false )
    {
        if( _resType == -1 )
        {
            return;
        }

        GameObject _obj = Instantiate( resRowObject , Vector3.zero , Quaternion.identity );
        _obj.name = string.Format( "{0}" , "_BtnRow" );

        _obj.transform.SetParent( _tranLayer );
        _obj.transform.localPosition = Vector3.zero;
        _obj.transform.localEulerAngles = Vector3.zero;
        _obj.transform.localScale = Vector3.one;
        _obj.SetActive( true );

        var row = _obj.GetComponent<ResTypeAndValueRowObj>();

        if( _checkCount )
        {
            double _ownCount = StaticHelper.GetResourceTypeCount( _resType );
            bool _ableSubmit = _ownCount >= _count;

            row.Init( _resType , _count , ( long ) _ownCount );
            row.LockIcon( !_ableSubmit );

            if( !_ableSubmit )
            {
                canSubmit = false;
            }
        }
        else
        {
            row.Init( _resType , _count );
        }

        resObjs.Add( row );

        if( _init )
        {
            row.PlayInitAnim();
        }
    }

    /// <summary>
    /// Returns an empty string for an empty slot, otherwise the resource's display name followed by
    /// "x" and the count.
    /// </summary>
    public string GetMessage( int _resType , int _count )
    {
        if( _resType == -1 )
        {
            return string.Empty;
        }

        return string.Format( "{0} x{1}" , StaticHelper.GetResTypeName( _resType ) , _count );
    }


    /// <summary>
    /// Runs only if requirements were met at the last rebuild and a mission exists. The saved
    /// mission is cleared first, and nothing is spent unless that save succeeds. Then each required
    /// resource is spent and a flying icon is queued, rewards are granted, the profile is saved
    /// locally and other UI is refreshed. Returns true only on that full path.
    /// </summary>
    public bool Submit()
    {
        if( canSubmit && missionID != -1 )
        {
            Building.BuildingType _building = floorBox.GetBuilding().GetBuildingType();
            UserFloorBox fb = StaticHelper.GetFloorBox( floorBox.GetID() );

            int _missionLevel = ( int ) fb.getMissionLevel();
            int _missionType = GameData_Building.GetBuildingValue( _building , GameData_Building.BuildingDataEnum.MissionType );
            int _missionValMax = GameData_MissionData.GetMissionData( _missionType , _missionLevel );
            // Captured before the save below resets the floor box's mission to -1, because both
            // loops still need this ID afterwards.
            int _missionID = ( int ) fb.getMissionID();

            if( StaticHelper.SaveFloorBox_Mission( floorBox.GetID() , 0 , -1 , true ) ) //Remove Mission
            {
                int _minRes = ( int ) GameData_MissionData.MissionSetDataEnum.Require1Type;
                int _maxRes = ( int ) GameData_MissionData.MissionSetDataEnum.Require5Type;

                int _missionSetCount = 0;

                //兌換資源
                for( int i = _minRes ; i <= _maxRes ; i += 2 )
                {
                    int _restype = GameData_MissionData.GetMissionSetData( _missionID , ( GameData_MissionData.MissionSetDataEnum ) i );
                    int _count = GameData_MissionData.GetMissionSetData( _missionID , ( GameData_MissionData.MissionSetDataEnum ) ( i + 1 ) );

                    StaticHelper.UseResourceType( _restype , _count );

                    //Make Item Anim (obj Fly)
                    if( _restype != -1 )
                    {
                        // The post-increment gives 0, 1, 2 and so on, so the n-th spent resource's
                        // flying icon is delayed by n times SUBOBJITEM_ANIMATION_TIME.
                        MainGame2DUI.Instance().AddSubObjInScreen( floorBox , _restype , _count , false , _missionSetCount++ * SubObjItem.SUBOBJITEM_ANIMATION_TIME );
                    }
                }


                //一定要順序 確保升級時的Module為剛才升級前的
                bool _isLevelUp = false;
                bool _isgetexp = false;


                int _minRes2 = ( int ) GameData_MissionData.MissionSetDataEnum.Reward1Type;
                int _maxRes2 = ( int ) GameData_MissionData.MissionSetDataEnum.Reward3Type;

                for( int i = _minRes2 ; i <= _maxRes2 ; i += 2 )
                {
                    int _restype = GameData_MissionData.GetMissionSetData( _missionID , ( GameData_MissionData.MissionSetDataEnum ) i );
                    int _count = GameData_MissionData.GetMissionSetData( _missionID , ( GameData_MissionData.MissionSetDataEnum ) ( i + 1 ) );
                    // Rewards are scaled by the same level-based count as in the preview, so the
                    // granted amounts match what InitRequireList showed.
                    _count = GameData_Building.GetResCountByLevel( ( int ) fb.getLevel() , _count );

                    if( _restype == ( int ) ResourceType.BuildingExp ) //Exp
                    {
                        _isgetexp = true;

                        //Exp獲取 必須先手動增加Exp (獲取後 那個level的大小有變 會因為判斷不一致 導致沒有升
                        //若是Exp 必須調用更新LevelUp (內部有嚴格限制不可連續連升兩級)

                        //但是Exp Object創建時需要座標 只能先創建再讓他消失了
                        if( !_isLevelUp )
                        {
                            // Only the first exp reward's return value is kept as the level-up
                            // flag; later exp rewards still add exp but cannot turn the flag back
                            // to false.
                            _isLevelUp = StaticHelper.addUserProfileValue_BuildingExp( floorBox.GetID() , _count );
                        }
                        else
                        {
                            StaticHelper.addUserProfileValue_BuildingExp( floorBox.GetID() , _count );
                        }
                    }
                    else
                    {
                        // Rewards other than exp go into the building's items and are shown as
                        // item objects over the floor box.
                        StaticHelper.Building_AddItem( floorBox.GetID() , _restype , _count );
                        MainGame2DUI.Instance().AddItemObjInScreen( floorBox , _restype , _count , true );

                        // Coin rewards also count toward a collect counter in SettingMapper; when
                        // AddCollectTime returns true, the same coin amount is passed to
                        // CallMultiReward.
                        if( _restype == ( int ) ResourceType.Coins ) //Coins
                        {
                            //SettingMapper

                            if( SettingMapper.GetInstance().AddCollectTime() )
                            {
                                float _addVal = ( float ) _count;

                                SettingMapper.GetInstance().CallMultiReward( _addVal );
                            }
                        }
                    }

                }

                if( _isgetexp )
                {
                    // One GAINEXP action is logged per submit, however many exp rewards the
                    // mission had.
                    MissionListController.Instance().LogAction( MissionListController.MissionActionType.GAINEXP , 1L );

                    if( _isLevelUp )
                    {
                        // The level is read from the saved floor box after the exp above was
                        // added; that value is applied to the scene building and used in the
                        // analytics event name.
                        int _oldlevel = ( int ) StaticHelper.GetFloorBox( floorBox.GetID() ).getLevel();

                        floorBox.SetBuildingLevel( _oldlevel );
                        MainGame2DUI.Instance().AddLevelUpObjInScreen( floorBox );

                        //Event : 送出建築物 (內部已有朝後捨去 對應Building Item 的方法有處理)
                        UnityAnalyticsManager.UserLevelUpBuildingDataEvent( string.Format( "{0}_LEVEL_{1}" , _building.ToString() , _oldlevel ) );
                    }
                }

                // The profile is saved once, after all spending and granting, and then the store
                // counts and mission list are refreshed.
                StaticHelper.SaveUserProfile_Locally();
                MainGame2DUI.Instance().UpdateALLStoreUICountValue();
                MainGame2DUI.Instance().UpdateMissionRequireList();

                SoundController.Instance().PlaySoundWithClip( SoundController.ClipIndex.GetRes , true );

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Clears the mission and grants the rewards like Submit. It skips the canSubmit and missionID
    /// checks, does not spend the requirements, and has no level-up handling, analytics, coin
    /// collect counting, store refresh or sound. Each exp reward is added with its result ignored.
    /// Returns false only when clearing the saved mission fails.
    /// </summary>
    public bool Try_Submit()
    {
        Building.BuildingType _building = floorBox.GetBuilding().GetBuildingType();
        UserFloorBox fb = StaticHelper.GetFloorBox( floorBox.GetID() );

        int _missionLevel = ( int ) fb.getMissionLevel();
        int _missionType = GameData_Building.GetBuildingValue( _building , GameData_Building.BuildingDataEnum.MissionType );
        int _missionValMax = GameData_MissionData.GetMissionData( _missionType , _missionLevel );
        int _missionID = ( int ) fb.getMissionID();

        if( StaticHelper.SaveFloorBox_Mission( floorBox.GetID() , 0 , -1 , true ) ) //Remove Mission
        {
            int _minRes2 = ( int ) GameData_MissionData.MissionSetDataEnum.Reward1Type;
            int _maxRes2 = ( int ) GameData_MissionData.MissionSetDataEnum.Reward3Type;

            for( int i = _minRes2 ; i <= _maxRes2 ; i += 2 )
            {
                int _restype = GameData_MissionData.GetMissionSetData( _missionID , ( GameData_MissionData.MissionSetDataEnum ) i );
                int _count = GameData_MissionData.GetMissionSetData( _missionID , ( GameData_MissionData.MissionSetDataEnum ) ( i + 1 ) );
                _count = GameData_Building.GetResCountByLevel( ( int ) fb.getLevel() , _count );

                if( _restype == ( int ) ResourceType.BuildingExp ) //Exp
                {
                    //Exp獲取 必須先手動增加Exp (獲取後 那個level的大小有變 會因為判斷不一致 導致沒有升
                    //若是Exp 必須調用更新LevelUp (內部有嚴格限制不可連續連升兩級)

                    //但是Exp Object創建時需要座標 只能先創建再讓他消失了

                    StaticHelper.addUserProfileValue_BuildingExp( floorBox.GetID() , _count );
                }
                else
                {
                    StaticHelper.Building_AddItem( floorBox.GetID() , _restype , _count );
                    MainGame2DUI.Instance().AddItemObjInScreen( floorBox , _restype , _count , true );
                }
            }

            StaticHelper.SaveUserProfile_Locally();
            MainGame2DUI.Instance().UpdateMissionRequireList();

            return true;
        }

        return false;
    }




    /// <summary>
    /// Creates a mission only when the saved one is -1, as after a successful Submit, leaving
    /// _waitTime at its default of true.
    /// </summary>
    public void CheckMission()
    {
        UserFloorBox fb = StaticHelper.GetFloorBox( floorBox.GetID() );
        int _missionID = ( int ) fb.getMissionID();

        if( _missionID == -1 )
        {
            NewMission();
        }
    }


    /// <summary>
    /// Charges PASS_MISSION_RES_COUNT of the configured currency, then creates a mission with
    /// _waitTime false. If the mission cannot be created, the coins or gems are added back. A short
    /// balance shows an error box with that currency's icon instead. The Time case charges nothing
    /// and keeps the default wait, and any other configured type returns false.
    /// </summary>
    public bool ChangeMission()
    {
        int _cost = GameData_MissionData.PASS_MISSION_RES_COUNT;

        switch( GameData_MissionData.PASS_MISSION_RES_TYPE )
        {
            case ResourceType.Coins:

                if( StaticHelper.UserProfileValue_UseCoin( _cost ) )
                {
                    if( NewMission( false ) )
                    {
                        UnityAnalyticsManager.UserBuyDataEvent( "ChangeMission" );
                        MainGame2DUI.Instance().UpdateMissionRequireList();
                        return true;
                    }
                    StaticHelper.addUserProfileValue_Coin( _cost );
                }
                else
                {
                    ShowErrorBox( GameText.getInstance().GetMessage( 44 ) , IconLoader.GetResourceTypeIcon_Big( ResourceType.Coins ) );
                }

                break;

            case ResourceType.Gems:

                if( StaticHelper.UserProfileValue_UseGem( _cost ) )
                {
                    if( NewMission( false ) )
                    {
                        UnityAnalyticsManager.UserBuyDataEvent( "ChangeMission" );
                        MainGame2DUI.Instance().UpdateMissionRequireList();
                        return true;
                    }
                    StaticHelper.addUserProfileValue_Gem( _cost );
                }
                else
                {
                    ShowErrorBox( GameText.getInstance().GetMessage( 43 ) , IconLoader.GetResourceTypeIcon_Big( ResourceType.Gems ) );
                }

                break;

            case ResourceType.Time:

                if( NewMission() )
                {
                    UnityAnalyticsManager.UserBuyDataEvent( "ChangeMission" );
                    MainGame2DUI.Instance().UpdateMissionRequireList();
                    return true;
                }
                break;
        }

        return false;
    }


    //生成新任務 (重置任務/通關時)
    public bool NewMission( bool _waitTime = true )
    {
        // On success the profile is saved, the scene FloorBox refreshes its mission and the Button
        // component is re-enabled. On failure the level and exp texts are blanked, and btnSubmit
        // stays disabled until a later call succeeds.
        if( StaticHelper.NewFloorBox_Mission( floorBox.GetID() , false , _waitTime ) )
        {
            StaticHelper.SaveUserProfile_Locally();
            StaticHelper.DebugLog( " +NewMission In FloorBox (" + floorBox.GetID() + ")" );

            floorBox.CheckMission(); //GetMission
            btnSubmit.enabled = true;
            return true;
        }
        else
        {
            Debug.Log( "<color=red>ERROR!!! Miss MissionData!!! (FB" + floorBox.GetID() + ")</color>" );

            txtNowLevel.SetText( string.Empty );
            txtPercent.SetText( string.Empty );
            btnSubmit.enabled = false;

            return false;
        }
    }


    /// <summary>
    /// Same payment pattern as ChangeMission, using the skip cost constants and CleanMIssionTime.
    /// Only Coins and Gems are handled; any other configured type returns false.
    /// </summary>
    public bool SkipMissionTime()
    {
        int _cost = GameData_MissionData.SKIP_NEXT_MISSION_TIME_RES_COUNT;

        switch( GameData_MissionData.SKIP_NEXT_MISSION_TIME_RES_TYPE )
        {
            case ResourceType.Coins:

                if( StaticHelper.UserProfileValue_UseCoin( _cost ) )
                {
                    if( CleanMIssionTime() )
                    {
                        UnityAnalyticsManager.UserBuyDataEvent( "SkipMissionTime" );
                        MainGame2DUI.Instance().UpdateMissionRequireList();
                        return true;
                    }
                }
                else
                {
                    ShowErrorBox( GameText.getInstance().GetMessage( 44 ) , IconLoader.GetResourceTypeIcon_Big( ResourceType.Coins ) );
                }

                break;

            case ResourceType.Gems:

                if( StaticHelper.UserProfileValue_UseGem( _cost ) )
                {
                    if( CleanMIssionTime() )
                    {
                        UnityAnalyticsManager.UserBuyDataEvent( "SkipMissionTime" );
                        MainGame2DUI.Instance().UpdateMissionRequireList();
                        return true;
                    }
                }
                else
                {
                    ShowErrorBox( GameText.getInstance().GetMessage( 43 ) , IconLoader.GetResourceTypeIcon_Big( ResourceType.Gems ) );
                }

                break;
        }

        return false;
    }

    /// <summary>
    /// Asks StaticHelper to skip the floor box's wait, then saves the profile and refreshes the
    /// scene FloorBox's mission, the same way NewMission does on success.
    /// </summary>
    public bool CleanMIssionTime()
    {
        if( StaticHelper.SkipFloorBox_MissionTime( floorBox.GetID() ) )
        {
            StaticHelper.SaveUserProfile_Locally();
            StaticHelper.DebugLog( " +NewMission In FloorBox (" + floorBox.GetID() + ")" );

            floorBox.CheckMission(); //GetMission
            return true;
        }

        return false;
    }


    public void ShowErrorBox( string _msg , Sprite _sprite = null )
    {
        MainGame2DUI.Instance().ShowErrorMsgBox( _msg , _sprite );
    }



    /// <summary>
    /// Rebuilds the rows without intro animation only while the panel is shown and in mission time;
    /// in the waiting state, or when hidden, nothing happens.
    /// </summary>
    public void UpdateUIValue( int _resType )
    {
        if( IsShow() && inMissionTime )
        {
            InitRequireList( false );
            InitButtonBar();
            PlayUIAnimation();
        }
    }


    public void ShowInHouse( bool _show )
    {
        inHouseBox.gameObject.SetActive( _show );
    }

    public void InitInHouseBox( int _fbID , bool _showReward , bool _anim )
    {
        if( inHouseBox.InitInHouseBox( _fbID , _showReward , _anim ) )
        {
        }
    }



    /// <summary>
    /// Leaving the panel stops the countdown coroutine so it cannot re-run Init afterwards.
    /// </summary>
    public void Exit()
    {
        StopALLTimer();
    }

    public void StopALLTimer()
    {
        StopNewMissionTimer();
    }

    /// <summary>
    /// Handle for the running countdown so it can be stopped; null when no countdown runs.
    /// </summary>
    private IEnumerator ienumNewMissionTimer;
    /// <summary>
    /// End timestamp in the same long form as MonkeyTimer.GetTimeYMDHMSLong, compared numerically
    /// by the countdown.
    /// </summary>
    private long workEndTime;

    /// <summary>
    /// Any running countdown is stopped first, so only one coroutine writes the timer text.
    /// </summary>
    [ContextMenu( "StartNewMissionTimer" )]
    public void StartNewMissionTimer( long _endTime )
    {
        StopNewMissionTimer();

        workEndTime = _endTime;

        ienumNewMissionTimer = IEnumNewMissoinTimer();
        StartCoroutine( ienumNewMissionTimer );
    }

    /// <summary>
    /// Checks the time every frame and writes the remaining time. Once now reaches the end time it
    /// writes the final text and re-runs Init with null, which takes the floor box from the current
    /// selection. It then animates the buttons, refreshes the mission list and ends the loop.
    /// </summary>
    private IEnumerator IEnumNewMissoinTimer()
    {
        while( true )
        {
            long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();

            UpdateTimerText( MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact( workEndTime , lNowTime ) );

            if( lNowTime >= workEndTime )
            {
                UpdateTimerText( MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact( workEndTime ) );

                Init( null );
                PlayUIAnimation();

                MainGame2DUI.Instance().UpdateMissionRequireList();
                break;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    public void UpdateTimerText( string _time )
    {
        txtTime.SetText( string.Format( "{0} : {1}" , GameText.getInstance().GetOther( 34 ) , _time ) );
    }

    public void StopNewMissionTimer()
    {
        if( ienumNewMissionTimer != null )
        {
            StopCoroutine( ienumNewMissionTimer );
            ienumNewMissionTimer = null;
        }
    }

    /// <summary>
    /// Pulses the one button that InitButtonBar left for the player to press and stops the others.
    /// The change button is touched only when its Scale3DUI is enabled, and nothing happens while
    /// the panel is hidden.
    /// </summary>
    public void PlayUIAnimation()
    {
        if( !IsShow() ) { return; }

        if( !inMissionTime )
        {
            animBtnSubmit.StopAction();
            if( animBtnChange.enabled ) { animBtnChange.StopAction(); }
            animBtnSkipTime.PlayAction();
        }
        else
        {
            if( canSubmit )
            {
                animBtnSubmit.PlayAction();
                if( animBtnChange.enabled ) { animBtnChange.StopAction(); }
            }
            else
            {
                animBtnSubmit.StopAction();
                if( animBtnChange.enabled ) { animBtnChange.PlayAction(); }
            }

            animBtnSkipTime.StopAction();
        }
    }



    /// <summary>
    /// Input.mousePosition is in screen pixels and is assigned directly as the box position,
    /// shifted left by FINGER_SIZE_WIDTH and up by 45. Any running tween on the box is paused and
    /// cancelled before it is set to 0.9 scale and grown to 1 over 0.1 seconds, so repeated taps
    /// restart the pop.
    /// </summary>
    public void ShowInforBox()
    {
        Vector3 p = Input.mousePosition;
        p.x -= GameData_Default.FINGER_SIZE_WIDTH;
        p.y += 45;
        p.z = 0;
        tranInforBox.position = p;

        tranInforBox.gameObject.SetActive( true );

        LeanTween.pause( tranInforBox.gameObject );
        LeanTween.cancel( tranInforBox.gameObject );
        tranInforBox.transform.localScale = new Vector3( 0.9f , 0.9f , 0.9f );
        LeanTween.scale( tranInforBox.gameObject , new Vector3( 1f , 1f , 1f ) , 0.1f );
    }

    public void CloseInforBox()
    {
        tranInforBox.gameObject.SetActive( false );
    }

    public bool IsShow()
    {
        return tranSelf.gameObject.activeSelf;
    }

    public bool IsShowInHouse()
    {
        return inHouseBox.gameObject.activeSelf;
    }

    /// <summary>
    /// Compares by ID rather than by reference, and returns false when either floor box is null.
    /// </summary>
    public bool IsSameFloorBox( FloorBox _floorBox )
    {
        if( floorBox != null && _floorBox != null && floorBox.GetID() == _floorBox.GetID() )
        {
            return true;
        }

        return false;
    }

    public float GetActiveTime()
    {
        return activeTime;
    }

    public Button GetMainButton()
    {
        return btnSubmit;
    }

}
