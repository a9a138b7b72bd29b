/*
 * A panel that shows a floor box's work progress and a paid speed-up button. Init reads the floor
 * box's saved start and end times. While work is running, a coroutine redraws the bar, time left
 * and speed-up price every 0.1 s until the end time is reached; it then marks the work finished
 * and closes the function box. The speed-up button charges coins or gems, chosen by the configured
 * resource type. The profile is saved and the box closed only when both the payment and the saved
 * speed-up succeed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WorkingTimeBox : MonoBehaviour
{
    [Header("WorkingTimeBox")]
    public Transform tranSelf;
    public MainFont txtTitle;
    public MainFont txtTime;
    public MainFont txtPercent;
    public Image imgWorkBar;
    public Button btnSpeedUp;
    public MainFont txtSpeedUp;
    public Scale3DUI animBtnSpeedUp;

    [Space(5)]
    public ResTypeAndValueRowObj resVal;

    [Header("State")]
    private FloorBox floorBox;
    /// <summary>
    /// Set on every Show call, whether showing or hiding.
    /// </summary>
    public float activeTime;
    public bool isWorking;
    public bool isFinishWork;

    private IEnumerator ienumWorkTimer;
    /// <summary>
    /// Times are longs in the format MonkeyTimer reads; differences between them go through
    /// MonkeyTimer helpers rather than plain subtraction.
    /// </summary>
    private long workStartTime, workEndTime;

    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        SoundController.Instance().PlayButtonSound();

        if (_btn == btnSpeedUp)
        {
            if (SpeedUpWork())
            {
                MainGame2DUI.Instance().HoldFuncationBox();
            }
        }
    }

    public void Show(bool _show)
    {
        activeTime = Time.time;
        tranSelf.gameObject.SetActive(_show);
    }

    public void Init(FloorBox _floorBox)
    {
        // A null argument falls back to the currently selected floor box.
        floorBox = _floorBox != null ? _floorBox : GameManager.Instance().GetSelectionActiveFloorBox();

        txtTitle.SetText(GameText.getInstance().GetOther(5));
        txtSpeedUp.SetText(GameText.getInstance().GetButton(15));

        DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(floorBox.GetID());
        isWorking = ufb.getIsWorking();
        isFinishWork = StaticHelper.IsFinishWorking(floorBox.GetID());
        workStartTime = ufb.getStartWorkTime();
        workEndTime = ufb.getEndWorkTime();

        // The button and timer appear only for work that is underway and not yet finished.
        // Otherwise the bar is drawn once with "now" set to the end time, which gives a left time
        // of 0 and a full bar at 100%.
        btnSpeedUp.gameObject.SetActive(isWorking && !isFinishWork);
        if (isWorking && !isFinishWork)
        {
            StartWorkTimer();
        }
        else
        {
            StopWorkTimer();
            UpdateTimeBar(workEndTime);
        }
    }

    private bool SpeedUpWork()
    {
        // The price comes from the time left until workEndTime; UpdateSpeedUpCost uses the same
        // formula for the price shown.
        int cost = GameData_WorkData.GetSpeedUpDimaondCount(MonkeyTimer.SubTimeYMDHmsInvert(workEndTime));
        bool paid = false;
        // Any other resource type leaves paid false, so nothing is charged and the method returns
        // false.
        switch (GameData_WorkData.SPEED_UP_RES_TYPE)
        {
            case ResourceType.Coins:
                paid = StaticHelper.UserProfileValue_UseCoin(cost);
                if (!paid) ShowErrorBox(GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
                break;
            case ResourceType.Gems:
                paid = StaticHelper.UserProfileValue_UseGem(cost);
                if (!paid) ShowErrorBox(GameText.getInstance().GetMessage(43), IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
                break;
        }

        // Because && short-circuits, the speed-up is saved only after payment succeeded.
        if (paid && StaticHelper.SaveFloorBox_WorkingSpeedUp(floorBox.GetID()))
        {
            StaticHelper.SaveUserProfile_Locally(true);
            UnityAnalyticsManager.UserBuyDataEvent("SpeedUp_Work");
            return true;
        }
        return false;
    }

    private void ShowErrorBox(string _msg, Sprite _sprite = null)
    {
        MainGame2DUI.Instance().ShowErrorMsgBox(_msg, _sprite, null, null, null);
    }

    public void UpdateUIValue(int _resType)
    {
        // The price is refreshed only while the panel is visible and the work timer would be
        // running.
        if (IsShow() && isWorking && !isFinishWork)
        {
            UpdateSpeedUpCost();
        }
    }

    public void PlayUIAnimation()
    {
        if (!IsShow()) { return; }

        if (isWorking && !isFinishWork)
        {
            animBtnSpeedUp.PlayAction();
        }
        else
        {
            animBtnSpeedUp.StopAction();
        }
    }

    private void StartWorkTimer()
    {
        // Stopping the old coroutine first keeps at most one timer running.
        StopWorkTimer();
        ienumWorkTimer = IEnumWorkTimer();
        StartCoroutine(ienumWorkTimer);
    }

    public void StopWorkTimer()
    {
        if (ienumWorkTimer != null)
        {
            StopCoroutine(ienumWorkTimer);
            ienumWorkTimer = null;
        }
    }

    private IEnumerator IEnumWorkTimer()
    {
        while (true)
        {
            long nowTime = MonkeyTimer.GetTimeYMDHMSLong();
            UpdateTimeBar(nowTime);
            UpdateSpeedUpCost();

            // The end check comes after drawing, so the last pass shows the bar at 100% before the
            // loop exits.
            if (nowTime >= workEndTime)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }

        // Leaves the handle null once the coroutine ends on its own, matching what StopWorkTimer
        // does.
        ienumWorkTimer = null;
        isFinishWork = true;
        MainGame2DUI.Instance().HoldFuncationBox();
    }

    private void UpdateTimeBar(long _nowTime)
    {
        float rangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, workStartTime);
        float leftTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, _nowTime);
        // Example: 100 s from start to end with 25 s left gives 1 - 25/100 = 0.75, shown as 75%.
        // The clamp keeps overdue work at 100%, and a zero or negative range counts as done.
        float percent = rangeTime > 0 ? Mathf.Clamp01(1f - leftTime / rangeTime) : 1f;

        imgWorkBar.fillAmount = percent;
        // The {0:0} format rounds the percent to a whole number.
        txtPercent.SetText(string.Format("{0:0}%", percent * 100));
        txtTime.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(5), MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, _nowTime, true)));
    }

    private void UpdateSpeedUpCost()
    {
        resVal.InitCount(GameData_WorkData.SPEED_UP_RES_TYPE, GameData_WorkData.GetSpeedUpDimaondCount(MonkeyTimer.SubTimeYMDHmsInvert(workEndTime)), -1);
    }

    public bool IsFinishWork()
    {
        return isFinishWork;
    }

    public bool IsShow()
    {
        return tranSelf.gameObject.activeSelf;
    }

    public bool IsSameFloorBox(FloorBox _floorBox)
    {
        return floorBox != null && _floorBox != null && floorBox.GetID() == _floorBox.GetID();
    }

    public float GetActiveTime()
    {
        return activeTime;
    }
}
