/*
 * Runs the top-left button that hands out free adventure items on a cooldown. Show and GetFreeItem
 * both check CanGetFreeAdventureItem, which compares the current time with the next allowed claim
 * time. That next time is worked out from the stored last-claim time and
 * GET_FREE_ADVENTURE_ITEM_TIME. While waiting, a coroutine shows a countdown once per second, and
 * StopTimer swaps it back to the "get" label. A successful claim stores a new claim time and then
 * restarts the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdventureTopLeftButtonList : MonoBehaviour {
    //----Top Left Button
    public RectTransform tranSelf;
    public RectTransform tranChild;
    public Button btnGetFreeItem;
    public MainFont txtGetFreeTitle;
    public MainFont txtGetFreeTimer;
    public MainFont txtGet;
    /// <summary>
    /// Handle to the running countdown coroutine so StopTimer can stop it; null when no countdown
    /// is running.
    /// </summary>
    IEnumerator ienumGetFreeTimer;
    long workStartTime;
    long workEndTime;

    void Start() {
    }

    public void Init() {
        txtGetFreeTitle.SetText(GameText.getInstance().GetMessage(31));
        txtGet.SetText(GameText.getInstance().GetMessage(32));
    }

    /// <summary>
    /// Every click is recorded as the selected button, but only the free-item button plays a sound
    /// and tries to claim; the claim's bool result is not used here.
    /// </summary>
    public void ButtonClick(Button _btn) {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnGetFreeItem) {
            SoundController.Instance().PlayButtonSound();
            GetFreeItem();
        }
    }

    public void Show(bool _show) {
        if (_show) {
            if (CanGetFreeAdventureItem()) {
                // Already claimable, so no countdown is needed; StopTimer also shows the "get"
                // label.
                StopTimer();
            } else {
                StartTimer();
            }
        } else {
            StopTimer();
        }
    }

    [ContextMenu("StartTimer")]
    public void StartTimer() {
        // Stopping first keeps at most one countdown running. Unity runs the new coroutine at once
        // up to its first yield, so the timer label appears in the same frame.
        StopTimer();
        ienumGetFreeTimer = IEnumGetFreeTimer();
        StartCoroutine(ienumGetFreeTimer);
    }

    IEnumerator IEnumGetFreeTimer() {
        txtGet.gameObject.SetActive(false);
        txtGetFreeTimer.gameObject.SetActive(true);
        // The target time is computed once when the countdown starts, so a claim made elsewhere
        // only takes effect when StartTimer is called again.
        long INextTime = MonkeyTimer.NextTimeYMDHMSLong(GameData_Default.GET_FREE_ADVENTURE_ITEM_TIME, StaticHelper.GetFreeAdventureItemTime());
        long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();

        while (true) {
            lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
            // The text is refreshed before the exit check, so it shows the final value once the
            // target is reached.
            UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(INextTime, lNowTime, true));

            if (lNowTime >= INextTime) {
                break;
            }

            yield return new WaitForSeconds(1.0f);
        }

        // Clears the handle and restores the "get" label after the target time passes.
        StopTimer();
    }

    public void UpdateTimerText(string _time) {
        txtGetFreeTimer.SetText(GameText.getInstance().GetOther(5) + " : " + _time);
    }

    public void StopTimer() {
        if (ienumGetFreeTimer != null) {
            StopCoroutine(ienumGetFreeTimer);
            ienumGetFreeTimer = null;
        }

        txtGet.gameObject.SetActive(true);
        txtGetFreeTimer.gameObject.SetActive(false);
    }


    public bool GetFreeItem() {
        if (CanGetFreeAdventureItem()) {
            // Each of the four items is drawn on its own, so duplicates are possible; their IDs
            // are offsets from ResourceType.Item.
            int item1 = (int)ResourceType.Item + GameData_Default.GetRandomAdventureItem();
            int item2 = (int)ResourceType.Item + GameData_Default.GetRandomAdventureItem();
            int item3 = (int)ResourceType.Item + GameData_Default.GetRandomAdventureItem();
            int item4 = (int)ResourceType.Item + GameData_Default.GetRandomAdventureItem();


            StaticHelper.addUserProfileValue_Item(item1, 1);
            StaticHelper.addUserProfileValue_Item(item2, 1);
            StaticHelper.addUserProfileValue_Item(item3, 1);
            StaticHelper.addUserProfileValue_Item(item4, 1);
            Adventure2DUI.Instance().UpdateItemBar();
            // The claim time must be stored before StartTimer so the restarted countdown measures
            // from this claim; saving right after keeps it across sessions.
            StaticHelper.SetFreeAdventureTime();
            StaticHelper.SaveUserProfile_Locally(true);
            List<GetedItemData> gList = new List<GetedItemData>();
            gList.Add(new GetedItemData(item1, 1));
            gList.Add(new GetedItemData(item2, 1));
            gList.Add(new GetedItemData(item3, 1));
            gList.Add(new GetedItemData(item4, 1));

            Adventure2DUI.Instance().ShowGetedItemBox(gList);


            StartTimer();
            return true;
        }

        return false;
    }

    // ---------------------- BoxAnimation --------------------------
    public void PlayShowAnim() {
        // Cancelling earlier tweens on the child stops overlapping pop animations from fighting
        // over its scale.
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        ScaleBGValue(0f);
        // Pop-in: 0.2→1.1 over 0.2s, 1.1→0.9 over 0.1s, 0.9→1 over 0.1s, then an exact snap to 1.
        LeanTween.value(tranChild.gameObject, ScaleBGValue, 0.2f, 1.1f, 0.2f).setOnComplete(() => {
            LeanTween.value(tranChild.gameObject, ScaleBGValue, 1.1f, 0.9f, 0.1f).setOnComplete(() => {
                LeanTween.value(tranChild.gameObject, ScaleBGValue, 0.9f, 1f, 0.1f).setOnComplete(() => {
                    tranChild.localScale = Vector3.one;
                });
            });
        });
    }

    public void ScaleBGValue(float _val) {
        tranChild.localScale = new Vector3(_val, _val, _val);
    }

    public bool CanGetFreeAdventureItem() {
        long INextTime = MonkeyTimer.NextTimeYMDHMSLong(GameData_Default.GET_FREE_ADVENTURE_ITEM_TIME, StaticHelper.GetFreeAdventureItemTime());
        long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();

        return lNowTime >= INextTime;
    }
}
