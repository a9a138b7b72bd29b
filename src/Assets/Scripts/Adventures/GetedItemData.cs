using System;
using CodeStage.AntiCheat.ObscuredTypes;

// An item the player got (res id, count), shown by the adventure's geted-item box.
[Serializable]
public class GetedItemData
{
    public ObscuredInt itemID;
    public ObscuredLong count;

    public GetedItemData(int _itemID, long _count)
    {
        itemID = _itemID;
        count = _count;
    }
}
