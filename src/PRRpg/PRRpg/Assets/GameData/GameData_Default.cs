using System;
using CodeStage.AntiCheat.ObscuredTypes;

// Starting values, timers (seconds), prices, gift boxes, the starting island and island levels.
public class GameData_Default
{
    public const int NEWPLAYER_COIN = 500;
    public const int NEWPLAYER_GEM = 20;

    public const long STARAGE_DEFINE_SIZE = 50;
    public const ResourceType STARAGE_BUY_STORE_TYPE = ResourceType.Gems;
    public const int STARAGE_BUY_STORE_GEM_COUNT = 10;
    public const int STARAGE_BUY_STORE_SPACE_COUNT = 20;

    public const int MAX_ISLAND_LEVEL = 10;

    // jobs done between two ads
    public const int GET_ADVERTISING_TIME = 5;
    public const int ADVERTISING_GIFTBOX_GET_GEM_COUNT = 3;
    public const int FREE_GEM_COUNT = 5;
    public const int WATCH_VIDEO_COIN = 100;

    public const long LUCK_DROP_TIME = 14400;
    public const long GET_FREE_COIN_TIME = 1800;
    public const long GET_FREE_GEM_TIME = 21600;
    public const long GET_FREE_ADVENTURE_ITEM_TIME = 14400;
    public const long BUILDING_BUILD_MONSTER_TIME = 600;

    // screen pixels between a pointing finger and its box
    public const float FINGER_SIZE_WIDTH = 60f;

    // island levels at which the review box may show
    private static readonly int[] REVIEW_ISLAND_LEVELS = { 3, 6, 9 };

    public enum GiftBoxEnum
    {
        Level = 0,
        Type1,
        Count1,
        Type2,
        Count2,
        Type3,
        Count3,
    }

    // Level (lowest island level), then up to three (res id, count)
    public static ObscuredInt[,] GiftBoxData = new ObscuredInt[,]
    {
        { 1, 1, 100, 6011, 3, -1, 0 },
        { 1, 2, 1, 6001, 3, -1, 0 },
        { 2, 1, 200, 6014, 2, -1, 0 },
        { 3, 1, 300, 6016, 3, 2, 1 },
        { 5, 1, 500, 6025, 1, 2, 2 },
    };

    public enum DefaultFBDataEnum
    {
        FloorBoxID = 0,
        Floor,
        Building,
        DisplayIndex,
        Flip,
        Row,
        Column,
    }

    // The starting island, 4 rows of 5. DisplayIndex -1: open from the start; otherwise locked
    // and shown once that floor box is open.
    public static ObscuredInt[,] DefaultFBData = new ObscuredInt[,]
    {
        { 0, 1, 5, -1, 0, 0, 0 },
        { 1, 2, 0, -1, 1, 0, 1 },
        { 2, 1, 3, -1, 0, 0, 2 },
        { 3, 3, 0, -1, 1, 0, 3 },
        { 4, 2, 6, -1, 0, 0, 4 },
        { 5, 3, 0, -1, 0, 1, 0 },
        { 6, 1, 0, -1, 1, 1, 1 },
        { 7, 0, 1, -1, 0, 1, 2 },
        { 8, 2, 0, -1, 1, 1, 3 },
        { 9, 4, 13, -1, 0, 1, 4 },
        { 10, 2, 2, 5, 0, 2, 0 },
        { 11, 1, 0, 6, 1, 2, 1 },
        { 12, 3, 2, 7, 0, 2, 2 },
        { 13, 1, 0, 8, 1, 2, 3 },
        { 14, 2, 2, 9, 0, 2, 4 },
        { 15, 4, 0, 10, 1, 3, 0 },
        { 16, 2, 2, 11, 0, 3, 1 },
        { 17, 1, 0, 12, 1, 3, 2 },
        { 18, 3, 2, 13, 0, 3, 3 },
        { 19, 2, 0, 14, 1, 3, 4 },
    };

    public enum IslandLevelEnum
    {
        Level = 0,
        Exp,
    }

    // Level, Exp needed to pass it
    public static ObscuredInt[,] IslandLevelData = new ObscuredInt[,]
    {
        { 1, 50 },
        { 2, 100 },
        { 3, 180 },
        { 4, 280 },
        { 5, 400 },
        { 6, 550 },
        { 7, 750 },
        { 8, 1000 },
        { 9, 1300 },
        { 10, 1700 },
    };

    public static int GetGiftBoxValue(int _giftBoxID, GiftBoxEnum _enum)
    {
        return (int)GiftBoxData[_giftBoxID, (int)_enum];
    }

    // a random gift box among those open at this island level (rows go by Level)
    public static int GetRandomGiftBoxID(int _islandLevel)
    {
        int count = 0;
        for (int i = 0; i < GiftBoxData.GetLength(0); i++)
        {
            if (GetGiftBoxValue(i, GiftBoxEnum.Level) <= _islandLevel)
            {
                count++;
            }
        }
        return UnityEngine.Random.Range(0, Math.Max(1, count));
    }

    public static int GetDefaultFloorBoxValue(int _floorBoxID, DefaultFBDataEnum _enum)
    {
        return (int)DefaultFBData[_floorBoxID, (int)_enum];
    }

    public static int GetIslandLevelValue(int _level, IslandLevelEnum _enum)
    {
        return (int)IslandLevelData[_level - 1, (int)_enum];
    }

    // item id of one of the four arms
    public static int GetRandomAdventureItem()
    {
        return UnityEngine.Random.Range((int)Item.ItemType._ARMS_SWORD_25, (int)Item.ItemType._ARMS_ARROW_28 + 1);
    }

    public static int GetWatchVideoCoin()
    {
        return WATCH_VIDEO_COIN * StaticHelper.GetIslandLevel();
    }

    public static bool CanShowReview()
    {
        return Array.IndexOf(REVIEW_ISLAND_LEVELS, StaticHelper.GetIslandLevel()) >= 0;
    }
}
