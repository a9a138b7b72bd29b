// Item ids (res id 6000 + id), as the rows of GameData_Item.
public class Item
{
    /// <summary>
    /// Members take values 0 to 29 in declaration order, each name ending with its own value, so
    /// adding a member anywhere but the end would shift every value after it.
    /// </summary>
    public enum ItemType
    {
        _FOOD_APPLE_0 = 0,
        _FOOD_WHEAT_1,
        _FOOD_CARROT_2,
        _FOOD_MILK_3,
        _FOOD_EGG_4,
        _FOOD_CHEESE_5,
        _MATERIAL_FLOUR_6,
        _MATERIAL_STONE_7,
        _MATERIAL_IRON_8,
        _MATERIAL_GOLD_9,
        _MATERIAL_CLOTH_10,
        _MATERIAL_WOOD_11,
        _MATERIAL_PLANK_12,
        _FOOD_MEAT_13,
        _FOOD_BREAD_14,
        _FOOD_CAKE_15,
        _FOOD_FISH_16,
        _FOOD_WINE_17,
        _FOOD_BEER_18,
        _FOOD_JAM_19,
        _FOOD_TEA_20,
        _MATERIAL_WOOL_21,
        _MATERIAL_LEATHER_22,
        _MATERIAL_ROPE_23,
        _MATERIAL_COAL_24,
        _ARMS_SWORD_25,
        _ARMS_SHIELD_26,
        _ARMS_ARMOR_27,
        _ARMS_ARROW_28,
        _ADVGIFTBOX_29,
    }
}
