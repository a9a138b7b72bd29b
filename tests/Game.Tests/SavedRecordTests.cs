using System.Collections.Generic;
using System.IO;
using DataObject;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedRecordTests
{
    private static byte[] Bytes(AbstractContent record)
    {
        MemoryStream stream = new MemoryStream();
        record.serialize(new BinaryWriter(stream));
        return stream.ToArray();
    }

    private static UserItem Item(int id, long count)
    {
        UserItem item = new UserItem();
        item.setItemID(id);
        item.setCount(count);
        return item;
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

    // The game's save bytes (StaticHelper's BinaryFormatter) with a record in every map, which a new island lacks.
    [Fact]
    public void UserProfileWithAllItsMapsSurvivesTheBinaryRoundTrip()
    {
        UserProfile saved = FullProfile();
        StaticHelper.PutValue(saved, "StaticHelper_UserProfile");
        UserProfile loaded = StaticHelper.ByteArrayToUserProfile(StaticHelper.UserProfileToByteArray());
        Assert.Equal(Bytes(saved), Bytes(loaded));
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
}
