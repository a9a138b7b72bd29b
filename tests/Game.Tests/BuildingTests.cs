/*
 * Tests the island: buying, building, working, moving, flipping and unlocking floor boxes, plus
 * villagers walking and farm pets. Each test starts with Scene.Open and acts either through
 * Scene.Run script lines or through Touch, which calls a world object's RayCastCall pointer
 * handlers directly. Until advances game time in 0.1 s steps for outcomes that take an uncertain
 * time. Assertions read the FloorController boxes, the popup singletons, StaticHelper's stored
 * profile, and the Errors and tip texts. Messages are compared against GameText lookups by id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Scene;

public class BuildingTests
{
    private static FloorBox Box(int id)
    {
        return FloorController.Instance().GetFloorBox(id);
    }

    private static GameText Text()
    {
        return GameText.getInstance();
    }

    // A tap on a world object: pointer down and up on its RayCastCall.
    private static void Touch(Component target)
    {
        // Pointer down and up arrive with no game time between them, so the target sees a short
        // tap. The long-press test instead waits after OnPointerDown alone.
        PointerEventData data = new PointerEventData(null);
        RayCastCall ray = target.GetComponent<RayCastCall>();
        ray.OnPointerDown(data);
        ray.OnPointerUp(data);
    }

    // Runs the game in short steps until the condition holds or the seconds run out.
    private static bool Until(System.Func<bool> done, float seconds)
    {
        // Checks the condition before each 0.1 s step, so a condition already true costs no time.
        // Twenty seconds allow about 200 steps, and the final call reports whether the condition
        // held at the end.
        for (float t = 0f; t < seconds && !done(); t += 0.1f) Scene.Run("wait 0.1");
        return done();
    }

    private static void BuyHouseOnBox1()
    {
        // Touching box 1's empty floor opens the buy box. Building 3 is the house, bought with no
        // wait, so construction has only just started.
        Touch(Box(1).GetFloor());
        Scene.Run("call BuyBuildingBox2DUI SelectBuilding 3", "click BuyBuildingBox2DUI.btnBuy");
    }

    [Fact]
    public void BuyingABuildingListsTheLevelsBuildingsSpendsThePriceAndStartsConstruction()
    {
        Scene.Open();
        // Before any floor is chosen, the buy button is not pressable.
        Assert.Contains("not pressable", Scene.Run("click BuyBuildingBox2DUI.btnBuy"));
        Touch(Box(1).GetFloor());
        BuyBuildingBox2DUI buy = MainGame2DUI.Instance().GetMainBuildingBox().GetBuyBuildingBox();
        Assert.Equal(new[] { 3, 5, 6 }, buy.buildingIDs);
        Scene.Run("call BuyBuildingBox2DUI SelectBuilding 3", "click BuyBuildingBox2DUI.btnBuy", "wait 2");
        // Coins go from the starting 500 to 400, so the house costs 100.
        Assert.Equal(400, (double)StaticHelper.GetUserProfile().getUserCoins());
        Assert.True(Box(1).IsBuilding());
        Assert.Equal(Building.BuildingType._3_MAIN_0_HOUSE_0_0, Box(1).GetBuildingType());
        Assert.Contains(ActorController.Instance().actors, a => a.GetWorker().workFloorBoxID == 1 && a.GetWorker().workingType == ActorWorker.WorkingType.Build_Building);
    }

    /// <summary>
    /// Each row spends all but 5 of the resource the price needs. A level 1 house fails with
    /// message 44, the one shown for too few coins when unlocking land. Building 15 at level 3
    /// fails with message 43, the one shown with no gems.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 1, 44)]
    [InlineData(3, 15, 2, 43)]
    public void BuyingWithoutTheCoinsOrGemsShowsTheErrorAndSpendsNothing(int level, int building, int resType, int message)
    {
        Scene.Open();
        StaticHelper.GetUserProfile().setUserFloorLevel(level);
        StaticHelper.UseResourceType(resType, (long)StaticHelper.GetResourceTypeCount(resType) - 5);
        Touch(Box(1).GetFloor());
        Scene.Run("call BuyBuildingBox2DUI SelectBuilding " + building, "click BuyBuildingBox2DUI.btnBuy");
        Assert.Equal(new[] { Text().GetMessage(message) }, Errors());
        Assert.Equal(5, StaticHelper.GetResourceTypeCount(resType));
        Assert.False(Box(1).IsBuilding());
    }

    [Fact]
    public void BuyingMoreThanTheIslandLevelAllowsIsRefused()
    {
        Scene.Open();
        Touch(Box(1).GetFloor());
        // Building 6 is in the offered list yet refused, with message 28 as a tip, and the 500
        // coins stay.
        Scene.Run("call BuyBuildingBox2DUI SelectBuilding 6", "click BuyBuildingBox2DUI.btnBuy");
        Assert.Equal(Text().GetMessage(28), Object.FindObjectOfType<TilpObj>().txtMsg.GetText());
        Assert.Equal(500, (double)StaticHelper.GetUserProfile().getUserCoins());
        Assert.True(Box(1).IsNullBuilding());
    }

    [Fact]
    public void ConstructionBoxShowsTheSpeedUpCostAndPayingFinishesTheBuilding()
    {
        Scene.Open();
        BuyHouseOnBox1();
        Touch(Box(1).GetFloor());
        BuildBox2DUI build = MainGame2DUI.Instance().GetPopupFuncationBox().GetBuildBox();
        // The speed-up price starts at 1 gem, and the mission submit button cannot be pressed from
        // here.
        Assert.Equal("1", build.resVal.txtValue.GetText());
        Assert.Contains("not pressable", Scene.Run("click MissionUpGradeBox.btnSubmit"));
        Scene.Run("wait 5");
        // After 5 s under a minute is left, so the time reads 00:00: and the progress is past 0%.
        Assert.StartsWith(Text().GetOther(5) + " : 00:00:", build.txtTime.GetText());
        Assert.NotEqual("0%", build.txtPercent.GetText());
        Scene.Run("click BuildBox2DUI.btnStart");
        // Paying the 1-gem speed-up leaves 19 gems, finishes the house and closes the box.
        Assert.Equal(19, (double)StaticHelper.GetUserProfile().getUserDiamond());
        Assert.False(Box(1).IsBuilding());
        Assert.False(build.IsShow());
        // Once the house is finished, none of the build, speed-up, edit and level-up buttons is
        // pressable.
        Assert.Equal(4, Regex.Matches(Scene.Run("click BuildBox2DUI.btnStart", "click WorkingTimeBox.btnSpeedUp", "click PopupFuncationBox.btnEdit", "click PopupFuncationBox.btnLevelUp"), "not pressable").Count);
    }

    [Fact]
    public void ConstructionFinishesWhenItsTimerEndsAndNotWithoutGems()
    {
        Scene.Open();
        BuyHouseOnBox1();
        // With no gems the speed-up fails with message 43, and the house keeps building until its
        // timer ends within 40 s.
        StaticHelper.GetUserProfile().setUserDiamond(0);
        Touch(Box(1).GetFloor());
        Scene.Run("click BuildBox2DUI.btnStart");
        Assert.Equal(new[] { Text().GetMessage(43) }, Errors());
        Assert.True(Box(1).IsBuilding());
        Scene.Run("wait 40");
        Assert.False(Box(1).IsBuilding());
        Assert.True(Box(1).GetBuilding().gameObject.activeSelf);
        Assert.Equal("6/6", MainGame2DUI.Instance().actorInforBar.txtPeopleCount.GetText());
    }

    /// <summary>
    /// Box 0's lumber camp opens its working page with 0/20 exp. Box 2's house opens the mission
    /// page with 0/30.
    /// </summary>
    [Theory]
    [InlineData(0, PopupFuncationBox.PageState.WorkingTimeBox, "0/20")]
    [InlineData(2, PopupFuncationBox.PageState.MissionBox, "0/30")]
    public void TappingABuildingOpensItsPopupAndPanel(int box, PopupFuncationBox.PageState page, string exp)
    {
        Scene.Open();
        Touch(Box(box).GetBuilding());
        PopupFuncationBox popup = MainGame2DUI.Instance().GetPopupFuncationBox();
        Assert.True(popup.IsShow());
        Assert.Equal(page, popup.pageState);
        Assert.Equal(Text().GetBuilding((int)Box(box).GetBuildingType()), popup.txtName.GetText());
        // GetOther(0) + 1 appends the number 1 to the level label text.
        Assert.Equal(Text().GetOther(0) + 1, popup.txtLevel.GetText());
        Assert.Equal(exp, popup.txtExp.GetText());
        Assert.StartsWith(Text().GetOther(3) + " 1", popup.txtNextLevel.GetText());
        Assert.False(Shown(popup.txtNextLevel));
        Assert.Equal(3, Regex.Matches(Scene.Run("click PopupFuncationBox.btnEdit", "click PopupFuncationBox.btnUpGrade", "click PopupFuncationBox.btnWorking"), "not pressable").Count);
    }

    [Fact]
    public void WorkSendsAFreeWorkerAndFinishingDropsTheGoodsAndCreditsTheIncome()
    {
        Scene.Open();
        // Tapping the idle lumber camp starts work, and exactly one villager takes it, recorded as
        // working in box 0.
        Touch(Box(0).GetBuilding());
        Assert.True(Box(0).IsWorking());
        ActorObject worker = ActorController.Instance().actors.Single(a => a.GetWorker().workFloorBoxID == 0);
        Assert.Equal(0, (int)StaticHelper.GetActor(worker.GetID()).getWorkIn());
        Scene.Run("wait 2");
        Assert.Equal("1", MainGame2DUI.Instance().GetPopupFuncationBox().GetWorkingTimeBox().resVal.txtValue.GetText());
        // Income is read before the work ends. After 30 s a second tap collects it.
        long income = (long)Box(0).GetData().getInCome();
        Scene.Run("wait 30");
        Touch(Box(0).GetBuilding());
        Assert.False(Box(0).IsWorking());
        // Finished work drops 2 of item 6011 and the income in coins on the building, and adds the
        // income to the building's total. The villager's workIn becomes -1, and half a second
        // later it has no work.
        Assert.Contains(StaticHelper.GetBuildingItem(0).Values, i => (int)i.getItemID() == 6011 && i.getCount() == 2);
        Assert.Contains(StaticHelper.GetBuildingItem(0).Values, i => (int)i.getItemID() == (int)ResourceType.Coins && i.getCount() == income);
        Assert.Equal(income, (double)Box(0).GetData().getTotalInCome());
        Assert.Equal(-1, (int)StaticHelper.GetActor(worker.GetID()).getWorkIn());
        Scene.Run("wait 0.5");
        Assert.False(worker.GetWorker().HadWork());
    }

    /// <summary>
    /// One second into the work, 20 gems drop to 19 with the speed-up and the work ends. With 0
    /// gems nothing is paid, the work goes on and message 43 shows.
    /// </summary>
    [Theory]
    [InlineData(20, 19, true)]
    [InlineData(0, 0, false)]
    public void WorkSpeedUpCostsTheGemsForTheTimeLeft(int gems, int left, bool ended)
    {
        Scene.Open();
        StaticHelper.GetUserProfile().setUserDiamond(gems);
        Touch(Box(0).GetBuilding());
        Scene.Run("wait 1", "click WorkingTimeBox.btnSpeedUp");
        Assert.Equal(left, (double)StaticHelper.GetUserProfile().getUserDiamond());
        Assert.Equal(ended, Box(0).IsEndWorking());
        Assert.Equal(!ended, Errors().Contains(Text().GetMessage(43)));
    }

    [Fact]
    public void WorkWithoutItsInputsDoesNotStart()
    {
        Scene.Open();
        // A new chicken farm on box 6 lacks its work's inputs, so a tap shows message 28 as a tip
        // and queues no job.
        StaticHelper.NewBuilding(6, Building.BuildingType._7_FARM_1_CHICKENFARM_0_0, false);
        Box(6).UpdateFloorBox();
        Touch(Box(6).GetBuilding());
        Assert.False(Box(6).IsWorking());
        Assert.False(WorkerController.Instance().Contain(Box(6)));
        Assert.Equal(Text().GetMessage(28), Object.FindObjectOfType<TilpObj>().txtMsg.GetText());
    }

    [Fact]
    public void ActorsWalkAlongTheFoundPathsPlayTheirActionsAndSpeak()
    {
        Scene.Open();
        FloorController floor = FloorController.Instance();
        ActorObject actor = ActorController.Instance().GetActor(0);
        ActorMovePointer mover = actor.GetMover();
        mover.SetStartFloorBox(Box(0), true, true, true);
        mover.SetRealMoveToFloorBox(Box(4));
        // The path from box 0 to box 4 runs through every box between them. The mover's actions,
        // without the start box's own steps, visit boxes 1 to 4 in order.
        Assert.Equal(new List<int> { 0, 1, 2, 3, 4 }, floor.SearchWorldPath(0, 4, true));
        Assert.Equal(new[] { 1, 2, 3, 4 }, mover.moveActions.Select(m => m.floorBoxIndex).Where(b => b != 0).Distinct());
        Assert.Equal(ActorSpriteAnimation.ActionType.MOVE, actor.GetActorSpriter().GetAction());
        Assert.True(Until(() => mover.GetFloorBoxIndex() == 4, 20f));
        // no open way to box 10: the actor jumps there
        mover.SetRealMoveToFloorBox(Box(10));
        Assert.Equal(ActorSpriteAnimation.ActionType.JUMP, actor.GetActorSpriter().GetAction());
        Assert.True(Until(() => mover.GetFloorBoxIndex() == 10, 5f));
        // Within 30 s some actor shows its speech box, and on every actor the box and its icon
        // show together.
        Assert.True(Until(() => ActorController.Instance().actors.Any(a => a.GetMover().TheBox.tranBox.gameObject.activeSelf), 30f));
        Assert.All(ActorController.Instance().actors, a => Assert.Equal(Shown(a.GetMover().TheBox.tranBox), Shown(a.GetMover().TheBox.sprIcon)));
        // Within 30 s some actor is hidden, and each actor's sprite shows exactly when IsShowActor
        // is true.
        Assert.True(Until(() => ActorController.Instance().actors.Any(a => !a.GetMover().IsShowActor()), 30f));
        Assert.All(ActorController.Instance().actors, a => Assert.Equal(a.GetMover().IsShowActor(), Shown(a.GetActorSpriter().sprActor)));
        // standing already on each box's point of the path, the walk still steps into the next box
        mover.SetStartFloorBox(Box(4), true, true, true);
        // The mover stands on box 4's point nearest box 3's first point, and the move starts
        // toward box 3's point nearest the mover.
        mover.GetTransform().position = Box(4).GetMovePointer().GetMovePoint(Box(4).GetMovePointer().GetNearPointID(Box(3).GetFirstPoint())).position;
        mover.SetRealMoveToFloorBox(Box(3), false, Box(3).GetMovePointer().GetNearPointID(mover.GetTransform()));
        Assert.True(Until(() => mover.GetFloorBoxIndex() == 3, 5f));
    }

    [Fact]
    public void LongPressOpensTheEditMenuToMoveAndFlipTheBuilding()
    {
        Scene.Open();
        // Pointer down with no up is a held press. After 0.3 s the drop timer shows, and after
        // another second the edit menu opens.
        Box(2).GetComponent<RayCastCall>().OnPointerDown(new PointerEventData(null));
        Scene.Run("wait 0.3");
        Assert.True(Box(2).tranDropTimer.gameObject.activeSelf);
        Scene.Run("wait 1");
        Assert.True(MainGame2DUI.Instance().GetMainBuildingBox().IsShowPage(MainBuildingBox2DUI.PageState.BUILDING_UP_DOWN));
        // Move mode and then a touch on box 1's floor carry the house from box 2 to box 1 and end
        // the mode.
        Scene.Run("click MainBuildingBox2DUI.btnMove");
        Assert.Equal(GameManager.State.MOVE_BUILDING, GameManager.Instance().GetState());
        Touch(Box(1).GetFloor());
        Assert.Equal(GameManager.State.NULL, GameManager.Instance().GetState());
        Assert.Equal(Building.BuildingType._3_MAIN_0_HOUSE_0_0, Box(1).GetBuildingType());
        Assert.True(Box(2).IsNullBuilding());
        float time = Time.time;
        // A 0.5 s tap advances game time by 0.5 s and is too short to open the edit menu. A 1.2 s
        // tap opens it.
        Scene.Run("tap FloorBox1 0.5");
        Assert.Equal(time + 0.5f, Time.time, 2);
        Assert.False(MainGame2DUI.Instance().GetMainBuildingBox().IsShowPage(MainBuildingBox2DUI.PageState.BUILDING_UP_DOWN));
        bool flipped = Box(1).IsFliped();
        Scene.Run("tap FloorBox1 1.2", "click MainBuildingBox2DUI.btnFlip");
        Assert.NotEqual(flipped, Box(1).IsFliped());
        // Flipping mirrors the building: local scale x becomes -1 after flipping an unflipped
        // building, and 1 after flipping a flipped one.
        Assert.Equal(flipped ? 1f : -1f, Box(1).GetBuilding().transform.localScale.x);
        // an idle building's working box, from the menu's back page: no speed-up, so no gem price
        Scene.Run("tap FloorBox0 1.2", "click MainBuildingBox2DUI.btnBack", "click MainBuildingBox2DUI.btnWorking", "wait 1");
        Assert.True(MainGame2DUI.Instance().GetPopupFuncationBox().IsShow());
        Assert.False(Shown(MainGame2DUI.Instance().GetPopupFuncationBox().GetWorkingTimeBox().resVal));
    }

    [Fact]
    public void AWorkingBuildingNeitherOpensTheEditMenuNorTakesAMovedBuilding()
    {
        Scene.Open();
        // While the lumber camp works, a long press opens no edit menu, and a building moved from
        // box 2 is not dropped onto it.
        Touch(Box(0).GetBuilding());
        Scene.Run("tap FloorBox0 1.2");
        Assert.False(MainGame2DUI.Instance().GetMainBuildingBox().IsShow());
        Assert.Contains("not pressable", Scene.Run("click MainBuildingBox2DUI.btnFlip"));
        FloorController.Instance().SetMoveFloorBox(Box(2));
        Touch(Box(0).GetFloor());
        Assert.Equal(GameManager.State.NULL, GameManager.Instance().GetState());
        Assert.Equal(Building.BuildingType._5_TREE_0_LUMBERCAMP_0_0, Box(0).GetBuildingType());
        Assert.Equal(Building.BuildingType._3_MAIN_0_HOUSE_0_0, Box(2).GetBuildingType());
    }

    /// <summary>
    /// Box 10's land costs the whole 500 coins. With 500 it unlocks, box 15 behind it shows and 0
    /// coins are left. With 100 it stays locked, keeps the coins and shows message 44.
    /// </summary>
    [Theory]
    [InlineData(500, false)]
    [InlineData(100, true)]
    public void UnlockingAFloorBoxCostsCoinsAndShowsTheBoxesBehindIt(int coins, bool locked)
    {
        Scene.Open();
        StaticHelper.GetUserProfile().setUserCoins(coins);
        Touch(Box(10).GetFloor());
        Scene.Run("click ExpandBox2DUI.btnExpand");
        Assert.Equal(locked, Box(10).IsLocked());
        Assert.Equal(!locked, Box(15).gameObject.activeSelf);
        Assert.Equal(locked ? 100 : 0, (double)StaticHelper.GetUserProfile().getUserCoins());
        Assert.Equal(locked, Errors().Contains(Text().GetMessage(44)));
    }

    [Fact]
    public void FloorTilesCarryTheirModelsAndAFarmPetWandersTheFarm()
    {
        Scene.Open();
        Assert.Equal(Floor.FloorType.Floor1, Box(6).GetFloor().GetFloorType());
        StaticHelper.NewBuilding(6, Building.BuildingType._7_FARM_1_CHICKENFARM_0_0, false);
        Box(6).UpdateFloorBox();
        FarmPet pet = Box(6).GetBuilding().GetComponentInChildren<FarmPet>(false);
        Assert.Same(Box(6), pet.floorBox);
        // The farm's pet belongs to box 6, and within 30 s it walks with every move step inside
        // box 6.
        Assert.True(Until(() => pet.IsMoving() && pet.moveActions.All(m => m.floorBoxIndex == 6), 30f));
    }

    // A pen with one walk point gives a move no path: the pet rests and chooses again instead of standing in its move.
    [Fact]
    public void AFarmPetWithoutAPathRests()
    {
        Scene.Open();
        StaticHelper.NewBuilding(6, Building.BuildingType._7_FARM_1_CHICKENFARM_0_0, false);
        Box(6).UpdateFloorBox();
        new GameObject("0").AddComponent<MovePoint>().transform.SetParent(Box(6).GetBuilding().GetMovePointer().transform, false);
        Scene.Run("call FarmPet SetAction MOVE");
        Assert.Equal(FarmPet.State.IDEL, Box(6).GetBuilding().GetComponentInChildren<FarmPet>(false).GetState());
    }

    [Fact]
    public void BuildingOneMonsterTakesOneFromTheNest()
    {
        Scene.Open();
        DataObject.UserFloorBox nest = StaticHelper.GetFloorBox(0);
        // The nest holds 3 monsters with a build time of now. BuildOneMonster on box 0 reports 1
        // and leaves 2.
        nest.setMonsterCount(3);
        nest.setBuildMonsterTime(MonkeyTimer.GetTimeYMDHMSLong());
        Assert.Contains("1", Scene.Run("call StaticHelper BuildOneMonster 0"));
        Assert.Equal(2, (int)nest.getMonsterCount());
    }

    [Fact]
    public void ABuildWithEveryVillagerBusyWaitsForAFreeWorkerThenFinishes()
    {
        Scene.Open();
        // The lumber camp and box 4 start working, taking villagers. The 100000 coins pay for
        // three houses, placed and refreshed one by one.
        Touch(Box(0).GetBuilding());
        Touch(Box(4).GetBuilding());
        string output = Scene.Run("call StaticHelper addUserProfileValue_Coin 100000");
        foreach (int id in new[] { 1, 3, 5 })
        {
            output += Scene.Run("call StaticHelper NewBuilding " + id + " _3_MAIN_0_HOUSE_0_0 True", "call FloorBox" + id + " UpdateFloorBox False");
        }
        Assert.DoesNotContain("error", output);
        // Box 5's build waits in the job list with no villager. After 20 s only box 1's build
        // timer has started.
        Assert.Contains(Box(5), WorkerController.Instance().jobs);
        Assert.DoesNotContain(ActorController.Instance().actors, a => a.GetWorker().workFloorBoxID == 5);
        Scene.Run("wait 20");
        Assert.True(Box(1).StartedBuildTimer());
        Assert.False(Box(5).StartedBuildTimer());
        // the first house's new villagers take the waiting build, the lumber camp and the wheat farm still at work
        Assert.True(Until(() => !Box(1).IsBuilding(), 30f));
        // Box 5's timer then starts within 10 s while both working buildings are still at work,
        // and 40 s later box 5 is built.
        Assert.True(Until(() => Box(5).StartedBuildTimer(), 10f));
        Assert.True(Box(0).IsWorking() && Box(4).IsWorking());
        Scene.Run("wait 40");
        Assert.False(Box(5).IsBuilding());
    }

    [Fact]
    public void MovingABuildingTakesItsDroppedItemsAlongAndTheyArePickedOnce()
    {
        Scene.Open();
        // Three of item 6011 are stored on box 2 and shown on screen before box 2 is moved to box
        // 1.
        StaticHelper.Building_AddItem(2, 6011, 3);
        MainGame2DUI.Instance().AddItemObjInScreen(Box(2), 6011, 3, false);
        FloorController.Instance().SetMoveFloorBox(Box(2));
        Touch(Box(1).GetFloor());
        // One tap on the item object picks up all three: box 1 keeps none and the user's count of
        // item 11 becomes 3.
        Scene.Run("tap GameObjItem", "wait 1");
        Assert.Empty(StaticHelper.GetBuildingItem(1));
        Assert.Equal(3, StaticHelper.GetUserItem(11));
    }
}
