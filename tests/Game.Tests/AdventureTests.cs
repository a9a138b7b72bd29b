/*
 * Drives adventure mode end to end through the Scene harness. Each test starts with Scene.Open,
 * sets profile values through StaticHelper, then feeds Scene.Run script lines (call, click, wait,
 * tap). It then checks the UI singletons, the battle controller and the stored profile. TapBox,
 * EnterStage0 and WinStage0 build on one another: arms and the map, then stage 0's battle, then a
 * winning round. The wait lines let timed transitions finish before assertions read the state, and
 * Scene.Run's returned text is searched for "not pressable" to prove a button was refused.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Scene;

public class AdventureTests
{
    private static Adventure2DUI Ui() { return Adventure2DUI.Instance(); }
    private static AdventureBattleController Battle() { return AdventureBattleController.Instance(); }

    /// <summary>
    /// Sums the user's counts of four consecutive item types starting at _ARMS_SWORD_25, so it
    /// relies on the arm types being adjacent enum values. The free-items test expects the handout
    /// to total 4 here.
    /// </summary>
    private static long Arms() { return Enumerable.Range((int)Item.ItemType._ARMS_SWORD_25, 4).Sum(a => StaticHelper.GetUserItem(a)); }
    /// <summary>
    /// Reads the text of every TilpObj in the scene, so a test can look for one tip message without
    /// knowing how many tips are up.
    /// </summary>
    private static string[] Tips() { return Object.FindObjectsOfType<TilpObj>().Select(t => t.txtMsg.GetText()).ToArray(); }
    /// <summary>
    /// Puts all TheBtn clicks into one Scene.Run and appends the given wait line, so "wait 0"
    /// checks the state right after the last press with no extra wait.
    /// </summary>
    private static void Tutor(int presses, string wait) { Scene.Run(Enumerable.Repeat("click MelsatixTutorScript.TheBtn", presses).Append(wait).ToArray()); }

    // Explores with that many swords and taps a map box.
    private static void TapBox(int box, int swords)
    {
        // The profile key of an item is the ResourceType.Item value plus the item type.
        // TapBox(box, 0) adds no swords, which the empty and locked box cases use.
        StaticHelper.addUserProfileValue_Item((int)ResourceType.Item + (int)Item.ItemType._ARMS_SWORD_25, swords);
        Scene.Run("call GameController SetWorldArea AdventureWorld", "wait 1");
        // Calls the box's Clicked handler directly with the FLOOR caller, after the one-second
        // wait has let the world switch finish.
        AdventureFloorController.Instance().GetFloorBox(box).Clicked(RayCastCall.Caller.FLOOR);
    }

    /// <summary>
    /// Box 3 holds stage 0, and two swords meet its two-weapon minimum, as the info and
    /// too-few-arms tests check. The two-second wait covers the move into the battle room.
    /// </summary>
    private static void EnterStage0() { TapBox(3, 2); Scene.Run("click AdventureInforBox2DUI.btnPlay", "wait 2"); }
    /// <summary>
    /// Plays round 1 with true, which the win tests expect to end stage 0 in victory. The
    /// three-second wait lets the end box appear.
    /// </summary>
    private static void WinStage0() { EnterStage0(); Scene.Run("call AdventureGamePlay2DUI PlayRound 1 true", "wait 3"); }

    [Fact]
    public void WorldSwitchShowsTheAreaItsPanelsAndCamera()
    {
        Scene.Open();
        // Level 10 is set before CheckBattleBtn runs, and the end of the test expects the
        // go-in-battle button shown again on the island.
        StaticHelper.GetUserProfile().setUserFloorLevel(10);
        Camera camera = CameraMove.Instance().GetComponent<Camera>();
        Scene.Run("call SettingMapper CheckBattleBtn", "call GameController SetWorldArea AdventureWorld", "wait 1");
        Assert.True(Shown(AdventureFloorController.Instance().tranFloorLayer));
        Assert.False(Shown(FloorController.Instance().tranFloorLayer));
        Assert.True(Shown(Ui().GetAdventureGamePlay().tranSelf));
        // Each area sets its own camera size and background. The map uses maxOrthographicSize and
        // colorBGs[2], the battle room uses defineOrthographicSize and colorBGs[3], and the main
        // world uses colorBGs[1].
        Assert.Equal(CameraMove.Instance().maxOrthographicSize, camera.orthographicSize);
        Assert.Equal(Battle().colorBGs[2], Battle().spriteBG.color);
        // the island's HUD, the battle button with it, is hidden on the map and in a battle
        Assert.Equal(2, Regex.Matches(Scene.Run("click ShopBar2DUI.btnShop", "click SettingMapper.GoInBattleBtn_btn"), "not pressable").Count);
        Scene.Run("call GameController SetWorldArea BattleRoom", "wait 1");
        Assert.Contains("not pressable", Scene.Run("click SettingMapper.GoInBattleBtn_btn"));
        Assert.False(Shown(AdventureFloorController.Instance().tranFloorLayer));
        Assert.Equal(CameraMove.Instance().defineOrthographicSize, camera.orthographicSize);
        Assert.Equal(Battle().colorBGs[3], Battle().spriteBG.color);
        // Going to the map and pressing its back button must lead to MainWorld with the island's
        // panels and buttons restored.
        Scene.Run("call GameController SetWorldArea AdventureWorld", "click AdventureGamePlay2DUI.btnBack", "wait 1");
        Assert.Equal(GameController.WorldArea.MainWorld, GameController.Instance().worldArea);
        Assert.True(Shown(FloorController.Instance().tranFloorLayer));
        Assert.False(Shown(Ui().GetAdventureGamePlay().tranSelf));
        Assert.True(Shown(MainGame2DUI.Instance().GetShopBar().btnShop) && Shown(SettingMapper.GetInstance().GoInBattleBtn_btn));
        Assert.Equal(Battle().colorBGs[1], Battle().spriteBG.color);
    }

    [Fact]
    public void FreeItemsGiveFourArmsShownInTheGotBoxThenTheCountdownRuns()
    {
        Scene.Open();
        Scene.Run("call GameController SetWorldArea AdventureWorld", "wait 1", "click AdventureTopLeftButtonList.btnGetFreeItem", "wait 1.5");
        AdventureTopLeftButtonList top = Ui().GetAdventureTopButtonList();
        Assert.Equal(4, Arms());
        Assert.True(Shown(Ui().GetAdventureGetedItemBox().tranSelf));
        Assert.Equal(4, Ui().GetAdventureGetedItemBox().itemObjs.Sum(r => r.count));
        Assert.True(Shown(top.txtGetFreeTimer));
        // The countdown starts at four hours. After the 1.5 s wait it reads about 03:59:58, and
        // the prefix "03:59:5" accepts any second from 50 to 59.
        Assert.StartsWith("Time : 03:59:5", top.txtGetFreeTimer.GetText());
    }

    [Fact]
    public void FreeItemsBeforeTheTimeAddNothing()
    {
        Scene.Open();
        // Sets the free-adventure time before the click, so the claim falls inside the countdown:
        // no arms are added and the timer stays visible.
        StaticHelper.SetFreeAdventureTime();
        Scene.Run("call GameController SetWorldArea AdventureWorld", "wait 1", "click AdventureTopLeftButtonList.btnGetFreeItem", "wait 1");
        Assert.Equal(0, Arms());
        Assert.True(Shown(Ui().GetAdventureTopButtonList().txtGetFreeTimer));
    }

    [Fact]
    public void StageInfoShowsStarsAndRewardsAndPlayStartsTheBattle()
    {
        Scene.Open();
        // With two stars stored, the first two star images show and the second and third reward
        // rows are marked as got. Only the first reward, 2, is still open.
        StaticHelper.GetAdventure(0).setStar(2);
        TapBox(3, 2);
        AdventureInforBox2DUI infor = Ui().GetAdventureInforBox();
        Assert.True(infor.IsShowBox());
        Assert.Equal(0, infor.GetAdventureID());
        // The text must match exactly, including the \r\n between the two sentences.
        Assert.Equal("Bring 2 weapons to win this field.\r\nThe battle lasts 3 rounds.", infor.txtInfor.GetText());
        Assert.Equal(new[] { true, true, false }, infor.imgStars.Select(s => Shown(s)));
        Assert.Equal(new[] { "2", "200", "100" }, infor.inforList.Select(r => r.resReward.txtValue.GetText()));
        Assert.Equal(new[] { false, true, true }, infor.inforList.Select(r => Shown(r.tranGeted)));
        Scene.Run("click AdventureInforBox2DUI.btnPlay", "wait 2");
        Assert.False(infor.IsShowBox());
        Assert.Equal(GameController.WorldArea.BattleRoom, GameController.Instance().worldArea);
        Assert.True(Shown(Ui().GetAdventureGamePlay().tranBattleRoom));
        Assert.Equal("1/3", Ui().GetAdventureGamePlay().txtRound.GetText());
    }

    [Fact]
    public void PlayWithTooFewArmsGivesATipAndStaysOnTheMap()
    {
        Scene.Open();
        // One sword is one short of stage 0's two-weapon minimum, so play is refused with a tip
        // and the info box stays open.
        TapBox(3, 1);
        Scene.Run("click AdventureInforBox2DUI.btnPlay");
        Assert.Contains("You need at least 2 weapons to start this battle!", Tips());
        Assert.Equal(GameController.WorldArea.AdventureWorld, GameController.Instance().worldArea);
        Assert.True(Ui().GetAdventureInforBox().IsShowBox());
    }

    /// <summary>
    /// Box 0 has no stage. Box 1 is locked until stage 0 is won, as the won-battle test shows, so
    /// neither box opens the info box.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void BoxWithoutStageOrLockedOpensNoInfo(int box)
    {
        Scene.Open();
        TapBox(box, 0);
        Assert.False(Ui().GetAdventureInforBox().IsShowBox());
    }

    [Fact]
    public void WonBattleRecordsStarsUnlocksTheNextStageAndPays()
    {
        Scene.Open();
        double coins = StaticHelper.GetResourceTypeCount((int)ResourceType.Coins);
        double gems = StaticHelper.GetResourceTypeCount((int)ResourceType.Gems);
        EnterStage0();
        // Stage 0 lays every battle floor box with the Floor8 tile and sets two actors on each
        // side.
        Assert.All(Battle().floorBoxs, b => Assert.Equal("Floor8", b.floor.name));
        Assert.Equal(2, Battle().selfActor.Count);
        Assert.Equal(2, Battle().enemyActor.Count);
        // Pressing the sword spends one of the two arms and moves the battle to round 2. The
        // winning round that follows ends it.
        Scene.Run("click AdventureGamePlay2DUI.btnSword", "wait 1");
        Assert.Equal(1, Arms());
        Assert.Equal(2, Battle().GetRound());
        Scene.Run("call AdventureGamePlay2DUI PlayRound 1 true", "wait 3");
        AdventureEndGame2DUI end = Ui().GetAdventureEndGameBox();
        Assert.True(Shown(end.tranSelf));
        Assert.Equal("Victory!", end.txtTitle.GetText());
        // A win from no stars gives all three stars and unlocks stage 1, seen as box 1 unlocked on
        // the map after OK.
        Assert.Equal(3, (int)StaticHelper.GetAdventure(0).getStar());
        Assert.False(StaticHelper.IsLockedAdventure(1));
        // From no stars every reward row is paid: the 200 and 100 rows make the 300 coins, and 2
        // gems are added.
        Assert.Equal(coins + 300, StaticHelper.GetResourceTypeCount((int)ResourceType.Coins));
        Assert.Equal(gems + 2, StaticHelper.GetResourceTypeCount((int)ResourceType.Gems));
        Scene.Run("click AdventureEndGame2DUI.btnOK", "wait 1");
        Assert.Equal(GameController.WorldArea.AdventureWorld, GameController.Instance().worldArea);
        Assert.False(AdventureFloorController.Instance().GetFloorBox(1).IsLocked());
    }

    // A battle asked for no floor type gets a random one of the floors, never a type beyond them.
    [Fact]
    public void ABattleWithoutAFloorTypeGetsOneOfTheFloors()
    {
        Scene.Open();
        Scene.Run("call GameController SetWorldArea BattleRoom", "wait 1");
        // The floor type is drawn at random on each StartGame, so 200 starts make any pick beyond
        // the defined types very likely to show.
        for (int i = 0; i < 200; i++)
        {
            Battle().StartGame(3, 0, Floor.FloorType.FloorNULL, GameData_Actor.ActorType.BetaActor, 2);
            Assert.True(System.Enum.IsDefined(typeof(Floor.FloorType), Battle().floorType));
        }
    }

    [Fact]
    public void WinningAStarAgainPaysNothingMore()
    {
        Scene.Open();
        // The first win takes stage 0 to three stars. The second win adds to the win count but
        // pays no coins and lists no reward rows.
        WinStage0();
        Scene.Run("click AdventureEndGame2DUI.btnOK", "wait 1");
        double coins = StaticHelper.GetResourceTypeCount((int)ResourceType.Coins);
        WinStage0();
        Assert.Equal(coins, StaticHelper.GetResourceTypeCount((int)ResourceType.Coins));
        Assert.Equal(2, (int)StaticHelper.GetAdventure(0).getTotalWinedTime());
        Assert.Empty(Ui().GetAdventureEndGameBox().rewardObjs);
    }

    [Fact]
    public void FightsOutsideTheRoomOrWithoutThatArmAreRefusedAndGivingUpLoses()
    {
        Scene.Open();
        TapBox(3, 2);
        // On the map, outside the battle room, the sword button is refused, so both swords stay.
        Scene.Run("click AdventureGamePlay2DUI.btnSword", "wait 1");
        Assert.Equal(2, Arms());
        // Without shields the shield button shows a tip and the round stays at 1.
        Scene.Run("click AdventureInforBox2DUI.btnPlay", "wait 2", "click AdventureGamePlay2DUI.btnShield", "wait 1");
        Assert.Contains("Not enough items yet!", Tips());
        Assert.Equal(1, Battle().GetRound());
        // Leaving a battle with back ends it as a defeat: no stars, one loss recorded, stage 1
        // still locked and nothing paid.
        Scene.Run("click AdventureGamePlay2DUI.btnBack", "wait 1");
        Assert.Equal("Defeat", Ui().GetAdventureEndGameBox().txtTitle.GetText());
        Assert.Equal(0, (int)StaticHelper.GetAdventure(0).getStar());
        Assert.Equal(1, (int)StaticHelper.GetAdventure(0).getTotalLosedTime());
        Assert.True(StaticHelper.IsLockedAdventure(1));
        Assert.Empty(Ui().GetAdventureEndGameBox().rewardObjs);
    }

    [Fact]
    public void NewIslandTutorialStepsThroughItsMessagesAndIsNotShownAgain()
    {
        // Scene.Open returns the saved data. It is reopened after the tutorial to check that the
        // finished state is kept.
        string data = Scene.Open();
        ErrorMsgBox box = MainGame2DUI.Instance().errorMsgBox;
        Assert.Equal("Welcome to your island, Your Majesty!", box.tranMsgList.GetComponentInChildren<MsgRowObj>(false).txtMsg.GetText());
        Scene.Run("click ErrorMsgBox.btnYes", "wait 1");
        Assert.Equal(1, StaticHelper.GetTutorialFlag());
        // Three presses of Yes in all step through the messages and leave the flag at
        // LAST_TUTORIAL_FLAG.
        Scene.Run("click ErrorMsgBox.btnYes", "wait 1", "click ErrorMsgBox.btnYes", "wait 1");
        Assert.Equal(TutorialController.LAST_TUTORIAL_FLAG, StaticHelper.GetTutorialFlag());
        Scene.Open(data);
        // With the flag at its last value, StartTutorial(true) gives false and no message row is
        // added.
        Assert.False(TutorialController.Instance().StartTutorial(true));
        Assert.Empty(MainGame2DUI.Instance().errorMsgBox.tranMsgList.GetComponentsInChildren<MsgRowObj>());
    }

    [Fact]
    public void ExploreAndBattleTutorialAtIslandLevel10WinsTheFirstStage()
    {
        Scene.Open();
        StaticHelper.GetUserProfile().setUserFloorLevel(10);
        // Showing and closing the level-up box at island level 10 starts the explore tutorial. At
        // level 9 it stays off, as the last test checks.
        Scene.Run("call LevelUpBox2DUI Show True", "wait 1", "click LevelUpBox2DUI.btnClose", "wait 1");
        MelsatixTutorScript tutor = MelsatixTutorScript.GetInstance();
        Assert.True(tutor.gameObject.activeSelf);
        Assert.Equal("Welcome, explorer! Beyond the sea lie lands full of treasure.", tutor.theWord.text);
        // the go-in button moves the tutorial on as TheBtn does: the map opens at its step, TheBtn waits for it
        Scene.Run("click MelsatixTutorScript.GoInBtn", "wait 1");
        Assert.Equal(GameController.WorldArea.MainWorld, GameController.Instance().worldArea);
        Tutor(1, "wait 0");
        Assert.Contains("TheBtn is not pressable", Scene.Run("click MelsatixTutorScript.GoInBtn", "wait 0.1", "click MelsatixTutorScript.TheBtn", "wait 1"));
        Assert.Equal(GameController.WorldArea.AdventureWorld, GameController.Instance().worldArea);
        Assert.Equal("Each field holds a battle. Tap a field to look at it.", tutor.theWord.text);
        // Four presses with a two-second wait leave stage 0's info selected and its battle room
        // shown.
        Tutor(4, "wait 2");
        Assert.Equal(0, Ui().GetAdventureInforBox().GetAdventureID());
        Assert.True(Shown(Ui().GetAdventureGamePlay().tranBattleRoom));
        Tutor(1, "wait 1");
        Assert.Equal(1, Battle().GetSelfScore());
        // The next press hides the tutorial text. Three seconds later the battle has ended won,
        // with three stars and the tutorial finger shown.
        Tutor(1, "wait 0");
        Assert.False(Shown(tutor.theWord));
        Scene.Run("wait 3");
        Assert.True(Shown(Ui().GetAdventureEndGameBox().tranSelf));
        Assert.Equal(3, (int)StaticHelper.GetAdventure(0).getStar());
        Assert.True(Shown(tutor.TutorFinger.tranChild));
        Tutor(1, "wait 1");
        Assert.Equal(GameController.WorldArea.AdventureWorld, GameController.Instance().worldArea);
        // After one press brings back the map, five more presses close the tutorial object.
        Tutor(5, "wait 0");
        Assert.False(tutor.gameObject.activeSelf);
    }

    [Fact]
    public void LevelUpBelowLevel10StartsNoExploreTutorial()
    {
        Scene.Open();
        StaticHelper.GetUserProfile().setUserFloorLevel(9);
        Scene.Run("call LevelUpBox2DUI Show True", "wait 1", "click LevelUpBox2DUI.btnClose", "wait 1");
        Assert.False(MelsatixTutorScript.GetInstance().gameObject.activeSelf);
    }
}
