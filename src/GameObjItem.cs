/*
 * Represents a dropped resource that is collected by a click, or by itself after autoGetTime
 * seconds. Init records the stored item and sets its icon, then either plays a drop tween or
 * places it at random. Both paths start the auto-collect timer and the endless bob of tranPointY.
 * Collecting removes the item through Building_RemoveItem, logs it to missions, saves, plays the
 * resource emitter and destroys the object. Types that StaticHelper.IsItem accepts are held back
 * while storage is full.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class GameObjItem : GameObjClick
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranPointY;

    [Header("UI")]
    public SpriteRenderer spriteRenderer;
    public LightBG3DUI light3DUI;

    [Header("Setting")]
    public float autoGetTime = 8.0f;

    [Header("State")]
    public int floorBoxID = -1;
    public int resType = -1;
    public long count;
    /// <summary>
    /// Pending auto-collect coroutine. Both collect paths stop and clear it first, even when they
    /// then refuse for full storage, so after a refusal only a click can collect the item.
    /// </summary>
    IEnumerator ienumAutoGet;

    /// <summary>
    /// Enum overload that forwards with the animation turned on.
    /// </summary>
    public void Init(int _floorBoxID, ResourceType _resType, long _count = 1)
    {
        Init(_floorBoxID, (int)_resType, _count, true);
    }

    public void Init(int _floorBoxID, int _resType, long _count = 1, bool _anim = true)
    {
        floorBoxID = _floorBoxID;
        resType = _resType;
        count = _count;

        InitIcon();

        if(_anim)
        {
            PlayAnim();
        }
        else
        {
            RandomPosition();

            StartMoveUpDown();
        }
    }

    public void InitIcon()
    {
        spriteRenderer.sprite = IconLoader.GetResourceTypeIcon(resType);
    }

    public override void CallClick()
    {
        if(ienumAutoGet != null)
        {
            StopCoroutine(ienumAutoGet);
            ienumAutoGet = null;
        }

        // Compares the total item count with storage size directly, while AutoClick asks
        // StorageIsFull. For example, 100 items with size 100 counts as full here.
        long itemCount = StaticHelper.GetALLItemCount();
        long storageSize = StaticHelper.GetStorageSize();

        if (StaticHelper.IsItem(resType) && itemCount >= storageSize)
        {
            // Shows a tip at the item and leaves it in place, with the timer still stopped.
            MainGame2DUI.Instance().AddTilpBox(tranSelf, GameText.getInstance().GetMessage(17));
            return;
        }

        StaticHelper.Building_RemoveItem(floorBoxID, resType, count);
        MissionListController.Instance().LogAction(resType, count);
        StaticHelper.SaveUserProfile_Locally();

        // The emitter starts from tranPointY, the bobbing point, rather than the object's root.
        MainGame2DUI.Instance().PlayResourceTypeEmitter(resType, (int)count, tranPointY);

        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.ClickItem);

        Destroy(tranSelf.gameObject);
    }

    public void AutoClick()
    {
        if (ienumAutoGet != null)
        {
            StopCoroutine(ienumAutoGet);
            ienumAutoGet = null;
        }

        // Returns without restarting the timer, so the item waits for a click.
        if (StaticHelper.IsItem(resType) && StaticHelper.StorageIsFull()) return;

        StaticHelper.Building_RemoveItem(floorBoxID, resType, count);
        MissionListController.Instance().LogAction(resType, count);
        StaticHelper.SaveUserProfile_Locally();

        MainGame2DUI.Instance().PlayResourceTypeEmitter(resType, (int)count, tranPointY);

        Destroy(tranSelf.gameObject);
    }

    public void StartAutoGet()
    {
        if (ienumAutoGet != null)
        {
            StopCoroutine(ienumAutoGet);
            ienumAutoGet = null;
        }

        ienumAutoGet = IEnumAutoGet();
        StartCoroutine(ienumAutoGet);
    }

    /// <summary>
    /// Waits autoGetTime, 8 s by default, then collects as if clicked, minus the sound and tip.
    /// </summary>
    IEnumerator IEnumAutoGet()
    {
        yield return new WaitForSeconds(autoGetTime);

        AutoClick();
    }

    /// <summary>
    /// Same offset as the gift boxes, but it also starts the auto-collect timer.
    /// </summary>
    public void RandomPosition()
    {
        Vector3 pos = tranChild.position;
        Vector3 random = pos + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.2f, -0.5f), 0);

        tranSelf.position = random;

        StartAutoGet();
    }

    /// <summary>
    /// Stopping all coroutines also cancels the pending auto-collect before the object is
    /// destroyed.
    /// </summary>
    public void Delete()
    {
        StopAllCoroutines();

        Destroy(transform.gameObject);
    }

    /// <summary>
    /// The timer starts when the 0.8 s slide ends, so with the default 8 s the item collects itself
    /// about 8.8 s after Init.
    /// </summary>
    public void PlayAnim()
    {
        Vector3 pos = tranSelf.localPosition;
        Vector3 random = pos + new Vector3(UnityEngine.Random.Range(-1.25f, 1.25f), UnityEngine.Random.Range(-0.2f, -1.0f), 0);

        LeanTween.moveLocal(tranSelf.gameObject, random, 0.8f).setOnComplete(() =>
        {
            StartAutoGet();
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
    /// After 3 s it bobs tranPointY between 0 and 0.25 units on a 2 s cycle, updating every 0.03 s
    /// until the object is destroyed.
    /// </summary>
    IEnumerator IEnumMoveUpDown()
    {
        yield return new WaitForSeconds(3);

        float startTime = Time.time;

        while(true)
        {
            tranPointY.localPosition = new Vector3(0, Mathf.PingPong(Time.time - startTime, 1.0f) * 0.25f, 0);
            yield return new WaitForSeconds(0.03f);
        }
    }
}
