/*
 * Tests house missions, the requirement list reached from the shop bar, and the quest list with
 * its gift. A house mission is a request that takes items from storage and raises the house's
 * level. The properties at the top re-read state on each access: House is floor box 2, Gems and
 * Coins come from the user profile, and List is the requirement list box. OpenHouse clicks floor
 * box 2 and waits so the popup is showing before it returns the mission box. BuildSecondHouse buys
 * a second House and waits out its construction. Gem costs are compared against
 * GameData_MissionData constants.
 */
using System.Text.RegularExpressions;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class MissionTests
{
    /// <summary>
    /// Floor box 2 holds the starting House. Every house mission check in these tests reads or
    /// changes it.
    /// </summary>
    private static UserFloorBox House { get { return StaticHelper.GetFloorBox(2); } }
    private static double Gems { get { return StaticHelper.GetUserProfile().getUserDiamond(); } }
    private static double Coins { get { return StaticHelper.GetUserProfile().getUserCoins(); } }
    private static MissionRequireListBox2DUI List { get { return MainGame2DUI.Instance().GetMissionRequireListBox(); } }

    private static bool NoGemsShown()
    {
        ErrorMsgBox box = MainGame2DUI.Instance().errorMsgBox;
        // True only when the error box is visible with the big Gems icon. A refusal for lack of
        // gems is recognised by its icon, not by its text.
        return box.tranSelf.gameObject.activeSelf && box.imgIcon.sprite == IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems);
    }

    private static MissionUpGradeBox OpenHouse()
    {
        // The floor box is clicked directly with a NULL caller. The one-second wait lets the popup
        // open before its mission box is returned.
        FloorController.Instance().GetFloorBox(2).Clicked(RayCastCall.Caller.NULL);
        Scene.Run("wait 1");
        return MainGame2DUI.Instance().GetPopupFuncationBox().GetMissionUpGradeBox();
    }

    private static void BuildSecondHouse()
    {
        // 5000 extra coins make sure the purchase cannot fail for money. The 60 s wait covers
        // construction. Building type 3 is the one chosen by SelectBuilding 3.
        Scene.Run("call StaticHelper addUserProfileValue_Coin 5000", "click ShopBar2DUI.btnShop", "call BuyBuildingBox2DUI SelectBuilding 3", "click BuyBuildingBox2DUI.btnBuy", "wait 60");
        Assert.Equal(2, StaticHelper.GetCountOfBuilding(3));
    }

    [Fact]
    public void HouseMissionHandInUsesRequirementsLevelsTheHouseAndDropsTheReward()
    {
        Scene.Open();
        MissionUpGradeBox box = OpenHouse();
        // The request has three resource slots. Its hidden info text names two Wood and a 50-coin
        // reward, and the info button reveals it.
        Assert.Equal(3, box.resObjs.Count);
        Assert.Contains("Wood x2", box.txtInfor.GetText());
        Assert.Contains("Coins x50", box.txtInfor.GetText());
        Assert.False(Shown(box.txtInfor));
        Scene.Run("click MissionUpGradeBox.btnInfor");
        Assert.True(Shown(box.txtInfor));
        // Sets the house's exp 10 below the level-1 threshold taken from its upgrade type. This
        // hand-in is then expected to lift the house to level 2.
        House.setExp(GameData_Building.GetUpgradeTypeValue(GameData_Building.GetBuildingValue(Building.BuildingType._3_MAIN_0_HOUSE_0_0, GameData_Building.BuildingDataEnum.UpGradeType), 1, GameData_Building.UpGradeTypeDataEnum.Exp) - 10);
        // Gives two of item 11 and refreshes the box with -1 before submitting. Both items are
        // consumed.
        Scene.Run("call StaticHelper addUserProfileValue_Item 11 2", "call MissionUpGradeBox UpdateUIValue -1", "click MissionUpGradeBox.btnSubmit", "wait 1");
        Assert.Equal(0, StaticHelper.GetUserItem(11));
        Assert.Equal(2, (int)House.getLevel());
        // The 50-coin reward is held in the house's own item list and shown as one GameObjItem on
        // its floor box.
        Assert.Contains(House.getUserItem().Values, item => (int)item.getItemID() == (int)ResourceType.Coins && item.getCount() == 50);
        Assert.Single(FloorController.Instance().GetFloorBox(2).GetComponentsInChildren<GameObjItem>());
        OpenHouse();
        Assert.False(box.inMissionTime);
        // Right after a hand-in the house is outside mission time and shows a countdown to its
        // next request.
        Assert.StartsWith("Next request", box.txtTime.GetText());
        // the items of any first-level request are in store when the wait ends
        Scene.Run("call StaticHelper addUserProfileValue_Item 11 2", "call StaticHelper addUserProfileValue_Item 1 3", "wait 50");
        // After 50 s a new request is active, its submit button is shown, and the shop bar badge
        // counts one ready house.
        Assert.True(box.inMissionTime);
        Assert.True(box.btnSubmit.gameObject.activeSelf);
        Assert.Equal("1", MainGame2DUI.Instance().GetShopBar().txtRequireCount.GetText());
    }

    [Fact]
    public void HouseMissionHandInIsRefusedWithoutTheRequirements()
    {
        Scene.Open();
        MissionUpGradeBox box = OpenHouse();
        Scene.Run("click MissionUpGradeBox.btnSubmit", "wait 1");
        // A submit without the items changes nothing: the mission ID and exp stay 0 and the box
        // stays open.
        Assert.Equal(0, (int)House.getMissionID());
        Assert.Equal(0, House.getExp());
        Assert.True(box.IsShow());
    }

    [Fact]
    public void HouseMissionSwapAndSkipCostWhatTheTableSays()
    {
        Scene.Open();
        MissionUpGradeBox box = OpenHouse();
        double gems = Gems;
        // A swap gives the house a different request, with a nonzero ID, for
        // PASS_MISSION_RES_COUNT gems.
        Scene.Run("click MissionUpGradeBox.btnChange", "wait 1");
        Assert.NotEqual(0, (int)House.getMissionID());
        Assert.Equal(gems - GameData_MissionData.PASS_MISSION_RES_COUNT, Gems);
        // Closes the popup through its background. The call on house 2 then leaves it waiting for
        // its next request, as inMissionTime confirms after reopening.
        Scene.Run("click PopupFuncationBox.btnBG", "call StaticHelper NewFloorBox_Mission 2 true true", "wait 1");
        OpenHouse();
        Assert.False(box.inMissionTime);
        // While waiting, the submit and swap controls are all hidden.
        Assert.False(Shown(box.txtSubmit) || Shown(box.txtChangeVal) || Shown(box.animBtnSubmit) || Shown(box.animBtnChange));
        Scene.Run("click MissionUpGradeBox.btnSkipTime", "wait 1");
        Assert.True(box.inMissionTime);
        Assert.False(Shown(box.txtTime) || Shown(box.txtSkipTimeVal) || Shown(box.animBtnSkipTime));
        // The skip hides the time controls. Gems have now dropped by the swap and skip costs
        // together.
        Assert.Equal(gems - GameData_MissionData.PASS_MISSION_RES_COUNT - GameData_MissionData.SKIP_NEXT_MISSION_TIME_RES_COUNT, Gems);
    }

    [Theory]
    [InlineData("btnChange", false)]
    [InlineData("btnSkipTime", true)]
    public void HouseMissionSwapAndSkipAreRefusedWithoutGems(string button, bool waiting)
    {
        Scene.Open();
        // The skip case first puts the house into waiting, since skipping applies only to the
        // wait.
        if (waiting) Scene.Run("call StaticHelper NewFloorBox_Mission 2 true true");
        int mission = (int)House.getMissionID();
        long next = House.getNextMissionTime();
        // Spends every gem, casting the current amount to long, so both buttons must refuse. The
        // mission ID and next time are recorded beforehand so the test can show neither changes.
        Scene.Run("call StaticHelper UserProfileValue_UseGem " + (long)Gems);
        OpenHouse();
        Scene.Run("click MissionUpGradeBox." + button, "wait 1");
        Assert.Equal(mission, (int)House.getMissionID());
        Assert.Equal(next, House.getNextMissionTime());
        Assert.True(NoGemsShown());
    }

    [Fact]
    public void RequireListSortsByTimeSelectsHandsInAndJumpsToTheHouse()
    {
        // Open returns the save data, which Open(data) reloads after "quit" to restart with the
        // same island.
        string data = Scene.Open();
        BuildSecondHouse();
        // after a restart the badge counts both ready houses
        Scene.Run("call StaticHelper SetTutorialFlag 3", "call StaticHelper addUserProfileValue_Item 11 2", "quit");
        Scene.Open(data);
        // After the restart the badge counts both houses, each ready for item 11.
        Assert.Equal("2", MainGame2DUI.Instance().GetShopBar().txtRequireCount.GetText());
        Scene.Run("click ShopBar2DUI.btnRequireList", "wait 1");
        int other = List.missionRequireBoxObjs[1].GetFloorBoxID();
        // The list is sorted by time with house 2 first. The third tile's content is hidden.
        Assert.Equal(2, List.missionRequireBoxObjs[0].GetFloorBoxID());
        Assert.False(List.missionRequireBoxObjs[2].tranChild.gameObject.activeSelf);
        // Invoking the second tile's click selects its floor box on the list.
        List.missionRequireBoxObjs[1].btnClick.onClick.Invoke();
        Assert.Equal(other, List.floorBox.GetID());
        Scene.Run("click MissionRequireListBox2DUI.btnSubmit", "wait 1");
        Assert.Equal(0, StaticHelper.GetUserItem(11));
        Assert.NotEqual(-1, (int)StaticHelper.GetFloorBox(other).getMissionID());
        // CompareTo returning -1 means the current time is earlier than the other house's next
        // mission time. This is checked after its hand-in.
        Assert.Equal(-1, MonkeyTimer.GetTimeYMDHMSLong().CompareTo(StaticHelper.GetFloorBox(other).getNextMissionTime()));
        Assert.Equal(2, List.missionRequireBoxObjs[0].GetFloorBoxID());
        // After the hand-in, house 2 stays first, the second tile is emptied, and the badge drops
        // to 0.
        Assert.False(List.missionRequireBoxObjs[1].tranChild.gameObject.activeSelf);
        Assert.Equal("0", MainGame2DUI.Instance().GetShopBar().txtRequireCount.GetText());
        Scene.Run("click MissionRequireListBox2DUI.btnSearch", "wait 1");
        Assert.False(List.IsShow());
        Vector3 target = FloorController.Instance().GetFloorBox(2).transform.position;
        Vector3 camera = CameraMove.Instance().transform.position;
        // Search closes the list and moves the camera so its x and y match house 2. Depth is not
        // compared.
        Assert.Equal(new Vector2(target.x, target.y), new Vector2(camera.x, camera.y));
    }

    [Fact]
    public void RequireTileShowsFinishOnlyWhenEveryRequirementIsMet()
    {
        Scene.Open();
        // Sets a request on house 2 and gives only item 11. The tile shows no finish mark, and the
        // badge stays hidden until every requirement is met.
        Scene.Run("call StaticHelper SaveFloorBox_Mission 2 0 2 false", "call StaticHelper addUserProfileValue_Item 11 2", "click ShopBar2DUI.btnRequireList", "wait 1");
        MissionRequireBoxObj tile = List.missionRequireBoxObjs[0];
        Assert.False(tile.txtFinish.gameObject.activeSelf);
        Assert.False(Shown(MainGame2DUI.Instance().GetShopBar().txtRequireCount));
        Scene.Run("click MissionRequireListBox2DUI.btnSubmit", "wait 1");
        // The refused submit leaves item 11 in store and keeps mission 2.
        Assert.Equal(2, StaticHelper.GetUserItem(11));
        Assert.Equal(2, (int)House.getMissionID());
        // Adding two of item 1 and refreshing the list completes the requirements, showing the
        // finish mark and a badge of 1.
        Scene.Run("call StaticHelper addUserProfileValue_Item 1 2", "call MainGame2DUI UpdateMissionRequireList true");
        Assert.True(tile.txtFinish.gameObject.activeSelf);
        Assert.Equal("1", MainGame2DUI.Instance().GetShopBar().txtRequireCount.GetText());
        // the last request handed in: the list shows that all are done, with no request and no button
        Scene.Run("click MissionRequireListBox2DUI.btnSubmit", "wait 1");
        Assert.True(Shown(List.txtCompletedALL));
        Assert.False(Shown(List.txtName) || Shown(List.txtSubmit) || Shown(List.animBtnSubmit) || Shown(List.animBtnChange));
        // Both buttons report "not pressable", counted as two regex matches in the one output.
        Assert.Equal(2, Regex.Matches(Scene.Run("click MissionRequireListBox2DUI.btnSubmit", "click MissionRequireListBox2DUI.btnChange"), "not pressable").Count);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RequireListSwapCostsGemsAndIsRefusedWithoutThem(bool paid)
    {
        Scene.Open();
        // The unpaid case spends all gems first, so the baseline below is read after that.
        if (!paid) Scene.Run("call StaticHelper UserProfileValue_UseGem " + (long)Gems);
        double gems = Gems;
        Scene.Run("click ShopBar2DUI.btnRequireList", "wait 1", "click MissionRequireListBox2DUI.btnChange", "wait 1");
        Assert.Equal(paid, (int)House.getMissionID() != 0);
        Assert.Equal(paid ? gems - GameData_MissionData.PASS_MISSION_RES_COUNT : gems, Gems);
        // The no-gems box shows exactly when the swap was refused.
        Assert.Equal(!paid, NoGemsShown());
    }

    [Fact]
    public void QuestActionsAdvanceTheListAndTheGiftPaysOnce()
    {
        Scene.Open();
        // Logging this action while the house quest is unfinished leaves quest 1 at 0. Logging it
        // again after the second house finishes quest 1.
        MissionListController.Instance().LogAction(6011, 10L);
        Assert.Equal(0, StaticHelper.GetMission(1).getCount1());
        BuildSecondHouse();
        // the second house finishes the house quest: the badge counts it at once
        MissionList2DUI bar = MainGame2DUI.Instance().GetMissionBar();
        Assert.True(StaticHelper.GetMission(0).getFinish());
        Assert.True(Shown(bar.txtFinishCount));
        Assert.Equal("1", bar.txtFinishCount.GetText());
        MissionListController.Instance().LogAction(6011, 10L);
        Assert.True(StaticHelper.GetMission(1).getFinish());
        Assert.Equal("2", bar.txtFinishCount.GetText());
        Assert.True(bar.tranFinishIcon.gameObject.activeSelf);
        Scene.Run("click MissionList2DUI.btnMission", "wait 1");
        // The row named "0" holds quest 0's gift button.
        Button gift = bar.rowObjs.Find(row => row.name == "0").GetComponent<Button>();
        Assert.True(gift.enabled);
        double coins = Coins;
        gift.onClick.Invoke();
        // The second invoke pays nothing: coins rise by 200 once, the gift is marked as taken, and
        // the badge drops from 2 to 1.
        gift.onClick.Invoke();
        Assert.Equal(coins + 200, Coins);
        Assert.True(StaticHelper.GetMission(0).getGeted());
        Assert.Equal("1", bar.txtFinishCount.GetText());
    }

    [Fact]
    public void QuestGiftIsRefusedBeforeTheQuestIsFinished()
    {
        Scene.Open();
        Scene.Run("click MissionList2DUI.btnMission", "wait 1");
        MissionList2DUI bar = MainGame2DUI.Instance().GetMissionBar();
        Assert.False(Shown(bar.txtFinishCount));
        Button gift = bar.rowObjs.Find(row => row.name == "0").GetComponent<Button>();
        // Before the second house the row reads "House 1/2" and its button is disabled.
        Assert.Contains("House 1/2", gift.GetComponent<MainFont>().GetText());
        Assert.False(gift.enabled);
        double coins = Coins;
        // The click is invoked directly despite the disabled button, and still no coins are paid
        // and the gift stays untaken.
        gift.onClick.Invoke();
        Assert.Equal(coins, Coins);
        Assert.False(StaticHelper.GetMission(0).getGeted());
    }
}
