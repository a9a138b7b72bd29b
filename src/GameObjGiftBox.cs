/*
 * Handles a gift box that always opens into gifts. Open, reached from CallClick, builds the gift
 * list from a random box ID for the island level and passes it to MainGame2DUI.OpenGiftBox, whose
 * callback starts the IEnumOpen coroutine. That coroutine shows the open sprite and, when the open
 * succeeds, logs and emits each gift and saves. It then plays a sound and destroys the box a
 * second later. Unlike GameObjAdvGiftBox, it never calls Building_RemoveItem, and its Init and
 * PlayAnim bodies are empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameObjGiftBox : GameObjClick
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranModel;

    [Header("Sprite")]
    public SpriteRenderer spriteClose;
    public SpriteRenderer spriteOpen;

    [Header("Setting")]
    public float autoGetTime = 8.0f;

    [Header("State")]
    public bool opened;

    public int floorBoxID = -1;
    public int resType = -1;
    public List<OpenGiftBoxData> gifts;
    public long count;
    IEnumerator ienumOpen;

    public void Init()
    {
 
    }

    public override void CallClick()
    {
        Open();
    }

    public void Close()
    {

    }

    public void Open()
    {
        // opened is never cleared here, so later clicks are ignored for the rest of the box's
        // life.
        if (opened) return;

        opened = true;

        gifts = new List<OpenGiftBoxData>();

        int currentLV = StaticHelper.GetIslandLevel();
        int giftBox = GameData_Default.GetRandomGiftBoxID(currentLV);

        int typeIndex = (int)GameData_Default.GiftBoxEnum.Type1;
        int maxLoop = (int)GameData_Default.GiftBoxEnum.Type3;
        // Type and count slots are read in pairs, as described for GiftBoxEnum. A type of -1 adds
        // no entry.
        for (int i = typeIndex; i <= maxLoop; i += 2)
        {
            var typeValue = GameData_Default.GetGiftBoxValue(giftBox, (GameData_Default.GiftBoxEnum)(i));
            var countValue = GameData_Default.GetGiftBoxValue(giftBox, (GameData_Default.GiftBoxEnum)(i + 1));

            if (typeValue == -1) continue;

            OpenGiftBoxData data = new OpenGiftBoxData();

            data.Init(typeValue, countValue);

            gifts.Add(data);
        }

        // The coroutine starts only when the UI invokes this callback, so the box keeps its closed
        // sprite until then.
        MainGame2DUI.Instance().OpenGiftBox(gifts, () =>
        {
            StartOpenBox();
        });
    }

    public void StartOpenBox()
    {
        if (ienumOpen != null)
        {
            StopCoroutine(ienumOpen);
            ienumOpen = null;
        }

        ienumOpen = IEnumOpen();
        StartCoroutine(ienumOpen);
    }

    IEnumerator IEnumOpen()
    {
        spriteClose.gameObject.SetActive(false);
        spriteOpen.gameObject.SetActive(true);

        // Only the emitting and saving are gated; the sound and the destroy always follow.
        if (StaticHelper.OpenGiftBox() || GameConfig.debug)
        {
            for (int i = 0; i < gifts.Count; i++)
            {
                if (gifts[i].itemID == -1) continue;

                MissionListController.Instance().LogAction(gifts[i].itemID, gifts[i].count);

                MainGame2DUI.Instance().PlayResourceTypeEmitter(gifts[i].itemID, (int)gifts[i].count, tranSelf);

                yield return new WaitForSeconds(0.1f);
            }

            StaticHelper.SaveUserProfile_Locally();
        }

        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.ClickItem2);
        yield return new WaitForSeconds(1.0f);

        Destroy(tranSelf.gameObject);
    }

    public void PlayAnim()
    {

    }

    /// <summary>
    /// True once IEnumOpen has shown the open sprite, which happens after the UI callback rather
    /// than at the click.
    /// </summary>
    public bool IsOpened()
    {
        return spriteOpen.gameObject.activeSelf;
    }
}
