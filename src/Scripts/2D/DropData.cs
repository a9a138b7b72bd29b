using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// One slot of the luck-drop wheel: its res id, count and the arc of the wheel it covers (degrees).
// Slot 0 is centred on 0 degrees, so its range is [0, x] and [y, 360].
[Serializable]
public class DropData
{
    public ObscuredInt itemID;
    public ObscuredLong count;
    public Vector2 range;

    public bool Init(int _index, int _itemID, int _count)
    {
        if (_itemID == -1 || _count <= 0)
        {
            return false;
        }
        itemID = _itemID;
        count = _count;

        float width = 360.0f / GameData_LuckDrop.GetDropList().Split('|').Length;
        float center = _index * width;
        if (_index == 0)
        {
            range = new Vector2(width / 2, 360.0f - width / 2);
        }
        else
        {
            range = new Vector2(center - width / 2, center + width / 2);
        }
        return true;
    }
}
