/*
 * Checks the save model: a profile with entries in all the maps built here survives the game's
 * byte round trip, copyFrom leaves a record equal to its source rather than merged with old
 * entries, and the building database fills its decoration catalogue. Records are compared through
 * Bytes, their own serialize output, so two records count as equal when they write the same bytes.
 * The assembly attribute turns off parallel tests, as tests here and in the scene tests work
 * through static helpers and singletons.
 */
using System.Collections.Generic;
using System.IO;
using DataObject;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedRecordTests
{
    /// <summary>
    /// Serializes a record through its own serialize into memory; the array is the key the equality
    /// checks compare.
    /// </summary>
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

    /// <summary>
    /// Fills one entry in each map of a new profile, with a non-ASCII name and a fractional coin
    /// amount; one worker and one attributes object are shared across several maps.
    /// </summary>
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
        // Stores the profile under the key UserProfileToByteArray serializes from, then turns it
        // into bytes and back.
        StaticHelper.PutValue(saved, "StaticHelper_UserProfile");
        UserProfile loaded = StaticHelper.ByteArrayToUserProfile(StaticHelper.UserProfileToByteArray());
        // Equal bytes cover every field; the spot checks below reach into nested maps.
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

    // A copy over a record that holds the source's keys and one more is the source: no key twice, none kept.
    private static void CopiedOver(AbstractContent source, AbstractContent target)
    {
        target.copyFrom(source);
        Assert.Equal(Bytes(source), Bytes(target));
    }

    [Fact]
    public void CopyingOverARecordWithEntriesGivesTheSourceAlone()
    {
        // Each stale record holds an extra key the source lacks, which must be gone after the
        // copy.
        UserProfile profile = FullProfile(), staleProfile = FullProfile();
        staleProfile.getUserItem().Add(6002, Item(6002, 1));
        CopiedOver(profile, staleProfile);
        UserFloorBox box = profile.getUserFloorBox()[4], staleBox = new UserFloorBox();
        // The stale box starts as a copy of the source and then gains item 6003.
        staleBox.copyFrom(box);
        staleBox.getUserItem().Add(6003, Item(6003, 1));
        CopiedOver(box, staleBox);
        GameCharacter hero = new GameCharacter(), staleHero = new GameCharacter();
        hero.getSkillMap().Add(1, new GameCombo());
        staleHero.getSkillMap().Add(1, new GameCombo());
        staleHero.getSkillMap().Add(2, new GameCombo());
        CopiedOver(hero, staleHero);
        // a character copied onto itself keeps its skills
        byte[] heroBytes = Bytes(hero);
        hero.copyFrom(hero);
        Assert.Equal(heroBytes, Bytes(hero));
        UserShopRoom room = new UserShopRoom(), staleRoom = new UserShopRoom();
        foreach (UserShopRoom r in new[] { room, staleRoom })
        {
            r.getUserShopRoomItemMap().Add(1, new UserShopItem());
            r.getUserShopRoomEmployeeMap().Add(1, new UserEmployee());
            r.getUserShopRoomSellingMap().Add(1, new UserShopItem());
        }
        staleRoom.getUserShopRoomSellingMap().Add(2, new UserShopItem());
        CopiedOver(room, staleRoom);
        UserProgressMission mission = new UserProgressMission(), staleMission = new UserProgressMission();
        UserCustomer customer = new UserCustomer(), staleCustomer = new UserCustomer();
        // All four maps share one type keyed by ObscuredInt, so one loop puts key 1 in each.
        foreach (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserSetting> map in new[] { mission.getUserMissionUnlockMap(), staleMission.getUserMissionUnlockMap(), customer.getUserCustomerSpendingMap(), staleCustomer.getUserCustomerSpendingMap() })
        {
            map.Add(1, new UserSetting());
        }
        staleMission.getUserMissionUnlockMap().Add(2, new UserSetting());
        staleCustomer.getUserCustomerSpendingMap().Add(2, new UserSetting());
        CopiedOver(mission, staleMission);
        CopiedOver(customer, staleCustomer);
    }

    [Fact]
    public void BuildingDatabaseFillsTheDecorationCatalogueAndCallsBack()
    {
        bool called = false;
        // The callback must have run by the time initDatabase returns, since called is checked
        // straight after.
        BuildingDatabase.getInstance().initDatabase(null, () => called = true);
        Dictionary<int, GameItem> decorations = BuildingDatabase.getInstance().GetDecoMap();
        Assert.True(called);
        Assert.Equal(40, decorations.Count);
        Assert.Equal(10, (int)decorations[5].getItemType());
        Assert.Equal(120, (double)decorations[5].getItemSalePrice());
        Assert.Equal(2, (int)decorations[30].getItemTabId());
    }
}
