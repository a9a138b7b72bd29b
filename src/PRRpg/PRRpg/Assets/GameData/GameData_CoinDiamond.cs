// Coin and gem packs of the store, in the order of PaymentScript's Coin1.. and Gold1.. products.
public class GameData_CoinDiamond
{
    /// <summary>
    /// Row indexes of the SellCoin and SellDiamond tables match these two enums: Count is column 0
    /// and Dollar is column 1.
    /// </summary>
    public enum SellCoinEnum
    {
        Count = 0,
        Dollar,
    }

    public enum SellDiamondEnum
    {
        Count = 0,
        Dollar,
    }

    // Count, Dollar
    public static string[,] SellCoin = new string[,]
    {
        { "5000", "$0.99" },
        { "30000", "$4.99" },
        { "70000", "$9.99" },
    };

    /// <summary>
    /// Same layout as SellCoin, with four packs instead of three, so valid indexes run from 0 to 3.
    /// </summary>
    public static string[,] SellDiamond = new string[,]
    {
        { "50", "$0.99" },
        { "300", "$4.99" },
        { "650", "$9.99" },
        { "1400", "$19.99" },
    };

    /// <summary>
    /// Only the Count column parses as an int. The Dollar strings carry a "$" and a decimal point,
    /// so read them with GetSellCoinValue_String instead.
    /// </summary>
    public static int GetSellCoinValue(int _index, SellCoinEnum _enum)
    {
        return int.Parse(SellCoin[_index, (int)_enum]);
    }

    /// <summary>
    /// Returns the cell as stored. For example, GetSellCoinValue_String(1, Dollar) gives "$4.99".
    /// </summary>
    public static string GetSellCoinValue_String(int _index, SellCoinEnum _enum)
    {
        return SellCoin[_index, (int)_enum];
    }

    public static int GetSellDiamondValue(int _index, SellDiamondEnum _enum)
    {
        return int.Parse(SellDiamond[_index, (int)_enum]);
    }

    public static string GetSellDiamondValue_String(int _index, SellDiamondEnum _enum)
    {
        return SellDiamond[_index, (int)_enum];
    }
}
