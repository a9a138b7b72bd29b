using CodeStage.AntiCheat.ObscuredTypes;

// Items, row = item id (Item.ItemType value, res id 6000 + id).
public class GameData_Item
{
    public enum ItemType
    {
        Normal = 0,
        Food,
        Material,
        Arms,
        AdvGiftBox,
    }

    public enum ItemDataEnum
    {
        ItemID = 0,
        ItemSubType,
        SellCoin,
    }

    // ItemID, ItemSubType, SellCoin
    public static ObscuredInt[,] ItemData = new ObscuredInt[,]
    {
        { 0, 1, 5 },     // apple
        { 1, 1, 5 },     // wheat
        { 2, 1, 6 },     // carrot
        { 3, 1, 8 },     // milk
        { 4, 1, 8 },     // egg
        { 5, 1, 15 },    // cheese
        { 6, 2, 8 },     // flour
        { 7, 2, 6 },     // stone
        { 8, 2, 12 },    // iron
        { 9, 2, 30 },    // gold
        { 10, 2, 15 },   // cloth
        { 11, 2, 5 },    // wood
        { 12, 2, 10 },   // plank
        { 13, 1, 12 },   // meat
        { 14, 1, 12 },   // bread
        { 15, 1, 25 },   // cake
        { 16, 1, 8 },    // fish
        { 17, 1, 20 },   // wine
        { 18, 1, 18 },   // beer
        { 19, 1, 15 },   // jam
        { 20, 1, 10 },   // tea
        { 21, 2, 10 },   // wool
        { 22, 2, 12 },   // leather
        { 23, 2, 8 },    // rope
        { 24, 2, 8 },    // coal
        { 25, 3, 20 },   // sword
        { 26, 3, 20 },   // shield
        { 27, 3, 25 },   // armor
        { 28, 3, 10 },   // arrow
        { 29, 4, 0 },    // adventure gift box
    };

    public static int GetItemValue(int _itemID, ItemDataEnum _enum)
    {
        return (int)ItemData[_itemID, (int)_enum];
    }
}
