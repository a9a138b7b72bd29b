/*
 * Checks a first start and what follows it: the new profile and HUD values, the save file and its
 * reload, a fallback when the save is damaged, the army count refilling over time, the battle
 * button by island level and the default-settings check. Each test opens a fresh data folder; the
 * save tests reopen that same folder. Setting reads the count of a numbered user setting.
 */
using System.IO;
using AssemblyCSharp;
using DataObject;
using Xunit;

public class StartTests
{
    private static UserProfile Profile { get { return StaticHelper.GetUserProfile(); } }

    private static long Setting(int key) { return Profile.getUserSettingMap()[key].getCount(); }

    [Fact]
    public void FirstStartCreatesProfileBuildsIslandAndSaves()
    {
        string data = Scene.Open();
        // The HUD dump after 3 s is kept for the label checks below.
        string shown = Scene.Run("wait 3", "show ActorInforBar2DUI");

        Assert.Equal(GameData_Default.NEWPLAYER_COIN, (double)Profile.getUserCoins());
        Assert.Equal(GameData_Default.NEWPLAYER_GEM, (double)Profile.getUserDiamond());
        Assert.StartsWith("ISLAND", StaticHelper.GetIslandName());
        Assert.True(Profile.getUserSettingMap().ContainsKey(1100)); // SettingMapper got OnReady
        Assert.Equal(GameData_Default.DefaultFBData.GetLength(0), FloorController.Instance().GetFloorBoxCount());
        Assert.NotEmpty(ActorController.Instance().actors);
        Assert.Equal(Profile.getUserActor().Count, ActorController.Instance().actors.Count);
        Assert.False(MainGame2DUI.Instance().IsShowMask());
        // The first start writes the savedGames file into the data folder.
        Assert.True(File.Exists(Path.Combine(data, "savedGames")));
        Assert.Contains("text \"" + StaticHelper.GetIslandName() + "\"", shown);
        Assert.Contains("text \"Lv.1\"", shown);
        Assert.Contains("label: text \"" + GameData_Default.NEWPLAYER_COIN + "\"", shown);
        Assert.Contains("label: text \"" + GameData_Default.NEWPLAYER_GEM + "\"", shown);
        ActorInforBar2DUI bar = MainGame2DUI.Instance().actorInforBar;
        Assert.Equal(Profile.getUserActor().Count + "/" + Profile.getUserActor().Count, bar.txtPeopleCount.GetText());
        Assert.Equal(StaticHelper.GetCivilCount().ToString(), bar.subInforBox.txtCivil.GetText());
        Assert.Equal("0/" + StaticHelper.GetMaxDefenceCount(), bar.subInforBox.txtDef.GetText());
        Assert.Equal("0/" + StaticHelper.GetStorageSize(), bar.storageBox.txtCount.GetText());
        Assert.Equal("0/" + StaticHelper.GetStorageSize(), MainGame2DUI.Instance().GetStoreBar().txtCount.GetText());

        // the HUD follows each change
        string refused = Scene.Run("call StaticHelper addUserProfileValue_Coin 250", "call StaticHelper addUserProfileValue_Gem 5",
            "call StaticHelper UserProfileValue_UseCoin 100", "call StaticHelper UserProfileValue_UseGem 1000",
            "call MainGame2DUI PlayResourceTypeEmitter 3 25 FloorBox2", "wait 2");
        // The 1000-gem spend is refused and prints False; coins go 500 + 250 − 100 = 650 and gems
        // 20 + 5 = 25.
        Assert.Contains("False", refused);
        Assert.Equal("650", MainCoinManager.GetInstance().coinLabel.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("25", MainDiamondManager.GetInstance().diamondLabel.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("650", bar.resLabCoin.label.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("25", bar.resLabDiamond.label.GetComponent<UnityEngine.UI.Text>().text);
        // The exp bar is half full, to three decimals, after the emitter call.
        Assert.Equal(0.5f, bar.imgExpBar.fillAmount, 3);
    }

    [Fact]
    public void ReloadBringsBackTheSavedProfile()
    {
        string data = Scene.Open();
        string name = StaticHelper.GetIslandName();
        // past the tutorial: during it the game keeps no save on quit
        Scene.Run("call StaticHelper SetTutorialFlag 3", "call StaticHelper addUserProfileValue_Coin 500", "quit");

        // Reopening the folder loads the save made at quit: 500 coins above a new player.
        Scene.Open(data);

        Assert.Equal(name, StaticHelper.GetIslandName());
        Assert.Equal(GameData_Default.NEWPLAYER_COIN + 500, (double)Profile.getUserCoins());
    }

    [Fact]
    public void DamagedSaveFallsBackToTheBackup()
    {
        string data = Scene.Open();
        string name = StaticHelper.GetIslandName();
        // Overwrites the main save with text that is no valid save; reopening must still restore
        // the same island name.
        File.WriteAllText(Path.Combine(data, "savedGames"), "damaged");

        Scene.Open(data);

        Assert.Equal(name, StaticHelper.GetIslandName());
    }

    [Fact]
    public void ArmyRefillsWithTimeUpToTheLimit()
    {
        Scene.Open();
        // Setting 1000 starts at 0 and reaches 1 after 301 s.
        Assert.Equal(0, Setting(1000));

        Scene.Run("wait 301");
        Assert.Equal(1, Setting(1000));

        // Moves setting 1010 an hour back and reruns ArmyBG Setup; the count then equals the army
        // limit.
        Profile.getUserSettingMap()[1010].setCount(StaticHelper.getTimeInJavaLong(UnbiasedTime.Instance.Now().AddHours(-1)));
        Scene.Run("call ArmyBG Setup");
        Assert.Equal(MelsatixFormula.GetInstance().GetArmyLimit(), Setting(1000));
    }

    [Theory]
    [InlineData(2, false, false)]
    [InlineData(3, true, false)]
    [InlineData(10, true, true)]
    public void BattleButtonFollowsIslandLevel(int level, bool shown, bool active)
    {
        Scene.Open();
        // Each 100000-exp call must raise exactly one level, so level − 1 calls reach the target
        // level, as the assert below checks.
        for (int i = 1; i < level; i++) Scene.Run("call StaticHelper addUserProfileValue_IslandExp 100000");
        // a tap on a war camp is no way in
        Scene.Run("call StaticHelper NewBuilding 1 _14_WAR_0_WARCAMP_0_0 False", "call FloorBox1 UpdateFloorBox False", "tap FloorBox1", "wait 1");
        // The tap on the war camp leaves the player in the main world.
        Assert.Equal(GameController.WorldArea.MainWorld, GameController.Instance().worldArea);
        Scene.Run("call SettingMapper OnReady");

        SettingMapper setting = SettingMapper.GetInstance();
        Assert.Equal(level, StaticHelper.GetIslandLevel());
        Assert.Equal(shown, setting.GoInBattleBtn.gameObject.activeSelf);
        // At level 3 the button shows but can't be pressed and its text shows; at level 10 it can
        // be pressed.
        if (shown) Assert.Equal(active, setting.GoInBattleBtn_btn.interactable);
        if (shown) Assert.Equal(!active, setting.GoInBattleBtn_txt.gameObject.activeSelf);
        Scene.Run("click SettingMapper.GoInBattleBtn_btn", "wait 1");
        // Only an active button moves the player to the adventure world.
        Assert.Equal(active ? GameController.WorldArea.AdventureWorld : GameController.WorldArea.MainWorld, GameController.Instance().worldArea);
    }

    [Fact]
    public void CheckMapCreatesTheDefaultSettingsOnce()
    {
        Scene.Open();
        int count = Profile.getUserSettingMap().Count;
        Assert.Equal(1, Setting(1100));
        // Setting 1100 is zeroed; CheckMap must neither add settings nor set it back to 1.
        Profile.getUserSettingMap()[1100].setCount(0);

        Scene.Run("call SettingMapper CheckMap");

        Assert.Equal(count, Profile.getUserSettingMap().Count);
        Assert.Equal(0, Setting(1100));
    }
}
