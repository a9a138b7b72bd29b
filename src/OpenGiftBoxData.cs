/*
 * Holds one gift's item ID and amount as ObscuredInt and ObscuredLong.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class OpenGiftBoxData
{
    public ObscuredInt itemID;
    public ObscuredLong count;

    public void Init(int _itemID, int _count)
    {
        itemID = _itemID;
        count = _count;
    }
}
