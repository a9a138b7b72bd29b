/*
 * Runs a clickable gift box that, on a coin flip, either hands control to a rewarded-video prompt
 * or opens straight into a list of gifts. A click reaches Open through CallClick. In the video
 * branch the stored item is removed and saved at once, and two callbacks go to
 * MainGame2DUI.OpenAdvGiftBox: the first runs SeeAdvertising, the second destroys the box. In the
 * gift branch a random box ID for the island level is expanded into OpenGiftBoxData entries, and
 * the IEnumOpen coroutine emits them, removes the item and destroys the box. Init picks either a
 * drop tween or a random placement, and both end in an endless bob of tranPointY.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameObjAdvGiftBox : GameObjClick
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranModel;
    public Transform tranPointY;

    [Header("Sprite")]
    public SpriteRenderer spriteClose;
    public SpriteRenderer spriteOpen;

    [Header("Setting")]
    public float autoGetTime = 8.0f;

    [Header("State")]
    public bool opened;

    /// <summary>
    /// floorBoxID, resType and count are set by Init and later passed unchanged to
    /// StaticHelper.Building_RemoveItem.
    /// </summary>
    public int floorBoxID = -1;
    public int resType = -1;
    public List<OpenGiftBoxData> gifts;
    public long count;
    /// <summary>
    /// Handle to the running open coroutine, so StartOpenBox can stop an earlier run before
    /// starting a new one.
    /// </summary>
    IEnumerator ienumOpen;

    /// <summary>
    /// With _anim true, PlayAnim slides the box and starts the bob when its bounce ends. With
    /// false, the box is placed near tranChild at once and bobs right away.
    /// </summary>
    public void Init(int _floorBoxID, int _resType, long _count = 1, bool _anim = true)
    {
        floorBoxID = _floorBoxID;
        resType = _resType;
        count = _count;

        if (_anim)
        {
            PlayAnim();
        }
        else
        {
            RandomPosition();
            StartMoveUpDown();
        }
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
        if (opened) return;

        opened = true;

        gifts = new List<OpenGiftBoxData>();

        int currentLV = StaticHelper.GetIslandLevel();        
        int giftBox = 0;

        // The int overload of Range excludes the upper bound, so the result is 0 or 1 and each
        // branch is taken about half the time.
        bool createRandomVideo = UnityEngine.Random.Range(0, 2) == 0;
            
        if (createRandomVideo)
        {
            // The item is removed and saved before either callback can run, so it is gone
            // whichever one the UI invokes.
            StaticHelper.Building_RemoveItem(floorBoxID, resType, count);
            StaticHelper.SaveUserProfile_Locally();

            MainGame2DUI.Instance().OpenAdvGiftBox(() =>
            {
                SeeAdvertising();
            }, () =>
            {
                Destroy(tranSelf.gameObject);
            });
        }
        else
        {
            giftBox = GameData_Default.GetRandomGiftBoxID(currentLV);

            int typeIndex = (int)GameData_Default.GiftBoxEnum.Type1;
            int maxLoop = (int)GameData_Default.GiftBoxEnum.Type3;
            // Reads GiftBoxEnum in steps of two from Type1 to Type3, treating each value as a type
            // slot whose count sits at the next enum value. A type of -1 marks an empty slot and
            // adds no entry.
            for (int i = typeIndex; i <= maxLoop; i += 2)
            {
                var typeValue = GameData_Default.GetGiftBoxValue(giftBox, (GameData_Default.GiftBoxEnum)(i));
                var countValue = GameData_Default.GetGiftBoxValue(giftBox, (GameData_Default.GiftBoxEnum)(i + 1));

                if (typeValue == -1) continue;

                OpenGiftBoxData data = new OpenGiftBoxData();

                data.Init(typeValue, countValue);

                gifts.Add(data);
            }

            StartOpenBox();
        }
    }

    /// <summary>
    /// Stops any earlier open coroutine, so two runs never emit the same gifts at once.
    /// </summary>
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

    /// <summary>
    /// Swaps to the open sprite first, so IsOpened turns true at once. Gifts are logged and emitted
    /// only when StaticHelper.OpenGiftBox returns true or debug is on. Each gift waits 0.1 s, so
    /// three gifts take 0.3 s. The box is destroyed 1 s after the sound.
    /// </summary>
    IEnumerator IEnumOpen()
    {
        spriteClose.gameObject.SetActive(false);
        spriteOpen.gameObject.SetActive(true);

        if (StaticHelper.OpenGiftBox() || GameConfig.debug)
        {
            for (int i = 0; i < gifts.Count; i++)
            {
                if (gifts[i].itemID == -1) continue;

                MissionListController.Instance().LogAction(gifts[i].itemID, gifts[i].count);

                // The long count is narrowed to int for the emitter.
                MainGame2DUI.Instance().PlayResourceTypeEmitter(gifts[i].itemID, (int)gifts[i].count, tranSelf);

                yield return new WaitForSeconds(0.1f);
            }
            
            // Removal comes after every gift is emitted, and only on the successful path.
            StaticHelper.Building_RemoveItem(floorBoxID, resType, count);

            StaticHelper.SaveUserProfile_Locally();
        }

        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.ClickItem2);
        yield return new WaitForSeconds(1.0f);

        Destroy(tranSelf.gameObject);
    }

    public void StartAutoGet()
    {

    }

    public void RandomPosition()
    {
        Vector3 pos = tranChild.position;
        // The offset is up to 0.5 units sideways and between 0.2 and 0.5 units down from
        // tranChild's world position.
        Vector3 random = pos + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.2f, -0.5f), 0);

        tranSelf.position = random;
    }

    #region Call Back

    /// <summary>
    /// In the Windows or macOS editor the reward is granted without an ad. On devices it is granted
    /// only from the ad's completion callback, while the analytics event is sent as soon as the ad
    /// is requested.
    /// </summary>
    public void SeeAdvertising()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            GetFreeGem();
        }
        else // IOS || Android
        {
            if (AdsManager.GetInstance().isAdsReady())
            {
                AdsManager.GetInstance().ShowAds_Reward_Video(() =>
                {
                    GetFreeGem();
                });

                UnityAnalyticsManager.UserGameDataEvent(UserGameDataEventType.UserCreatedVideoCount);
            }
            else
            {
                // Clearing opened lets the box be clicked again.
                opened = false;
            }
        }
    }

    /// <summary>
    /// Plays the gem emitter at the box with ADVERTISING_GIFTBOX_GET_GEM_COUNT, saves the profile
    /// and destroys the box.
    /// </summary>
    public void GetFreeGem()
    {
        MainGame2DUI.Instance().PlayResourceTypeEmitter((int)ResourceType.Gems, GameData_Default.ADVERTISING_GIFTBOX_GET_GEM_COUNT, tranSelf);

        StaticHelper.SaveUserProfile_Locally();

        Destroy(tranSelf.gameObject);
    }
    #endregion

    /// <summary>
    /// Stops all coroutines, including the endless bob, then destroys this component's own
    /// GameObject, which need not be tranSelf.
    /// </summary>
    public void Delete()
    {
        StopAllCoroutines();

        Destroy(transform.gameObject);
    }

    /// <summary>
    /// Two tweens run in parallel. tranSelf slides for 0.8 s to a random spot up to 1.25 units
    /// sideways and 0.2 to 1.0 down. tranPointY bounces to heights 1, 0.2 and 0.1 with drops to 0
    /// between them, 0.7 s in all, and then starts the bob.
    /// </summary>
    public void PlayAnim()
    {
        Vector3 pos = tranSelf.localPosition;
        Vector3 random = pos + new Vector3(UnityEngine.Random.Range(-1.25f, 1.25f), UnityEngine.Random.Range(-0.2f, -1.0f), 0);

        LeanTween.moveLocal(tranSelf.gameObject, random, 0.8f).setOnComplete(() =>
        {
        });
        LeanTween.moveLocal(tranPointY.gameObject, new Vector3(0, 1, 0), 0.2f).setOnComplete(() =>
        {
            LeanTween.moveLocal(tranPointY.gameObject, new Vector3(0, 0, 0), 0.1f).setOnComplete(() =>
            {
                LeanTween.moveLocal(tranPointY.gameObject, new Vector3(0, 0.2f, 0), 0.1f).setOnComplete(() =>
                {
                    LeanTween.moveLocal(tranPointY.gameObject, new Vector3(0, 0, 0), 0.1f).setOnComplete(() =>
                    {
                        LeanTween.moveLocal(tranPointY.gameObject, new Vector3(0, 0.1f, 0), 0.1f).setOnComplete(() =>
                        {
                            LeanTween.moveLocal(tranPointY.gameObject, new Vector3(0, 0, 0), 0.1f).setOnComplete(() =>
                            {
                                StartMoveUpDown();
                            });
                        });
                    });
                });
            });
        });
    }

    public void StartMoveUpDown()
    {
        StartCoroutine(IEnumMoveUpDown());
    }

    /// <summary>
    /// After a 3 s pause it updates every 0.03 s, forever. PingPong with length 1 times 0.25 moves
    /// tranPointY from 0 up to 0.25 and back every 2 s. For example, 1.5 s into the loop gives 0.5
    /// * 0.25 = 0.125.
    /// </summary>
    IEnumerator IEnumMoveUpDown()
    {
        yield return new WaitForSeconds(3);

        float startTime = Time.time;

        while (true)
        {
            tranPointY.localPosition = new Vector3(0, Mathf.PingPong(Time.time - startTime, 1.0f) * 0.25f, 0);
            yield return new WaitForSeconds(0.03f);
        }
    }

    /// <summary>
    /// Reads the open sprite's active flag rather than the opened field. The video branch never
    /// activates that sprite, so this stays false there.
    /// </summary>
    public bool IsOpened()
    {
        return spriteOpen.gameObject.activeSelf;
    }
}
