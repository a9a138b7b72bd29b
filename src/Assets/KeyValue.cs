/// <summary>
/// Holds fixed values for the game in nested classes: integer codes for building states, kinds and
/// type IDs, employee status and tween IDs; integer keys in UserSettingMapItem; string keys in
/// GameSettingKey; floor numbers and door positions in KeyOf3D; and card counts and chances for
/// four box tiers in BoxCardAmount. There is no logic here, only values. Constants are compiled
/// into the code that reads them. The static fields in KeyOf3D and BoxCardAmount are read at run
/// time and, since they are not readonly, can be reassigned.
/// </summary>
public class GameKey
{
    /// <summary>
    /// The state, kind and type-ID groups are separate number spaces, so a value of 1 means Normal,
    /// CanCollect or Produce depending on which field it is compared with.
    /// </summary>
    public class BuildingKey
    {
        public const int gameBuildingState_Construction = 0;//建設中
        public const int gameBuildingState_Normal = 1;//正常狀態

        /// <summary>
        /// Equal to gameBuildingState_Normal, so a stored 1 matches both names and this value alone
        /// cannot tell the two states apart.
        /// </summary>
        public const int gameBuildingState_CanCollect = 1;//可收穫


        public const int gameBuildingType_Construction = 0;//蓋房子類別
        public const int gameBuildingType_Produce = 1;//生產類別
        public const int gameBuildingType_Effect = 2;//特效類別
        public const int gameBuildingType_Shop = 3;//商店類別
        public const int gameBuildingType_Factory = 4;

        /// <summary>
        /// The hundreds digit of each type ID matches a gameBuildingType value: 101 and 102 with
        /// Produce (1), 201 and 202 with Effect (2), and 301 with Shop (3). No ID here carries
        /// Construction (0) or Factory (4).
        /// </summary>
        public const int gameBuildingTypeID_Coin = 101;//金幣
        public const int gameBuildingTypeID_Gem = 102;//鑽石

        public const int gameBuildingTypeID_PoliceStation = 201;//警察
        public const int gameBuildingTypeID_FireStation = 202;//消防隊

        public const int gameBuildingTypeID_Supermarket = 301;//超市


    }
    /// <summary>
    /// Keys are told apart only by value, so a new key must use a number not already taken in this
    /// class; every value declared here is distinct. Related keys sit in blocks of hundreds, such
    /// as the 1000s for build tools, the 1500s for trophies, the 4800s for tutorial state and the
    /// 7200s for map areas.
    /// </summary>
    public class UserSettingMapItem
    {
        public const int SpinBoardReady = 800;//檢查大轉盤有沒有轉了
        public const int GameAchiOrStatis_AdsViewd = 801;//廣告紀錄 //成就排行方法
        public const int GameAchiOrStatis_DiamondPurchased = 802;
        public const int InAppPurchase_WelcomePack = 803;//首儲禮包
        public const int InAppPurchase_SpecialOffer = 804;//金幣狂歡
        public const int GameAchiOrStatis_CoinPurchased = 806;
        /// <summary>
        /// 805 is declared after 806; the numbers, not the declaration order, identify each key.
        /// </summary>
        public const int SpinBoard_RewardSeed = 805;//停止那格的種子


        /// <summary>
        /// Twelve consecutive values from 1000 to 1011, so stepping by 1 from BTool_Screw reaches
        /// BTool_planner with no gap.
        /// </summary>
        public const int BTool_Screw = 1000; //螺絲
        public const int BTool_Wood = 1001;//木板
        public const int BTool_PaintRoller = 1002;//滑輪
        public const int BTool_Brick = 1003;//紅磚
        public const int BTool_Plasterer = 1004;//灰泥
        public const int BTool_Ruler = 1005;//尺
        public const int BTool_Hammer = 1006;//槌子
        public const int BTool_Oil = 1007;//木油
        public const int BTool_Scissors = 1008;//剪刀
        public const int BTool_Cloth = 1009;//棉布
        public const int BTool_barrier = 1010;//護欄
        public const int BTool_planner = 1011;//企畫

        /// <summary>
        /// Eight consecutive values from 1100 to 1107, starting a new hundred after the build
        /// tools.
        /// </summary>
        public const int Tool_Coffee = 1100;//咖啡
        public const int Tool_Pizza = 1101;//披薩
        public const int Tool_GiftCard = 1102;//禮品卡
        public const int Tool_Blackberry = 1103;//黑莓機
        public const int Tool_BlessCard = 1104;//祝福卡
        public const int Tool_Award = 1105;//獎盃
        public const int Tool_FreeTrip = 1106;//免費旅遊
        public const int Tool_Housing = 1107;//買房子

        public const int FriendSalesSlotNum = 1200;//友雇人數
        public const int TruckUnlockedSlot = 1201;//貨車位置解鎖

        public const int IsConnectedFBOnce = 1250;
        public const int IsConnectedTWOnce = 1251;
        public const int FB_SentInvite_Gem = 1252;//一次性10顆鑽石
        public const int FB_SentInvite_FdPoint = 1253;//剛開始有500 Fd Point,  第一個15顆，第二、三個10顆
        public const int TW_SentInvite = 1254;
        public const int FB_RaiseCampaign = 1255;
        public const int FB_FollowPress = 1256;
        public const int FB_NextShareUs = 1257;
        public const int FB_NextTweet = 1258;
        public const int FB_IsGoInstag = 1259;
        public const int FB_NextGiftRequest = 1260;
        public const int FB_DailyGiftLeft = 1261;
        public const int NextSpinTime = 1280;
        public const int DialyGemSpinTime = 1281;
        public const int FreeBoxCollectedTime = 1282;



        #region Trophy
        /// <summary>
        /// PM keys run from 1401 to 1408 and are separate keys from the Trophy entries with similar
        /// names, such as PM_UpgradeRoom at 1406 and Trophy_UpgradeRoom at 1515.
        /// </summary>
        public const int PM_UpgradeEmployee = 1401;
        public const int PM_CashEarn = 1402;
        public const int PM_FillProduct = 1403;
        public const int PM_CollectMoneyPool = 1404;
        public const int PM_EarnLikeFace = 1405;
        public const int PM_UpgradeRoom = 1406;
        public const int PM_WatchAds = 1407;
        public const int PM_BuyResources = 1408;

        /// <summary>
        /// Twenty-one contiguous values from 1501 to 1521; the last three follow Trophy_DragProduct
        /// with no gap.
        /// </summary>
        public const int Trophy_PlayerLevel = 1501;
        public const int Trophy_UnlockTalent = 1502;
        public const int Trophy_TowerFloor = 1503;
        public const int Trophy_TotalFinishProject = 1504;
        public const int Trophy_WatchedAds = 1505;
        public const int Trophy_EarnMoney = 1506;
        public const int Trophy_Project_B = 1507;
        public const int Trophy_Project_A = 1508;
        public const int Trophy_Project_S = 1509;
        public const int Trophy_ResolveIssue = 1510;
        public const int Trophy_SucceedInvest = 1511;
        public const int Trophy_UsedDiamond = 1512;
        public const int Trophy_EarnFriendPoint = 1513;
        public const int Trophy_UsedFriendPoint = 1514;
        public const int Trophy_UpgradeRoom = 1515;
        public const int Trophy_AverageFPS = 1516;
        public const int Trophy_CollectMoneyPool = 1517;
        public const int Trophy_DragProduct = 1518;

        public const int Trophy_LoadSceneTime = 1519;
        public const int Trophy_AccessoryEQ = 1520;//配件裝備數量
        public const int Trophy_VehicleEQ = 1521;//工具車裝備數量
        #endregion


        public const int BuildNewFloorFinishTime = 1601;
        public const int BuildNewFloorStatus = 1602;

        public const int CheckIfHasNewHR = 1603;

        public const int BuildCEORoom = 1701;
        public const int BuildHelicopter = 1702;
        public const int BuildSatellite = 1703;
        public const int BuildWallerfall = 1704;


        /// <summary>
        /// Adding 1 to 4 to Town_Perfix gives the four town keys below, for example 1800 + 2 = 1802
        /// for Town_Office.
        /// </summary>
        public const int Town_Perfix = 1800;
        public const int Town_AirPort = 1801;
        public const int Town_Office = 1802;
        public const int Town_Houses = 1803;
        public const int Town_Industry = 1804;


        public const int HaveOnce_RefreshPool = 4500; //玩家一開始有在免費時間或用鑽石刷新草池

        public const int PickedCEO_ID = 4501; //有無選大CEO


        public const int TreasureBoxAmount = 4601;//寶箱累積總價
        public const int GiftBox_NextMoiveTime = 4602;//寶箱玩廣告後時間

        public const int PassBuyStockTutor = 4801;//購買股權教學，跳過
        public const int IsReadyToHaveUpgrade = 4802;//已經準備好蓋新的建築，接下來會蓋超市
        public const int CurrentTutorStage = 4803;//目前教學的步驟

        /// <summary>
        /// Resource keys 4804 to 4808 sit inside the 4800 tutorial block, between CurrentTutorStage
        /// and the tutorial flags.
        /// </summary>
        public const int Resource_SuperMarket = 4804;//超市資源種類
        public const int Resource_Station = 4805;//警局或消防隊生產的資源種類
        public const int Resource_Cloth = 4806;//紡織廠生產的資源種類
        public const int Resource_Elec = 4807;//電子公司生產的資源種類
        public const int Resource_Science = 4808;//科技公司生產的資源種類
        /// <summary>
        /// Tutorial flags run from 4809 to 4818 with no gaps.
        /// </summary>
        public const int IsHeandHuntTutorPassed = 4809;
        public const int IsNewFactoryTutorPassed = 4810;
        public const int Tutor_SecondFloorClicked = 4811;//放置商品教學點擊2樓建築
        public const int Tutor_IsPolicePressed = 4812;//警察按鈕是不是點過
        public const int Tutor_IsBuildSitePassed = 4813;//蓋公告牌是不是完成
        public const int Tutor_IsManagerUpgraded = 4814;//經理是不是升級
        public const int Tutor_IsCasinoOpened = 4815;//賭場大廳是否打開
        public const int Tutor_IsWhiteHouseOpened = 4816;//白宮大廳是否打開
        public const int Tutor_IsBusinessTripOpened = 4817;//出差大廳是否打開
        public const int Tutor_IsLogisticsOpened = 4818;//物流大廳是否打開



        public const int HoldingElectionID = 5001;//現在政治選舉狀態
        public const int ElectionFinishTime = 5002;// DateTime 選舉結束的開始
        public const int LateElectionDate = 5003;//最近兩次的選舉日期
        public const int Election_char1Id = 5004;//第三次選舉，向右角色ID
        public const int Election_char2Id = 5005;//第三次選舉，中間角色ID
        public const int Election_char3Id = 5006;//第三次選舉，向左角色ID
        public const int Election_SucceedChance = 5007;//成功機率的紀錄
        public const int Election_RefreshedRewardToday = 5008;//今天有沒有重整獎勵

        /// <summary>
        /// Election prefixes step by 100 from 5100 to 5600. An index from 0 to 99 added to one of
        /// them stays below the next prefix (5100 + 99 = 5199). From Election6_Present_Prefix, an
        /// offset of 400 reaches WhiteHouse_GoingVote at 6000.
        /// </summary>
        public const int Election1_Present_Prefix = 5100;
        public const int Election2_Present_Prefix = 5200;
        public const int Election3_Present_Prefix = 5300;
        public const int Election4_Present_Prefix = 5400;
        public const int Election5_Present_Prefix = 5500;
        public const int Election6_Present_Prefix = 5600;
        public const int WhiteHouse_GoingVote = 6000;
        public const int WhiteHouse_FinishTime = 6001;
        public const int WhiteHouse_Product1Amount = 6002;
        public const int WhiteHouse_Product2Amount = 6003;
        public const int WhiteHouse_Product3Amount = 6004;
        public const int WhiteHouse_NextTime = 6005;
        public const int Storage_Item_Tools = 7000;
        public const int Storage_Item_Tools_Level = 7001;

        public const int AccessoryAdd_Id = 7100;//追加物件表用

        //map地圖區域的unlock
        public const int MapArea1Unlock = 7201;
        /// <summary>
        /// Like MapArea1Unlock at 7201, area N uses 7200 + N up to area 11, for example 7211.
        /// </summary>
        public const int MapArea2Unlock = 7202;
        public const int MapArea3Unlock = 7203;
        public const int MapArea4Unlock = 7204;
        public const int MapArea5Unlock = 7205;
        public const int MapArea6Unlock = 7206;
        public const int MapArea7Unlock = 7207;
        public const int MapArea8Unlock = 7208;
        public const int MapArea9Unlock = 7209;
        public const int MapArea10Unlock = 7210;
        public const int MapArea11Unlock = 7211;


    }
    /// <summary>
    /// Keys are matched by their text, not their field names. gameVersionKey holds "GameVerionKey"
    /// exactly as written. StaticHelper_AllMission and StaticHelper_ALL_MISSION differ only in
    /// letter case, so an ordinal comparison treats them as two keys. Changing a string here
    /// changes which stored entry is read.
    /// </summary>
    public class GameSettingKey
    {
        public const string gameMusicKey = "GameMusicSetting";
        public const string gameSfxKey = "GameSfxSetting";
        public const string gameVoiceKey = "GameVoiceSetting";
        public const string gameVersionKey = "GameVerionKey";
        public const string gameImagePackKey = "GameImagePackKey";
        public const string playerGetInvite = "KEY_GOT_INVITE";
        public const string playerFbPageLike = "KEY_FBPAGE_LIKE";

        public const string StaticHelper_UserProfile = "StaticHelper_UserProfile";
        public const string StaticHelper_AllMission = "StaticHelper_AllMission";
        public const string StaticHelper_StartMission = "StaticHelper_StartMission";
        public const string StaticHelper_StartMissionTeam = "StaticHelper_StartMissionTeam";
        public const string StaticHelper_FriendProfile = "StaticHelper_FriendProfile";
        public const string StaticHelper_USER_LIBRARY = "StaticHelper_USER_LIBRARY";
        public const string StaticHelper_ALL_MISSION = "StaticHelper_ALL_MISSION";
        public const string StaticHelper_TournamentNotificationTime = "StaticHelper_TournamentNotificationTime";
    }

    /// <summary>
    /// The floats are const and compiled into every reader. The Vector3 fields are static but not
    /// readonly, so assigning one changes it for all later readers. Because Vector3 is a struct,
    /// reading a field gives a copy, and changing that copy leaves the field unchanged.
    /// </summary>
    public class KeyOf3D
    {
        public const float FloorHeight = 5.6f;
        public const float FloorYAdjust = 1.3f;

        public const float Elevator_Box_Stop_Y = 0.108f;

        /// <summary>
        /// Every door has an open and a close position with z = 0. For the left elevator door, open
        /// minus close is (-0.246, 0.121).
        /// </summary>
        public static UnityEngine.Vector3 Elevator_Door_Left_Open = new UnityEngine.Vector3(-0.341f, 0.123f, 0);
        public static UnityEngine.Vector3 Elevator_Door_Left_Close = new UnityEngine.Vector3(-0.095f, 0.002f, 0);

        /// <summary>
        /// For the right elevator door, open minus close is (0.306, -0.152), roughly opposite to
        /// the left door's offset.
        /// </summary>
        public static UnityEngine.Vector3 Elevator_Door_Right_Open = new UnityEngine.Vector3(0.47f, -0.29f, 0);
        public static UnityEngine.Vector3 Elevator_Door_Right_Close = new UnityEngine.Vector3(0.164f, -0.138f, 0);

        //前門
        public static UnityEngine.Vector3 Entance_Door_Left_Open = new UnityEngine.Vector3(-0.11f, -1.005f, 0);
        public static UnityEngine.Vector3 Entance_Door_Left_Close = new UnityEngine.Vector3(0.195f, -0.854f, 0);

        /// <summary>
        /// The entrance doors follow the same pattern: open minus close is (-0.305, -0.151) on the
        /// left and (0.333, 0.159) on the right.
        /// </summary>
        public static UnityEngine.Vector3 Entance_Door_Right_Open = new UnityEngine.Vector3(0.968f, -0.475f, 0);
        public static UnityEngine.Vector3 Entance_Door_Right_Close = new UnityEngine.Vector3(0.635f, -0.634f, 0);
    }

    /// <summary>
    /// Three codes, 0 to 2; any other value has no name in this class.
    /// </summary>
    public class EmployeeWorkingStatus
    {
        public const int Resting = 0;//等待
        public const int Stocking = 1;//上架
        public const int Selling = 2;//幫業者賣

    }

    /// <summary>
    /// The IDs 8001 to 8003 are above every UserSettingMapItem value, the highest of which is 7211,
    /// so the two sets share no number.
    /// </summary>
    public class LeanTweenKey
    {
        public const int Building_MovingArrow_Loading = 8001;
        public const int Building_Moving_Flashing_up = 8002;
        public const int Building_Moving_Flashing_down = 8003;
    }

    /// <summary>
    /// Four box tiers, each with a total card count, minimum rare and epic counts, a rare chance,
    /// an epic chance and a minimum item count. The fields use the Obscured types from
    /// CodeStage.AntiCheat and are assigned from plain int and float literals. Because they are
    /// static and not readonly, they can be replaced at run time.
    /// </summary>
    public class BoxCardAmount
    {
        //王室寶箱
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt FreeBox_TotalCard = 5;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt FreeBox_MinRare = 0;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt FreeBox_MinEpic = 0;
        /// <summary>
        /// Rare and epic chances add to 50 here and to 60, 70 and 70 for the next three tiers;
        /// ChanceRare is 40 in all four.
        /// </summary>
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat FreeBox_ChanceRare = 40;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat FreeBox_ChanceEpic = 10;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt FreeBox_MinItem = 1;
        //精英寶箱
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Brozen_TotalCard = 10;
        /// <summary>
        /// In every tier MinRare + MinEpic fits within TotalCard: 0 + 0 of 5, 2 + 0 of 10, 5 + 1 of
        /// 20, and 8 + 2 of 40.
        /// </summary>
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Brozen_MinRare = 2;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Brozen_MinEpic = 0;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Brozen_ChanceRare = 40;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Brozen_ChanceEpic = 20;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Brozen_MinItem = 3;
        //貴族寶箱
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Golden_TotalCard = 20;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Golden_MinRare = 5;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Golden_MinEpic = 1;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Golden_ChanceRare = 40;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Golden_ChanceEpic = 30;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Golden_MinItem = 5;
        //傳奇寶箱
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Myth_TotalCard = 40;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Myth_MinRare = 8;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Myth_MinEpic = 2;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Myth_ChanceRare = 40;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Myth_ChanceEpic = 30;
        public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Myth_MinItem = 10;
    }

}
