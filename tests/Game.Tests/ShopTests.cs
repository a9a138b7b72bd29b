/*
 * Covers paid packs, the first gift package, the review box and the bottom bars.
 * AppStore.AnswerPaid decides whether a purchase succeeds; Paid sets it only around one action and
 * clears it even if the action throws, so purchases are unpaid by default. StartAfterTutorial
 * confirms three message boxes after opening and returns the data folder, so a test can reopen it
 * and check what was saved. Other tests open a fresh scene to check the state before those boxes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class ShopTests
{
    private static string StartAfterTutorial()
    {
        string data = Scene.Open();
        Scene.Run("click ErrorMsgBox.btnYes", "wait 1", "click ErrorMsgBox.btnYes", "wait 1", "click ErrorMsgBox.btnYes", "wait 1");
        return data;
    }

    private static void Paid(System.Action buy)
    {
        AppStore.AnswerPaid = true;
        try { buy(); } finally { AppStore.AnswerPaid = false; }
    }

    private static string Message()
    {
        return MainGame2DUI.Instance().errorMsgBox.tranMsgList.GetComponentInChildren<MsgRowObj>(false).txtMsg.GetText();
    }

    [Theory]
    [InlineData("btnCoinPage", ResourceType.Coins, 1)]
    [InlineData("btnDiamondPage", ResourceType.Gems, 2)]
    public void PaidPackIsGrantedOnceAndSaved(string page, ResourceType type, int row)
    {
        string data = StartAfterTutorial();
        Scene.Run("click ActorInforBar2DUI." + page, "wait 1");
        ActorInforBar2DUI bar = MainGame2DUI.Instance().GetActorInforBox();
        List<BuyCoinButtonObj> rows = type == ResourceType.Coins ? bar.sellCoinBoxs : bar.sellDiamondBoxs;
        string[,] table = type == ResourceType.Coins ? GameData_CoinDiamond.SellCoin : GameData_CoinDiamond.SellDiamond;
        // One button row per table row; the table's first column is the pack amount, shown as "x"
        // plus that amount.
        Assert.Equal(table.GetLength(0), rows.Count);
        Assert.Equal("x" + table[row, 0], rows[row].txtCount.GetText());
        // Expected balance is the current count plus that row's amount from the table.
        double expected = StaticHelper.GetResourceTypeCount((int)type) + int.Parse(table[row, 0]);
        Paid(() => rows[row].btnBuy.onClick.Invoke());
        Assert.Equal(expected, StaticHelper.GetResourceTypeCount((int)type));
        // Reopening the same data folder shows the grant was saved.
        Scene.Open(data);
        Assert.Equal(expected, StaticHelper.GetResourceTypeCount((int)type));
    }

    [Fact]
    public void UnpaidPackGrantsNothingAndTellsThePlayer()
    {
        StartAfterTutorial();
        Scene.Run("click ActorInforBar2DUI.btnCoinPage", "wait 1", "click BuyCoinButtonObj.btnBuy", "wait 1");
        // An unpaid buy leaves the new-player coins and shows message 60.
        Assert.Equal(GameData_Default.NEWPLAYER_COIN, (int)StaticHelper.GetUserProfile().getUserCoins());
        Assert.Equal(GameText.getInstance().GetMessage(60), Message());
    }

    [Fact]
    public void FirstGiftPackageShowsAfterTheTutorialAndIsRecordedOnlyWhenPaid()
    {
        string data = Scene.Open();
        GiftPackageBox2DUI gift = MainGame2DUI.Instance().GetGiftPackageBox();
        Assert.False(Shown(gift.tranSelf));
        // Before the three boxes are confirmed the gift box is hidden and its buy button can't be
        // pressed.
        Assert.Contains("not pressable", Scene.Run("click GiftPackageBox2DUI.btnBuy"));
        Scene.Run("click ErrorMsgBox.btnYes", "wait 1", "click ErrorMsgBox.btnYes", "wait 1", "click ErrorMsgBox.btnYes", "wait 1");
        Assert.True(Shown(gift.tranSelf));

        // An unpaid buy records nothing and shows message 60; only the paid buy records package 0.
        Scene.Run("click GiftPackageBox2DUI.btnBuy", "wait 1");
        Assert.False(StaticHelper.IsBuyedGiftPackage(0));
        Assert.Equal(GameText.getInstance().GetMessage(60), Message());

        Paid(() => Scene.Run("click GiftPackageBox2DUI.btnBuy"));
        Assert.True(StaticHelper.IsBuyedGiftPackage(0));
        Assert.False(Shown(gift.tranSelf));
        Scene.Open(data);
        // After reopening, the bought package stays hidden.
        Assert.False(Shown(MainGame2DUI.Instance().GetGiftPackageBox().tranSelf));
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(2, true)]
    public void ReviewBoxShowsAfterALevelUpToAReviewLevel(int levelUps, bool shown)
    {
        StartAfterTutorial();
        // 50 island exp gives one level-up; the extra 100 gives a second, and only then is the
        // review box expected.
        Scene.Run("click GiftPackageBox2DUI.btnClose", "call StaticHelper addUserProfileValue_IslandExp 50");
        if (levelUps == 2) Scene.Run("call StaticHelper addUserProfileValue_IslandExp 100");
        Scene.Run("call MainGame2DUI ShowLevelUpBox true", "wait 1", "click LevelUpBox2DUI.btnClose", "wait 2");
        Assert.Equal(shown, Shown(MainGame2DUI.Instance().reviewBox.tranSelf));
    }

    [Fact]
    public void ReviewBoxOpensTheStore()
    {
        Scene.Open();
        // The Yes button can't be pressed until the box is shown; once shown, Yes logs OpenURL and
        // hides the box.
        Assert.Contains("not pressable", Scene.Run("click ReviewBox2DUI.btnYes"));
        string output = Scene.Run("call MainGame2DUI ShowReviewBox", "click ReviewBox2DUI.btnYes");
        Assert.Contains("OpenURL", output);
        Assert.False(Shown(MainGame2DUI.Instance().reviewBox.tranSelf));
    }

    [Fact]
    public void BottomBarsShowTheSoundBoxStorageBadgesAndHappiness()
    {
        StartAfterTutorial();
        MainGame2DUI main = MainGame2DUI.Instance();
        Scene.Run("click GiftPackageBox2DUI.btnClose", "click SettingBar2DUI.btnSetting");
        Assert.True(Shown(main.GetSettingBar().tranSoundBox));
        Assert.Contains("not pressable", Scene.Run("click SettingBar2DUI.btnClose", "click SettingBar2DUI.btnRanking"));
        Assert.False(Shown(main.GetSettingBar().tranSoundBox));

        // Two of each item 1 to 29: 58 stored across 29 rows.
        for (int item = 1; item <= 29; item++) StaticHelper.addUserProfileValue_Item(item, 2L);
        Scene.Run("call MainGame2DUI UpdateALLStoreUICountValue false", "click StoreBar2DUI.btnStore");
        Assert.Equal("58/" + StaticHelper.GetStorageSize(), main.GetStoreBar().txtCount.GetText());
        Assert.Equal(29, main.GetStoreBar().rowObjs.Count);

        Scene.Run("call MainGame2DUI UpdateMissionRequireList false", "call MainGame2DUI ShowLevelUpBox true");
        ShopBar2DUI shop = main.GetShopBar();
        Assert.True(Shown(shop.tranRequireIcon));
        Assert.NotEqual("0", shop.txtRequireCount.GetText());
        Assert.True(Shown(shop.tranNewBuildingIcon));
        Assert.Equal(main.GetMainBuildingBox().newBuildings.Count.ToString(), shop.txtNewBuildingCount.GetText());

        Scene.Run("wait 1");
        // The happy bar reads the civil count over the actor count.
        Assert.Equal(StaticHelper.GetCivilCount() + "/" + StaticHelper.GetUserProfile().getUserActor().Count, main.happyBar.txtHappy.GetText());
    }

    [Theory]
    [InlineData("SettingBar2DUI.btnSetting")]
    [InlineData("StoreBar2DUI.btnStore")]
    [InlineData("ShopBar2DUI.btnRequireList")]
    public void BottomBarsIgnorePressesWhileMovingABuilding(string button)
    {
        Scene.Open();
        // In the move-building state, pressing any of these buttons opens none of the three
        // panels.
        GameManager.Instance().SetState(GameManager.State.MOVE_BUILDING);
        Scene.Run("click " + button);
        Assert.False(Shown(MainGame2DUI.Instance().GetSettingBar().tranSoundBox));
        Assert.False(Shown(MainGame2DUI.Instance().GetStoreBar().tranSelectBox));
        Assert.False(MainGame2DUI.Instance().missionRequireBox.IsShow());
    }
}
