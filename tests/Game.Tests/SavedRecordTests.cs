using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataObject;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedRecordTests
{
    [Fact]
    public void UserAttributesSurviveSerializeAndDeserialize()
    {
        UserAttributes saved = new UserAttributes();
        saved.setTypeID(7);
        saved.setLevel(3);
        MemoryStream stream = new MemoryStream();
        saved.serialize(new BinaryWriter(stream));
        stream.Position = 0;
        UserAttributes loaded = new UserAttributes();
        loaded.deserialize(new BinaryReader(stream));
        Assert.Equal(7, (int)loaded.getTypeID());
        Assert.Equal(3, (int)loaded.getLevel());
    }

    private static byte[] Bytes(AbstractContent record)
    {
        MemoryStream stream = new MemoryStream();
        record.serialize(new BinaryWriter(stream));
        return stream.ToArray();
    }

    // Reads the record back with BinaryReader and BinaryReader2 and copies it: each writes the same bytes again.
    private static T RoundTrip<T>(T saved) where T : AbstractContent, new()
    {
        byte[] bytes = Bytes(saved);
        T read = new T();
        read.deserialize(new BinaryReader(new MemoryStream(bytes)));
        T read2 = new T();
        read2.deserialize(new BinaryReader2(new MemoryStream(bytes)));
        T copy = new T();
        copy.copyFrom(saved);
        Assert.Equal(bytes, Bytes(read));
        Assert.Equal(bytes, Bytes(read2));
        Assert.Equal(bytes, Bytes(copy));
        return read2;
    }

    private static UserItem Item(int id, long count)
    {
        UserItem item = new UserItem();
        item.setItemID(id);
        item.setCount(count);
        return item;
    }

    private static UserSetting Setting(int id, double value)
    {
        UserSetting setting = new UserSetting();
        setting.setItemId(id);
        setting.setItemValue(value);
        setting.setItemFinishTime(20250101L);
        return setting;
    }

    private static UserProfile FullProfile()
    {
        UserProfile profile = new UserProfile();
        profile.setUserDisplayName("ISLAND 島");
        profile.setUserCoins(1234.5);
        UserFloorBox box = new UserFloorBox();
        box.setBuildingID(5);
        box.setIsWorking(true);
        UserActor worker = new UserActor();
        worker.setActorID(9);
        box.getUserWorker().Add(0, worker);
        box.getUserItem().Add(6011, Item(6011, 2));
        profile.getUserFloorBox().Add(4, box);
        profile.getUserExploreMap().Add(1, new UserFloorBox());
        profile.getUserItem().Add(6001, Item(6001, 7));
        profile.getDisplayItem().Add(1, Item(6004, 1));
        profile.getUserSettingMap().Add(1000, Item(1000, 1));
        profile.getUserActor().Add(9, worker);
        UserMission mission = new UserMission();
        mission.setCount2(40L);
        profile.getUserMission().Add(12, mission);
        UserAdventure adventure = new UserAdventure();
        adventure.setStar(2);
        profile.getUserAdventure().Add(3, adventure);
        UserGiftPackage gift = new UserGiftPackage();
        gift.setBuyed(4);
        profile.getUserGiftPackage().Add(1, gift);
        UserAttributes attributes = new UserAttributes();
        attributes.setLevel(6);
        profile.getAttributesHouse().Add(2, attributes);
        profile.getAttributesWork().Add(2, attributes);
        profile.getAttributesSoldier().Add(2, attributes);
        profile.getUserMissionRequire().Add(0, new UserMissionRequire());
        return profile;
    }

    private static void AssertFullProfile(UserProfile loaded)
    {
        Assert.Equal("ISLAND 島", loaded.getUserDisplayName());
        Assert.Equal(1234.5, (double)loaded.getUserCoins());
        Assert.Equal(9, (int)loaded.getUserFloorBox()[4].getUserWorker()[0].getActorID());
        Assert.Equal(2L, loaded.getUserFloorBox()[4].getUserItem()[6011].getCount());
        Assert.Equal(40L, loaded.getUserMission()[12].getCount2());
        Assert.Equal(2, (int)loaded.getUserAdventure()[3].getStar());
        Assert.Equal(4, (int)loaded.getUserGiftPackage()[1].getBuyed());
        Assert.Equal(6, (int)loaded.getAttributesSoldier()[2].getLevel());
    }

    [Fact]
    public void AbstractContentCopiesItsConnection()
    {
        AbstractContent saved = new AbstractContent();
        Guid uuid = Guid.NewGuid();
        saved.setUUID(uuid);
        saved.setTopic(5L);
        saved.setCommandId(8);
        RoundTrip(saved);
        AbstractContent copy = new AbstractContent();
        copy.copyFrom(saved);
        Assert.Equal(uuid, copy.getUUID());
        Assert.Equal(5L, copy.getTopicId());
        Assert.Equal(8, copy.getCommandId());
    }

    [Fact]
    public void UserProfileWithAllItsMapsSurvivesTheBinaryRoundTrip()
    {
        AssertFullProfile(RoundTrip(FullProfile()));
    }

    [Fact]
    public void UserProfileSurvivesStaticHelpersBinaryFormatterRoundTrip()
    {
        UserProfile saved = FullProfile();
        StaticHelper.PutValue(saved, "StaticHelper_UserProfile");
        UserProfile loaded = StaticHelper.ByteArrayToUserProfile(StaticHelper.UserProfileToByteArray());
        Assert.NotNull(loaded);
        AssertFullProfile(loaded);
        Assert.Equal(Bytes(saved), Bytes(loaded));
    }

    [Fact]
    public void GameCharacterWithItsCombosSurvivesTheRoundTrip()
    {
        GameCharacter saved = new GameCharacter();
        saved.setCharacterFirstName("Lumber");
        saved.setNextLevelAddValueExpo(3.25);
        GameCombo combo = new GameCombo();
        combo.setGameComboName("Chop");
        combo.setGameComboChance(0.5);
        saved.getSkillMap().Add(1, combo);
        GameCharacter loaded = RoundTrip(saved);
        Assert.Equal("Lumber", loaded.getCharacterFirstName());
        Assert.Equal(3.25, (double)loaded.getNextLevelAddValueExpo());
        Assert.Equal("Chop", loaded.getSkillMap()[1].getGameComboName());
        Assert.Equal(0.5, (double)loaded.getSkillMap()[1].getGameComboChance());
    }

    [Fact]
    public void ItemSettingAchievementAndCustomerRecordsSurviveTheRoundTrip()
    {
        GameItem item = new GameItem();
        item.setItemSalePrice(200.5);
        item.setItemProfitValue(9);
        GameItem loadedItem = RoundTrip(item);
        Assert.Equal(200.5, (double)loadedItem.getItemSalePrice());
        Assert.Equal(9, (int)loadedItem.getItemProfitValue());
        Assert.Equal(20250101L, RoundTrip(Setting(3, 1.5)).getItemFinishTime());
        UserAchievement achievement = new UserAchievement();
        achievement.setAchievementCash(15);
        Assert.Equal(15, (int)RoundTrip(achievement).getAchievementCash());
        UserCustomer customer = new UserCustomer();
        customer.setUserCustomerCash(12.5);
        customer.getUserCustomerSpendingMap().Add(2, Setting(2, 4.5));
        UserCustomer loadedCustomer = RoundTrip(customer);
        Assert.Equal(12.5, (double)loadedCustomer.getUserCustomerCash());
        Assert.Equal(4.5, (double)loadedCustomer.getUserCustomerSpendingMap()[2].getItemValue());
    }

    [Fact]
    public void ShopRoomWithItsItemsAndEmployeesSurvivesTheRoundTrip()
    {
        UserShopRoom saved = new UserShopRoom();
        saved.setUserShopRoomName("Bakery");
        UserShopItem item = new UserShopItem();
        item.setShopItemName("Bread");
        item.setShopItemUnlockOfficeLevel(4);
        saved.getUserShopRoomItemMap().Add(1, item);
        saved.getUserShopRoomSellingMap().Add(1, item);
        saved.getUserShopRoomEmployeeMap().Add(1, new UserEmployee());
        UserShopRoom loaded = RoundTrip(saved);
        Assert.Equal("Bakery", loaded.getUserShopRoomName());
        Assert.Equal("Bread", loaded.getUserShopRoomSellingMap()[1].getShopItemName());
        Assert.Equal(4, (int)loaded.getUserShopRoomItemMap()[1].getShopItemUnlockOfficeLevel());
        Assert.Single(loaded.getUserShopRoomEmployeeMap());
    }

    [Fact]
    public void ProjectAndMissionRecordsSurviveTheRoundTrip()
    {
        UserProject project = new UserProject();
        project.setUserProjectName("Harbour");
        project.setUserProjectQueneID(6);
        project.getUserEmployeeMap().Add(1, new UserEmployee());
        project.getUserItemMap().Add(2, new UserProjectItem());
        project.getUserUnlockJobMap().Add(new UserEmployee());
        UserProject loadedProject = RoundTrip(project);
        Assert.Equal("Harbour", loadedProject.getUserProjectName());
        Assert.Equal(6, (int)loadedProject.getUserProjectQueneID());
        Assert.Single(loadedProject.getUserItemMap());
        Assert.Single(loadedProject.getUserUnlockJobMap());
        UserProgressMission mission = new UserProgressMission();
        mission.setUserMissionUnlockLevel(4);
        mission.getUserMissionUnlockMap().Add(1, Setting(1, 2.5));
        UserProgressMission loadedMission = RoundTrip(mission);
        Assert.Equal(4, (double)loadedMission.getUserMissionUnlockLevel());
        Assert.Equal(2.5, (double)loadedMission.getUserMissionUnlockMap()[1].getItemValue());
        UserGuideSubMission sub = new UserGuideSubMission();
        sub.setUserSubMissionFinished(1.5);
        Assert.Equal(1.5, (double)RoundTrip(sub).getUserSubMissionFinished());
    }

    [Fact]
    public void BuildingDatabaseFillsTheDecorationCatalogueAndCallsBack()
    {
        bool called = false;
        BuildingDatabase.getInstance().initDatabase(null, () => called = true);
        Dictionary<int, GameItem> decorations = BuildingDatabase.getInstance().GetDecoMap();
        Assert.True(called);
        Assert.Equal(40, decorations.Count);
        Assert.Equal(10, (int)decorations[5].getItemType());
        Assert.Equal(120, (double)decorations[5].getItemSalePrice());
        Assert.Equal(2, (int)decorations[30].getItemTabId());
    }

    [Fact]
    public void BuildingTableAnswersItsLookups()
    {
        Assert.Equal((int)FloorBox.FloorBoxType.TREE, GameData_Building.GetBuildingValue(Building.BuildingType._5_TREE_0_LUMBERCAMP_0_0, GameData_Building.BuildingDataEnum.FloorBoxType));
        Assert.Equal(6011, GameData_Building.GetBuildingValue(5, GameData_Building.BuildingDataEnum.GetResType1));
        Assert.Equal(2, GameData_Building.GetUpgradeValue((int)GameData_Building.UpGradeType.HOUSE, 2, GameData_Building.UpGradeDataEnum.Count2));
        Assert.Equal(150, GameData_Building.GetUpgradeValue((int)GameData_Building.UpGradeType.STORE, 2, GameData_Building.UpGradeDataEnum.Count1));
        Assert.Equal(160, GameData_Building.GetUpgradeTypeValue(2, 3, GameData_Building.UpGradeTypeDataEnum.Exp));
        Assert.Equal(2, GameData_Building.GetBuildingResLevelCountValue(Building.BuildingType._3_MAIN_0_HOUSE_0_0, GameData_Building.BuildingResLevelCountDataEnum.Count1));
        Assert.Equal(4, GameData_Building.GetResCountByLevel(5, 2));
        Assert.Equal(94, GameData_Building.GetSubTimeValueByLevel(3, 100));
        Assert.Equal(6, GameData_Building.GetStoreValueByLevel(5));
        Assert.Equal(10, GameData_Building.GetWorkCoinByLevel(3));
        Assert.Equal(50, GameData_Building.GetSellValueByLevel(Building.BuildingType._3_MAIN_0_HOUSE_0_0, 1));
        Assert.Equal(80, GameData_Building.GetSellValueByLevel(Building.BuildingType._3_MAIN_0_HOUSE_0_0, 3));
        Assert.Equal(new[] { 10, 20, 100 }, new[] { GameData_Building.GetSortOrder(3), GameData_Building.GetSortOrder(5), GameData_Building.GetSortOrder(1) });
        Assert.Contains("3,1,50", GameData_Building.GetSellList());
    }

    [Fact]
    public void BuildingTablePrintItemsLogTheTable()
    {
        Engine.Reset();
        new GameObject("table").AddComponent<GameData_Building>();
        string printed = Scene.Run("menu GameData_Building PrintSellList", "menu GameData_Building PrintSellOutVal", "menu GameData_Building PrintBuildingData", "call GameData_Building InitBuildingData");
        Assert.Contains("_3_MAIN_0_HOUSE_0_0 Sell : Coins 50", printed);
        Assert.Contains("_5_TREE_0_LUMBERCAMP_0_0 SellOut : Coins 30", printed);
        string lumberRow = "5 " + (int)FloorBox.FloorBoxType.TREE + " 0 0 0 1 30 ";
        Assert.Equal(2, printed.Split('\n').Count(line => line.StartsWith(lumberRow)));
    }
}
