/*
 * Drives an opened scene through the game's reward flows and checks the balances and UI state each
 * flow leaves: the timed gift box, ad gift boxes, dropped items and a full storage, flying
 * resource icons, stars and spend labels, the luck-drop wheel, island level-ups, free video
 * rewards and the tenth-collection bonus. Each test starts with Scene.Open. It then mixes direct
 * calls into game singletons with Scene.Run command lines (tap, click, call, wait), where wait
 * advances game time. The static properties re-read the profile and singletons on every access.
 * Balances are snapshotted before an action and compared after it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class RewardTests
{
    /// <summary>
    /// Looked up on each access instead of cached, because Scene.Open resets the engine and reopens
    /// the scene, so a reference kept from an earlier run could point at the old one.
    /// </summary>
    private static UserProfile Profile { get { return StaticHelper.GetUserProfile(); } }
    private static double Coins { get { return Profile.getUserCoins(); } }
    private static double Gems { get { return Profile.getUserDiamond(); } }
    private static MainGame2DUI Main { get { return MainGame2DUI.Instance(); } }
    /// <summary>
    /// Searches the live scene each time; Unity's FindObjectOfType returns null when no such bar is
    /// active.
    /// </summary>
    private static ActorInforBar2DUI Bar { get { return Object.FindObjectOfType<ActorInforBar2DUI>(); } }
    /// <summary>
    /// World position that emitter-driven rewards start from: the sit point of floor box 0.
    /// </summary>
    private static Transform Sit { get { return FloorController.Instance().GetFloorBox(0).GetSitPoint(); } }
    /// <summary>
    /// Text a HUD resource counter currently shows, read from the Text on its label, so tests can
    /// compare strings such as "600".
    /// </summary>
    private static string Hud(ResourcLabel counter) { return counter.label.GetComponent<Text>().text; }

    // What a finished job does on a floor box (FloorBox.DropItem).
    private static void Drop(int floorBox, int resType, long count)
    {
        // Records the items in the building's own store first, then spawns the on-screen item for
        // the same box, type and count; tests later check both that store (GetBuildingItem) and
        // the scene objects.
        StaticHelper.Building_AddItem(floorBox, resType, count);
        Main.AddItemObjInScreen(FloorController.Instance().GetFloorBox(floorBox), resType, count, true);
    }

    /// <summary>
    /// Sums every gift entry with the given item ID, so a box listing coins twice, as 10 and 5,
    /// yields 15; a type the box lacks yields 0, which Sum returns for an empty sequence.
    /// </summary>
    private static long Gift(GameObjGiftBox box, int resType) { return box.gifts.Where(g => g.itemID == resType).Sum(g => (long)g.count); }

    [Fact]
    public void GiftBoxShowsItsGiftsAndPaysThemOnceOnGet()
    {
        Scene.Open();
        // Missions 1 and 3 are set to displayed so that their first counters can be checked
        // against the payout below.
        Profile.getUserMission()[1].setDisplay(true);
        Profile.getUserMission()[3].setDisplay(true);
        GameObjGiftBox box = Object.FindObjectOfType<GameObjGiftBox>();
        // The profile records which floor box holds the gift, and the box found in the scene must
        // sit on that one.
        Assert.Equal(box.floorBoxID, (int)Profile.getGiftInFloorBoxID());
        double coins = Coins, gems = Gems;
        // Two quick taps and only 0.1 s: the Get text must still be hidden, and the dialog shows
        // only after another second.
        Scene.Run("tap GameObjGiftBox", "tap GameObjGiftBox", "wait 0.1");
        Assert.False(Shown(Main.openGiftBox.txtGet));
        Scene.Run("wait 1");
        Assert.True(Shown(Main.openGiftBox.tranSelf));
        // One dialog row per gift entry, in the same order as the box's gift list.
        Assert.Equal(box.gifts.Select(g => (int)g.itemID), Main.openGiftBox.getItemRowObjs.Select(r => r.resType));
        // Opening the box alone credits nothing; payment waits for Get.
        Assert.Equal(coins, Coins);
        Assert.Equal(gems, Gems);
        Scene.Run("click OpenGiftBox2DUI.btnGet", "wait 2");
        // After Get the dialog closes, the gift-taken flag is set, and coins and gems each rise by
        // exactly the box's total of that type.
        Assert.False(Shown(Main.openGiftBox.tranSelf));
        Assert.True(Profile.getGiftGeted());
        Assert.Equal(coins + Gift(box, (int)ResourceType.Coins), Coins);
        Assert.Equal(gems + Gift(box, (int)ResourceType.Gems), Gems);
        // Item 6011 from the gift counts toward mission 1, and the gift's coins count toward
        // mission 3.
        Assert.Equal(Gift(box, 6011), Profile.getUserMission()[1].getCount1());
        Assert.Equal(Gift(box, (int)ResourceType.Coins), Profile.getUserMission()[3].getCount1());
        // gone until the gift time (10 s left here) has passed
        Profile.setGiftCreateTime(MonkeyTimer.NextTimeYMDHMSLong(10 - FloorController.Instance().giftBoxTime));
        Scene.Run("wait 5");
        // Five seconds in, with about five left, no gift box exists anywhere in the scene.
        Assert.Null(Object.FindObjectOfType<GameObjGiftBox>());
        // Six more seconds (11 in all) pass the gift time: the taken flag is cleared and a new box
        // sits on the floor box the profile names.
        Scene.Run("wait 6");
        Assert.False(Profile.getGiftGeted());
        Assert.Equal(Object.FindObjectOfType<GameObjGiftBox>().floorBoxID, (int)Profile.getGiftInFloorBoxID());
    }

    // Half the ad gift boxes offer a video; taps boxes until one does.
    [Theory]
    [InlineData("click OpenAdvGiftBox2DUI.btnYes", GameData_Default.ADVERTISING_GIFTBOX_GET_GEM_COUNT)]
    [InlineData("click OpenAdvGiftBox2DUI.btnNo", 0)]
    public void AdGiftBoxPaysGemsForTheVideoOrIsDropped(string answer, int pay)
    {
        Scene.Open();
        // Drops one ad gift box item on each of floor boxes 0 to 11; its ID is ResourceType.Item
        // plus the ad-gift-box item type.
        for (int i = 0; i < 12; i++) Drop(i, (int)ResourceType.Item + (int)Item.ItemType._ADVGIFTBOX_29, 1);
        GameObjAdvGiftBox box = null;
        // Boxes are tapped one at a time, at most 12, until the ad dialog shows; box keeps the
        // last one found before its tap.
        for (int i = 0; i < 12 && !Shown(Main.openAdvGiftBox.tranSelf); i++)
        {
            box = Object.FindObjectOfType<GameObjAdvGiftBox>();
            Scene.Run("tap GameObjAdvGiftBox", "wait 2");
        }
        Assert.True(Shown(Main.openAdvGiftBox.tranSelf));
        // The tapped box's building store is already empty while the dialog is showing.
        Assert.Empty(StaticHelper.GetBuildingItem(box.floorBoxID));
        double gems = Gems;
        Scene.Run(answer, "wait 1");
        Assert.False(Shown(Main.openAdvGiftBox.tranSelf));
        // Unity's overloaded == is true for a destroyed object, so this checks the tapped box was
        // destroyed after either answer.
        Assert.True(box == null);
        // Yes pays ADVERTISING_GIFTBOX_GET_GEM_COUNT gems and No pays 0, per the two cases.
        Assert.Equal(gems + pay, Gems);
    }

    [Theory]
    [InlineData("tap GameObjItem")]
    [InlineData("wait 9")]
    public void DroppedItemMovesFromTheBuildingToStorage(string pick)
    {
        Scene.Open();
        // Three of item 6011 on floor box 2; both a tap and a 9 s wait for the automatic pick-up
        // must move them.
        Drop(2, 6011, 3);
        // taps after the pick find no item left to pick again
        Scene.Run("wait 0.5", pick, "tap GameObjItem", "tap GameObjItem", "wait 0.5");
        // The item leaves the scene and the building store, and storage holds exactly the 3
        // dropped, so the extra taps added nothing.
        Assert.Null(Object.FindObjectOfType<GameObjItem>());
        Assert.Empty(StaticHelper.GetBuildingItem(2));
        Assert.Equal(3, StaticHelper.GetUserItem(6011));
    }

    // One item tapped, the other left for its automatic pick-up.
    [Fact]
    public void DroppedItemsStayWhileTheStorageIsFull()
    {
        Scene.Open();
        // Fills storage to its full size with item 6001, so no dropped item has room.
        StaticHelper.addUserProfileValue_Item(6001, StaticHelper.GetStorageSize());
        Drop(2, 6011, 3);
        Drop(4, 6011, 3);
        // Tapping one item while storage is full shows a tip with message 17.
        Scene.Run("wait 0.5", "tap GameObjItem");
        Assert.Contains(Object.FindObjectsOfType<TilpObj>(), t => t.txtMsg.GetText() == GameText.getInstance().GetMessage(17));
        // Ten more seconds, past the 9 s automatic pick-up, still leave both items on screen, one
        // entry in box 2's store and no 6011 in storage.
        Scene.Run("wait 10");
        Assert.Equal(2, Object.FindObjectsOfType<GameObjItem>().Length);
        Assert.Single(StaticHelper.GetBuildingItem(2));
        Assert.Equal(0, StaticHelper.GetUserItem(6011));
    }

    [Fact]
    public void FlyingIconsReachTheHudWhoseCountersCountToTheCreditedValue()
    {
        Scene.Open();
        // The emitter credits the profile at once: 100 coins bring the balance to 600 before any
        // icon lands.
        Main.PlayResourceTypeEmitter((int)ResourceType.Coins, 100, Sit);
        Assert.Equal(600, Coins);
        // Shortly after, the emitter's first icon shows the coins sprite and the text "+100".
        Assert.Contains("_Icon1: image Sprites/Icon/ResourceType/Coins_Icon, text \"+100\"", Scene.Run("wait 0.2", "show IconEmitter2DUI"));
        IconEmitter emitter = IconEmitter.GetInstance();
        // Emits 5 diamonds from FloorBox0 through a command line; gems already read 25 right after
        // the call.
        Scene.Run("call IconEmitter Edmit_Diamond FloorBox0 5 1 0.4 1 true");
        Assert.Equal(25, Gems);
        // The first active counting label; it starts at "+0" and reaches "+5" within 0.6 s.
        Text icon = emitter.PfParent.GetComponentInChildren<SelfCountingLabel_Text>(false).GetComponent<Text>();
        Assert.Equal("+0", icon.text);
        Scene.Run("wait 0.6");
        Assert.Equal("+5", icon.text);
        Scene.Run("wait 3");
        // Three seconds later no icon is left on the layer, the label is inactive and the HUD
        // shows the credited 600 and 25.
        Assert.Equal(0, Main.iconEmitter.tranLayer.childCount);
        Assert.False(icon.gameObject.activeInHierarchy);
        Assert.Equal(("600", "25"), (Hud(Bar.resLabCoin), Hud(Bar.resLabDiamond)));
    }

    [Fact]
    public void StarFliesToItsTargetAndSpentCashFadesAway()
    {
        Scene.Open();
        StarEmitterManager2D stars = StarEmitterManager2D.GetInstance();
        RectTransform from = new GameObject("from").AddComponent<RectTransform>();
        // The star starts at y = 300 with its target at y = 600, so its highest point shows
        // whether it arrived.
        from.position = new Vector3(0, 300, 0);
        stars.targetPosition.position = new Vector3(0, 600, 0);
        stars.EmitNoRandomRT(50, from, 1, false);
        RollingStar2D star = Object.FindObjectOfType<RollingStar2D>();
        Assert.Equal("+50", star.addValue.text);
        float highest = 0;
        // Polls every 0.05 s for at most 40 steps (2 s), keeping the highest y until the star
        // deactivates.
        for (int i = 0; i < 40 && star.gameObject.activeSelf; i++)
        {
            Scene.Run("wait 0.05");
            highest = Mathf.Max(highest, star.transform.position.y);
        }
        Assert.False(star.gameObject.activeSelf);
        // The peak must land within 30 units of the target's 600.
        Assert.InRange(highest, 570f, 630f);
        // Builds a SpendCashIcon on the coin bar from command lines, shows -80 on it, then expects
        // it gone a second later.
        Assert.Contains("canvasCoinBar: text \"-80\"", Scene.Run("add SpendCashIcon ActorInforBar2DUI/canvasCoinBar", "set SpendCashIcon.cashCanvas ActorInforBar2DUI/canvasCoinBar",
            "set SpendCashIcon.textCanvas ActorInforBar2DUI/canvasCoinBar", "call SpendCashIcon ShowSpendInfo -80", "show SpendCashIcon"));
        Assert.Contains("no live SpendCashIcon", Scene.Run("wait 1", "show SpendCashIcon"));
    }

    [Fact]
    public void LuckDropSpinPaysTheSlotItStopsOnAndStampsTheTime()
    {
        Scene.Open();
        LuckDropBox2DUI luck = Main.luckDropBox;
        // Current count of each distinct resource the wheel can pay, keyed by item ID, so several
        // slots paying one item share a single entry.
        Dictionary<int, double> before = luck.dropDatas.Select(d => (int)d.itemID).Distinct().ToDictionary(id => id, id => StaticHelper.GetResourceTypeCount(id));
        // Spins, then presses Close one second in; the next assert expects the panel to stay shown
        // mid-spin.
        Scene.Run("menu LuckDropBox2DUI Show", "click LuckDropBox2DUI.btnStart", "wait 1", "click LuckDropBox2DUI.btnClose");
        Assert.True(Shown(luck.tranSelf));
        // After 19 s the wheel has stopped, and the won slot is the one table row deactivated.
        Scene.Run("wait 19");
        int won = luck.tableObjs.FindIndex(row => !row.gameObject.activeSelf);
        Assert.Equal(1, luck.tableObjs.Count(row => !row.gameObject.activeSelf));
        // Only the won item's count rises, by that slot's count; every other item is unchanged,
        // even one that other slots also pay.
        foreach (KeyValuePair<int, double> res in before) Assert.Equal(res.Value + (res.Key == luck.dropDatas[won].itemID ? (long)luck.dropDatas[won].count : 0), StaticHelper.GetResourceTypeCount(res.Key));
        // Stamp within 15 s of now, and the countdown reads 04:00:00 or 03:59:xx, a four-hour
        // cooldown that has just begun.
        Assert.InRange(MonkeyTimer.SubTimeYMDHms(StaticHelper.GetLuckDropTime()), 0, 15);
        Assert.Matches(@"^0(4:00:00|3:59:\d\d)$", luck.txtTime.GetText());
    }

    [Fact]
    public void LuckDropBeforeItsCooldownShowsTheCountdownAndPaysNothing()
    {
        Scene.Open();
        // Stamps the luck-drop time now, so the panel is opened mid-cooldown.
        StaticHelper.SetLuckDropTime();
        double coins = Coins, gems = Gems;
        Scene.Run("wait 2", "menu LuckDropBox2DUI Show", "wait 1.5", "click LuckDropBox2DUI.btnStart", "wait 12");
        LuckDropBox2DUI luck = Main.luckDropBox;
        // 2 + 1.5 + 12 = 15.5 s after the stamp, 4:00:00 less 15.5 s is 03:59:44, matching
        // 03:59:4x.
        Assert.Matches(@"^03:59:4\d$", luck.txtTime.GetText());
        // No row hidden, the wheel unrotated, and coins, gems and the total item count (0)
        // unchanged.
        Assert.All(luck.tableObjs, row => Assert.True(row.gameObject.activeSelf));
        Assert.Equal(0f, luck.tranRotate.localEulerAngles.z);
        Assert.Equal((coins, gems, 0L), (Coins, Gems, StaticHelper.GetALLItemCount()));
    }

    // Exp just short of the threshold, then enough; below level 4 closing plays no video; level 10 stays.
    [Fact]
    public void IslandExpPastTheThresholdRaisesTheLevelAndShowsWhatItUnlocks()
    {
        Scene.Open();
        LevelUpBox2DUI box = Main.levelUpBox;
        // 49 exp keeps level 1; one more (50 in all) reaches level 2 and opens the level-up box.
        Main.PlayResourceTypeEmitter((int)ResourceType.IslandExp, 49, Sit);
        Assert.Equal(1, StaticHelper.GetIslandLevel());
        Assert.False(Shown(box.tranSelf));
        Main.PlayResourceTypeEmitter((int)ResourceType.IslandExp, 1, Sit);
        Assert.Equal(2, StaticHelper.GetIslandLevel());
        Assert.True(Shown(box.tranSelf));
        Assert.Equal("Level 2", box.txtLevel.GetText());
        TechnologyBuildingRowObj[] rows = box.tranScrollView.GetComponentsInChildren<TechnologyBuildingRowObj>();
        Assert.NotEmpty(rows);
        // Every listed building has 2 among its values at enum indexes 0, 2 and 4.
        Assert.All(rows, row => Assert.Contains(2, new[] { 0, 2, 4 }.Select(j => GameData_Building.GetBuildingResLevelCountValue(row.buildingID, (GameData_Building.BuildingResLevelCountDataEnum)j))));
        double gems = Gems;
        // Closing below level 4 pays no gems and centres the camera on the first floor box.
        Scene.Run("wait 1", "click LevelUpBox2DUI.btnClose", "wait 1");
        Assert.False(Shown(box.tranSelf));
        Vector3 first = FloorController.Instance().GetFirstFloorBox().transform.position;
        Assert.Equal(new Vector2(first.x, first.y), (Vector2)CameraMove.Instance().transform.position);
        Assert.Equal(gems, Gems);
        // At the maximum level, 5000 exp neither raises the level nor shows the box.
        Profile.setUserFloorLevel(GameData_Default.MAX_ISLAND_LEVEL);
        Main.PlayResourceTypeEmitter((int)ResourceType.IslandExp, 5000, Sit);
        Assert.Equal(GameData_Default.MAX_ISLAND_LEVEL, StaticHelper.GetIslandLevel());
        Assert.False(Shown(box.tranSelf));
    }

    [Fact]
    public void FromLevelFourClosingTheLevelUpPlaysTheVideoForGems()
    {
        Scene.Open();
        // Level 4 plus that level's Exp value reaches level 5, where closing the box pays
        // FREE_GEM_COUNT gems.
        Profile.setUserFloorLevel(4);
        Main.PlayResourceTypeEmitter((int)ResourceType.IslandExp, GameData_Default.GetIslandLevelValue(4, GameData_Default.IslandLevelEnum.Exp), Sit);
        double gems = Gems;
        Scene.Run("wait 1", "click LevelUpBox2DUI.btnClose", "wait 1");
        Assert.Equal(5, StaticHelper.GetIslandLevel());
        // The gem box opens after the payout; once closed, its close button can't be pressed
        // again.
        Assert.Equal(gems + GameData_Default.FREE_GEM_COUNT, Gems);
        Assert.True(Main.levelUpBox.LevelUpGemBox.activeInHierarchy);
        Scene.Run("click LevelUpGemBox/btnClose");
        Assert.False(Main.levelUpBox.LevelUpGemBox.activeInHierarchy);
        Assert.Contains("not pressable", Scene.Run("click LevelUpGemBox/btnClose"));
    }

    [Theory]
    [InlineData("btnShowCoinPage", "btnFreeCoin", ResourceType.Coins, GameData_Default.WATCH_VIDEO_COIN)]
    [InlineData("btnShowDiamondPage", "btnFreeGem", ResourceType.Gems, GameData_Default.FREE_GEM_COUNT)]
    public void FreeCoinsAndGemsForAVideoArePaidOnceThenCoolDown(string page, string free, ResourceType type, int pay)
    {
        Scene.Open();
        bool coin = type == ResourceType.Coins;
        double before = StaticHelper.GetResourceTypeCount((int)type);
        // Before its page is opened the free button can't be pressed.
        Assert.Contains("not pressable", Scene.Run("click ActorInforBar2DUI." + free));
        // a second press while the ad plays, and one after it, pay nothing more
        Scene.Run("click ActorInforBar2DUI." + page, "click ActorInforBar2DUI." + free, "click ActorInforBar2DUI." + free, "wait 0.5", "click ActorInforBar2DUI." + free, "wait 0.5");
        // Three presses pay exactly one reward, after which the mask and a "Free in:" countdown
        // show.
        Assert.Equal(before + pay, StaticHelper.GetResourceTypeCount((int)type));
        RectTransform mask = coin ? Bar.btnFreeCoin_Mask : Bar.btnFreeGem_Mask;
        Assert.True(mask.gameObject.activeSelf);
        Assert.StartsWith("Free in:", (coin ? Bar.btnFreeCoin_txt : Bar.btnFreeGem_txt).text);
        // Moves the last claim back by the full cooldown; the gem claim time lives in setting
        // 2000.
        if (coin) Profile.setFreeCoinTime(MonkeyTimer.NextTimeYMDHMSLong(-GameData_Default.GET_FREE_COIN_TIME));
        else Profile.getUserSettingMap()[2000].setCount(MonkeyTimer.NextTimeYMDHMSLong(-GameData_Default.GET_FREE_GEM_TIME));
        // Reopening the page refreshes it, and with the cooldown over the countdown text is
        // hidden.
        Scene.Run("click ActorInforBar2DUI." + page, "click ActorInforBar2DUI." + page, "wait 0.5");
        Assert.False(Shown(coin ? Bar.btnFreeCoin_txt : Bar.btnFreeGem_txt));
    }

    // Nine coin collections offer nothing; the tenth (a house mission's coins) offers x2-x5.
    [Fact]
    public void EveryTenthCoinCollectionOffersAMultipliedBonusForAVideo()
    {
        Scene.Open();
        SettingMapper mapper = SettingMapper.GetInstance();
        // Each of the first nine AddCollectTime calls prints False, and the bonus panel stays
        // closed.
        for (int i = 0; i < 9; i++) Assert.Equal("False", Scene.Run("call SettingMapper AddCollectTime").Trim());
        Assert.False(mapper.CR_GO.activeSelf);
        // Clicks floor box 2, adds 2 of item 11 and submits its mission, the tenth collection.
        FloorController.Instance().GetFloorBox(2).Clicked(RayCastCall.Caller.NULL);
        Scene.Run("wait 1", "call StaticHelper addUserProfileValue_Item 11 2", "call MissionUpGradeBox UpdateUIValue -1", "click MissionUpGradeBox.btnSubmit", "wait 1");
        Assert.True(mapper.CR_GO.activeSelf);
        // Multiplier is the first digit from 2 to 5 in the panel text.
        int times = int.Parse(Regex.Match(mapper.CR_Content.text, @"[2-5]").Value);
        long collected = StaticHelper.GetBuildingItem(2).Values.Where(item => item.getItemID() == (int)ResourceType.Coins).Sum(item => item.getCount());
        // The offer is collected × (times − 1): 40 collected coins at x3 show and pay 80.
        Assert.Equal((collected * (times - 1)).ToString(), mapper.CR_Coin.text);
        double coins = Coins;
        Scene.Run("click SettingMapper.CR_Confirm1", "wait 0.5");
        Assert.Equal(coins + collected * (times - 1), Coins);
        Assert.True(mapper.CR_Confirm2.gameObject.activeSelf);
        Assert.Equal(GameText.getInstance().langMap[(int)GameText.Dialog.Battle_EarnedMultiReward], mapper.CR_Content.text);
        Scene.Run("click SettingMapper.CR_Confirm2", "wait 1");
        Assert.False(mapper.CR_GO.activeSelf);
        // After the panel closes, the HUD coin label equals the profile balance.
        Assert.Equal(Coins.ToString(), Hud(Bar.resLabCoin));
    }
}
