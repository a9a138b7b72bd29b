// The luck-drop wheel: one "res id,count" per slot, slots separated by '|'.
public class GameData_LuckDrop
{
    private const string DropList = "1,100|6011,5|2,1|6001,5|1,300|6014,3|2,3|1,1000";

    public static string GetDropList()
    {
        return DropList;
    }
}
