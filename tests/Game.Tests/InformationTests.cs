/*
 * Tests the main information window and its island, building, villager, store and technology tabs.
 * Also covers buying storage space, the error message box, the touch message and the floating
 * tips. Each test opens the scene and drives it with Scene.Run clicks and waits. It then reads
 * fields directly from the UI objects reached through MainGame2DUI.Instance(). Infor and Text are
 * shorthands for the information box and the GameText singleton. Expected strings are mostly built
 * from GameText entries and StaticHelper counts, and Errors comes from Scene through the static
 * import.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class InformationTests
{
    private static MainInforBox2DUI Infor()
    {
        return MainGame2DUI.Instance().GetMainInforBox();
    }

    private static GameText Text()
    {
        return GameText.getInstance();
    }

    [Fact]
    public void MainInformationWindowShowsTheIslandAndEachTab()
    {
        Scene.Open();
        // While the window is closed, its building tab cannot be pressed. Scene.Run reports this
        // in its output instead of throwing.
        Assert.Contains("not pressable", Scene.Run("click MainInforBox2DUI.btnBuilding"));
        // during a House's construction, which neither tab counts
        Scene.Run("click ShopBar2DUI.btnShop", "call BuyBuildingBox2DUI SelectBuilding 3", "click BuyBuildingBox2DUI.btnBuy");
        // The one-second wait lets the window finish opening before its state is read.
        Scene.Run("click ActorInforBar2DUI.btnMainInfor", "wait 1");
        MainInforBox2DUI infor = Infor();
        Assert.True(infor.IsShow());
        Assert.True(infor.IsShow_IslandInforPage());
        // Exactly one page box is active on opening: the island page.
        Assert.Single(infor.pageBoxs, p => p.gameObject.activeSelf);
        // The level text is GameText other-entry 0 followed by the level number 1.
        Assert.Equal(Text().GetOther(0) + 1, infor.actorInforList.txtLevel.GetText());
        Assert.Equal(Text().GetOther(15) + " : " + StaticHelper.GetBuildingCount(), infor.actorInforList.txtBuilding.GetText());

        Scene.Run("click MainInforBox2DUI.btnBuilding", "wait 1");
        Assert.False(infor.IsShow_IslandInforPage());
        // The building list starts with four boxes. The scrolling test relies on the same starting
        // count.
        Assert.Equal(4, infor.buildingList.buildingBoxObjs.Count);
        Assert.Equal(Text().GetOther(15) + " : " + StaticHelper.GetBuildingCount(), infor.buildingList.txtBuldingCount.GetText());
        Assert.Equal(Text().GetOther(0) + 1, infor.buildingList.buildingBoxObjs[0].txtLevel.GetText());

        Scene.Run("click MainInforBox2DUI.btnActor", "wait 1");
        Assert.Equal(Text().GetOther(1) + " : " + ActorController.Instance().GetActorCount(), infor.actorList.txtActorCount.GetText());
        // The villager list starts with at most four boxes, or fewer when there are fewer
        // villagers.
        Assert.Equal(Mathf.Min(4, ActorController.Instance().GetActorCount()), infor.actorList.actorBoxObjs.Count);

        Scene.Run("click MainInforBox2DUI.btnStore", "wait 1");
        // The store tab lists exactly two rows, Coins then Gems. The coin count is the new-player
        // amount less the 100 coins spent on the House bought above.
        Assert.Equal(new[] { StaticHelper.GetResTypeName((int)ResourceType.Coins), StaticHelper.GetResTypeName((int)ResourceType.Gems) }, infor.storeList.itemObjs.Select(r => r.txtName.GetText()));
        Assert.Equal((GameData_Default.NEWPLAYER_COIN - 100).ToString(), infor.storeList.itemObjs[0].txtCount.GetText());

        Scene.Run("click MainInforBox2DUI.btnTech", "wait 1");
        // The first technology row is a level row reading level 2. At least one row elsewhere in
        // the table is a building row.
        Assert.Equal(Text().GetOther(3) + " 2", infor.technologyTable.rowObjs[0].GetComponent<TechnologyLevelRowObj>().txtLevel.GetText());
        Assert.Contains(infor.technologyTable.rowObjs, r => r.GetComponent<TechnologyBuildingRowObj>() != null);

        Scene.Run("click MainInforBox2DUI.btnClose");
        Assert.False(infor.IsShow());
    }

    // Four boxes at first, one more each time the list is swiped past the next.
    [Fact]
    public void VillagerAndBuildingListsGrowAsTheyAreScrolled()
    {
        Scene.Open();
        // Places a House on floor boxes 1 and 3 and refreshes each box, so both lists have more
        // entries than the four shown at first.
        foreach (int box in new[] { 1, 3 }) Scene.Run("call StaticHelper NewBuilding " + box + " _3_MAIN_0_HOUSE_0_0 False", "call FloorBox" + box + " UpdateFloorBox False");
        Scene.Run("wait 5", "click ActorInforBar2DUI.btnMainInfor", "click MainInforBox2DUI.btnActor", "wait 1");
        MainInforBox2DUI infor = Infor();
        Assert.Equal(4, infor.actorList.actorBoxObjs.Count);
        // Each 300-unit swipe to the left adds one box, so two swipes take the list from 4 to 6.
        Scene.Run("drag ShowActorBox2DUI.scrollRect -300 0", "drag ShowActorBox2DUI.scrollRect -300 0");
        Assert.Equal(6, infor.actorList.actorBoxObjs.Count);
        Scene.Run("click MainInforBox2DUI.btnBuilding", "wait 1", "drag ShowBuildingBox2DUI.scrollRect -300 0", "drag ShowBuildingBox2DUI.scrollRect -300 0");
        Assert.Equal(6, infor.buildingList.buildingBoxObjs.Count);
        // This expected text is a literal, so it depends on the English text table.
        Assert.Equal("Buildings : 6", infor.buildingList.txtBuldingCount.GetText());
    }

    [Fact]
    public void BuyingStorageSpendsGemsAndAddsSpace()
    {
        Scene.Open();
        long size = StaticHelper.GetStorageSize();
        // Buying from the storage box switches the information window to its STORE page.
        Scene.Run("click ActorInforBar2DUI.btnStorage", "click ShowStorageBox2DUI.btnBuyStorage");
        Assert.Equal(MainInforBox2DUI.PageState.STORE, Infor().GetPageState());
        // Gems drop by the storage gem price and storage grows by the bought space. Both the store
        // bar and the store tab then read 0 over the new size.
        Assert.Equal(GameData_Default.NEWPLAYER_GEM - GameData_Default.STARAGE_BUY_STORE_GEM_COUNT, (int)StaticHelper.GetUserProfile().getUserDiamond());
        Assert.Equal(size + GameData_Default.STARAGE_BUY_STORE_SPACE_COUNT, StaticHelper.GetStorageSize());
        Assert.Equal("0/" + StaticHelper.GetStorageSize(), MainGame2DUI.Instance().GetStoreBar().txtCount.GetText());
        Assert.Equal("Storage : 0/" + StaticHelper.GetStorageSize(), Infor().storeList.txtCount.GetText());
    }

    [Fact]
    public void BuyingStorageWithoutTheGemsIsRefused()
    {
        Scene.Open();
        long size = StaticHelper.GetStorageSize();
        // Spends all but one gem, which is too few for the purchase. Exactly one error row,
        // message 43, is expected and storage must not change.
        StaticHelper.UserProfileValue_UseGem(GameData_Default.NEWPLAYER_GEM - 1);
        Scene.Run("click ActorInforBar2DUI.btnStorage", "click ShowStorageBox2DUI.btnBuyStorage");
        Assert.Equal(1, (int)StaticHelper.GetUserProfile().getUserDiamond());
        Assert.Equal(size, StaticHelper.GetStorageSize());
        Assert.Equal(new[] { Text().GetMessage(43) }, Errors());
    }

    [Theory]
    [InlineData("btnYes", "yes")]
    [InlineData("btnClose", "close")]
    public void ErrorBoxSplitsRowsShowsTheIconAndCallsBack(string button, string expected)
    {
        Scene.Open();
        string called = "";
        Sprite icon = IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins);
        // "[NEWLINE]" splits the message into two rows. Each callback appends its own word, so
        // `called` shows exactly which one ran. For example, btnClose must give "close", not "no".
        MainGame2DUI.Instance().ShowErrorMsgBox("One[NEWLINE]Two", icon, () => called += "yes", () => called += "no", () => called += "close");
        ErrorMsgBox box = MainGame2DUI.Instance().errorMsgBox;
        Assert.Equal(new[] { "One", "Two" }, Errors());
        Assert.True(box.imgIcon.enabled);
        Assert.Same(icon, box.imgIcon.sprite);
        Scene.Run("click ErrorMsgBox." + button, "wait 1");
        Assert.Equal(expected, called);
        Assert.False(box.tranSelf.gameObject.activeSelf);
        // Once the box is hidden, its yes button is no longer pressable.
        Assert.Contains("not pressable", Scene.Run("click ErrorMsgBox.btnYes"));
    }

    [Fact]
    public void ErrorBoxWithoutASpriteHidesTheIconAndNoCoinSaysCoins()
    {
        Scene.Open();
        MainGame2DUI.Instance().ShowErrorMsgBox("Plain");
        Assert.False(MainGame2DUI.Instance().errorMsgBox.imgIcon.enabled);
        // ShowNoCoin, run from the menu, shows message 44 and the big Coins icon.
        Scene.Run("menu ErrorMsgBox \"ShowNoCoin\"");
        Assert.Equal(new[] { Text().GetMessage(44) }, Errors());
        Assert.Equal(IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins).name, MainGame2DUI.Instance().errorMsgBox.imgIcon.sprite.name);
    }

    [Fact]
    public void TouchMessageShowsAtTheTouchPointAndHides()
    {
        Scene.Open();
        TouchMessageBox box = MainGame2DUI.Instance().GetTouchMsgBox();
        Sprite icon = IconLoader.GetResourceTypeIcon(ResourceType.Gems);
        // The mouse position is assigned directly, and the message's child transform must land
        // exactly on it.
        Input.mousePosition = new Vector3(120, 340, 0);
        MainGame2DUI.Instance().ShowTouchMsgBox(true, "Gems", icon);
        Assert.True(box.IsShow());
        Assert.Equal("Gems", box.txtMsg.GetText());
        Assert.Equal(Input.mousePosition, box.tranChild.position);
        Assert.Same(icon, box.imgIcon.sprite);
        // A message with no icon hides the icon's container, tranImg. HoldALL then hides the whole
        // box.
        MainGame2DUI.Instance().ShowTouchMsgBox(true, "No icon");
        Assert.False(box.tranImg.gameObject.activeSelf);
        MainGame2DUI.Instance().HoldALL();
        Assert.False(box.IsShow());
    }

    [Fact]
    public void TipRisesWithTheErrorSoundAndGoes()
    {
        Scene.Open();
        TouchMessageBox box = MainGame2DUI.Instance().GetTouchMsgBox();
        Input.mousePosition = new Vector3(50, 60, 0);
        // A plain tip and an item tip are added in that order. The plain tip hides its icon, and
        // the Coins item tip shows one.
        MainGame2DUI.Instance().AddTilpBox(null, "Not enough items yet!");
        MainGame2DUI.Instance().AddTilpItemBox(null, "+5", (int)ResourceType.Coins);
        TilpObj[] tips = box.tranTilpLayer.GetComponentsInChildren<TilpObj>();
        Assert.Equal(new[] { "Not enough items yet!", "+5" }, tips.Select(t => t.txtMsg.GetText()));
        Assert.Equal(Input.mousePosition, tips[0].transform.position);
        Assert.False(tips[0].imgIcon.gameObject.activeSelf);
        Assert.True(tips[1].imgIcon.gameObject.activeSelf);
        // Adding a tip plays the error clip on the sound controller's SFX source.
        Assert.Equal("Sound/SFX/Error", SoundController.Instance().audioSFX.clip.name);
        Scene.Run("wait 2");
        // Two seconds later every tip has been removed from the tip layer.
        Assert.Empty(box.tranTilpLayer.GetComponentsInChildren<TilpObj>());
    }
}
