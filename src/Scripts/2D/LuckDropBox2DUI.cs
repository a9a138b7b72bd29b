/*
 * Runs a lucky-drop wheel. The drop list from GameData_LuckDrop fills the wheel slots and a
 * parallel DropData list, and a cooldown countdown shows when the next spin is allowed. A spin
 * coroutine turns the wheel, settles on a slot picked at random beforehand, grants that slot's
 * reward and restarts the cooldown. While ienumRotater is non-null a spin is in progress, which
 * blocks both closing the panel and starting another spin. floorBox is the floor box that opened
 * the panel, if any, and its luck-drop icon is hidden after a spin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckDropBox2DUI : MonoBehaviour {

    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranTitle;

    [Header("UI")]
    public RectTransform    tranTable;
    public RectTransform    tranRotate;
    public RectTransform    tranArrow;

    public Button           btnClose;
    public Button           btnBG;
    public Button           btnStart;

    public MainFont         txtTime;
    public ImageAnim2DUI    animBtnStart;
    public MainFont         txtTitle;
    public MainFont         txtBtnDrop;

    [Space(10)]
    public List<ResTypeAndValueRowObj>  tableObjs;
    public List<DropData>               dropDatas;

    [Header("State")]
    public int              arrowInRangeID;

    #region ==================== Var ====================
    IEnumerator ienumTimer;
    IEnumerator ienumRotater;

    FloorBox floorBox;
    #endregion

    #region ==================== System ====================
    void Start() {

    }
    #endregion

    #region ==================== Init ====================
    public void Init() {
        txtTitle.SetText(GameText.getInstance().GetOther(33));
        txtBtnDrop.SetText(GameText.getInstance().GetButton(21));
    }

    /// <summary>
    /// Entries are separated by '|' and hold an item id and a count separated by ','. For example,
    /// "3,100|5,2" fills slot 0 with id 3 × 100 and slot 1 with id 5 × 2. dropDatas skips entries
    /// whose Init returns false, so its indices line up with the slots only while every Init
    /// succeeds.
    /// </summary>
    [ContextMenu("InitLockDropTable")]
    public void InitLockDropTable () {
        dropDatas               = new List<DropData>();

        string[] dropDataList   = GameData_LuckDrop.GetDropList().Split('|');
        for (int i = 0; i < dropDataList.Length; i++) {
            string[] dropParts  = dropDataList[i].Split(',');

            tableObjs[i].Init(int.Parse(dropParts[0]), int.Parse(dropParts[1]), -1);

            DropData dropData   = new DropData();
            if (dropData.Init(i, int.Parse(dropParts[0]), int.Parse(dropParts[1]))){
                dropDatas.Add(dropData);
            }
        }


    }
    #endregion

    #region ==================== Button ====================
    public void ButtonClick(Button _btn) {
        GameManager.Instance().SetSelectedButton(_btn);

        if (_btn == btnBG || _btn == btnClose) {
            SoundController.Instance().PlayButtonSound3();
            // Close requests are ignored while a spin is running, so a reward cannot be lost
            // mid-spin.
            if (ienumRotater == null) {
                Show(false);
            }
        } else {
            SoundController.Instance().PlayButtonSound();
            if (_btn == btnStart) {
                StartRotateTable();
            }
        }


    }

    [ContextMenu("Show")]
    public void Test_Show() {
        Show(true);
    }

    /// <summary>
    /// Re-initialises the slots from dropDatas, so InitLockDropTable must have run first. If the
    /// cooldown has passed, the start button animates; otherwise the countdown runs.
    /// </summary>
    public void Show(bool _show, FloorBox _floorBox = null) {
        tranSelf.gameObject.SetActive(_show);

        if (_show) {
            floorBox    = _floorBox;

            for (int i = 0; i < dropDatas.Count; i++) {
                tableObjs[i].Init((int)dropDatas[i].itemID, (int)dropDatas[i].count, -1);
            }
            ShowAllTableObj();

            long iLastDropTime = StaticHelper.GetLuckDropTime();

            if (MonkeyTimer.SubTimeYMDHms(iLastDropTime) >= GameData_Default.LUCK_DROP_TIME) {
                StopTimer();

                animBtnStart.PlayAction();

            } else {
                StartTimer();
            }

            PlayShowAnimation();
        } else {
            StopTimer();
        }

    }

    public void ShowAllTableObj() {
        for (int i=0; i < tableObjs.Count; i++) {
            tableObjs[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Checks the clock against the stored drop time again, so pressing start during the cooldown
    /// does nothing. A second press during a spin is also ignored.
    /// </summary>
    public void StartRotateTable() {
        if (ienumRotater != null) { return; }

        long ikeyDate       = StaticHelper.GetLuckDropTime();
        long inextTime      = MonkeyTimer.NextTimeYMDHMSLong(GameData_Default.LUCK_DROP_TIME, ikeyDate);
        long inowTime       = MonkeyTimer.GetTimeYMDHMSLong();

        if (inowTime >= inextTime) {
            animBtnStart.StopAction();

            ienumRotater        = Rotate();
            StartCoroutine(ienumRotater);
        }
       
    }

    /// <summary>
    /// Skips the cooldown check and stops any running spin before starting a new one.
    /// </summary>
    [ContextMenu("Test_StartRotateTable")]
    public void Test_StartRotateTable() {
        StopRotate();
        ienumRotater        = Rotate();
        StartCoroutine(ienumRotater);
    }

    public void StopRotate() {
        if (ienumRotater != null) {
            StopCoroutine(ienumRotater);
            ienumRotater    = null;
        }
    }

    /// <summary>
    /// Phase one takes 5 seconds of 0.03-second steps, lowering z by 30 degrees per step, then 20,
    /// 15, 10 and 5 after each further second. Phase two continues at 5 degrees per step, slowing
    /// to 3 within 30 degrees of the target and to 1 within 15, and stops within 5. With 8 slots
    /// and randomID 3, the target angle is 3 × 45 = 135.
    /// </summary>
    IEnumerator Rotate() {
        Vector3 eulerAngle  = tranRotate.localEulerAngles;
        float speed         = 30.0f;
        float timed         = 0;

        // The winning slot is chosen before the wheel moves. The animation only steers toward it.
        int randomID        = UnityEngine.Random.Range(0, tableObjs.Count);
        float randomAngle   = randomID * (360.0f/tableObjs.Count);

        while (true) {
            if (timed >= 4f) { speed = 5.0f;}else
            if (timed >= 3f) { speed = 10.0f; }else
            if (timed >= 2f) { speed = 15.0f; }else
            if (timed >= 1f) { speed = 20.0f; }

            eulerAngle      = tranRotate.localEulerAngles;
            eulerAngle.z    -= speed;
            tranRotate.localEulerAngles = eulerAngle;

            PlayArrowAnim(speed);

            yield return new WaitForSeconds(0.03f);

            timed           += 0.03f;
            if (timed >= 5.0f) { break; }
        }

        speed       = 5.0f;

        float distance      = Mathf.Abs(Mathf.Abs(eulerAngle.z) - randomAngle);

        while (true) {
            eulerAngle      = tranRotate.localEulerAngles;
            eulerAngle.z    -= speed;
            tranRotate.localEulerAngles = eulerAngle;

            PlayArrowAnim(speed);
            yield return new WaitForSeconds(0.03f);

            distance        = Mathf.Abs(Mathf.Abs(eulerAngle.z) - randomAngle);
            if (distance <= 5.0f) { break; }

            if (distance <= 15f) { speed = 1.0f; } else
            if (distance <= 30f) { speed = 3.0f; }
        }

        // The won slot is hidden until the next cooldown ends. The drop time is saved, the
        // analytics event is labelled "itemID_count", and the reward particles start from the
        // slot's position.
        tableObjs[randomID].gameObject.SetActive(false);
        StaticHelper.SetLuckDropTime();
        StaticHelper.SaveUserProfile_Locally(true);

        UnityAnalyticsManager.UserLuckDropDataEvent(String.Format("{0}_{1}", dropDatas[randomID].itemID, dropDatas[randomID].count));
        MainGame2DUI.Instance().PlayResourceTypeEmitter((int)dropDatas[randomID].itemID, (int)dropDatas[randomID].count, tableObjs[randomID].gameObject.transform, null, true);

        if (floorBox != null) {
            floorBox.ShowLuckDropIcon(false);
        }

        // After one frame, StopRotate clears ienumRotater so that closing and spinning are allowed
        // again, and the countdown restarts from the new drop time.
        yield return null;
        StopRotate();
        StartTimer();

        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes);
    }

    /// <summary>
    /// Converts the wheel's z angle to 360 − z before matching. Slot 0 wraps across 0, matching
    /// angles up to range.x or from range.y to 360, while other slots match inside [range.x,
    /// range.y]. If no slot matches, the previous index is kept. On a change, the arrow tilts to 20
    /// degrees and back, 0.1 seconds each way.
    /// </summary>
    public void PlayArrowAnim(float _speed) {
        float rCurAngle             = 360 - tranRotate.localEulerAngles.z;
        int rNewInRange             = arrowInRangeID;
        for (int i = 0; i < dropDatas.Count; i++) {
            if (i == 0) {
                if (rCurAngle >= 0 && rCurAngle <= dropDatas[i].range.x) {
                    rNewInRange         = i;
                    break;
                } else if (rCurAngle >= dropDatas[i].range.y && rCurAngle <= 360) {
                    rNewInRange         = i;
                    break;
                }

            } else {
                if (rCurAngle >= dropDatas[i].range.x && rCurAngle <= dropDatas[i].range.y ) {
                    rNewInRange         = i;
                    break;
                }
            }

        }

        if (arrowInRangeID != rNewInRange) {
            arrowInRangeID          = rNewInRange;
            LeanTween.rotateLocal(tranArrow.gameObject, new Vector3(0, 0, 20), .1f).setOnComplete(()=>{
                LeanTween.rotateLocal(tranArrow.gameObject, new Vector3(0, 0, 0), .1f).setOnComplete(()=>{

                    });
                });
        }


    }

    public void StartTimer() {
        StopTimer();

        ienumTimer  = IEnumTimer();
        StartCoroutine(ienumTimer);
    }

    public void StopTimer() {
        if (ienumTimer != null) {
            StopCoroutine(ienumTimer);
            ienumTimer      = null;
        }

        // The text resets to zeros whenever the timer stops, which is also what shows while a spin
        // is available.
        txtTime.SetText("00:00:00");
    }

    /// <summary>
    /// The next allowed time is computed once, when the coroutine starts. The text updates every
    /// second until the clock reaches that time. Then the start button animates and all slots,
    /// including the one last won, reappear.
    /// </summary>
    IEnumerator IEnumTimer() {
        long iNowTime               = MonkeyTimer.GetTimeYMDHMSLong();
        long INextTime              = MonkeyTimer.NextTimeYMDHMSLong(GameData_Default.LUCK_DROP_TIME, StaticHelper.GetLuckDropTime());
        while (true) {
            iNowTime              = MonkeyTimer.GetTimeYMDHMSLong();
            UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(INextTime, iNowTime));

            if (iNowTime >= INextTime) { break; }

            yield return new WaitForSeconds(1.0f);
        }

        StopTimer();

        animBtnStart.PlayAction();
        ShowAllTableObj();
    }

    public void UpdateTimerText(string _time) {
        txtTime.SetText(String.Format("{0}", _time));
    }

    [ContextMenu("PlayButtonAnimation")]
    public void PlayButtonAnimation() {
        animBtnStart.PlayAction();
    }

    /// <summary>
    /// Starts from 0.9, grows to 1.05 over 0.2 seconds, then settles at 1.0 over 0.1 seconds. The
    /// scale is set to exactly 1.0 at the end.
    /// </summary>
    public void PlayShowAnimation() {
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        tranChild.localScale     = new Vector3(0.9f, 0.9f, 0.9f);
        LeanTween.scale(tranChild.gameObject, new Vector3(1.05f, 1.05f, 1.05f), 0.2f).setOnComplete(()=>{
            LeanTween.scale(tranChild.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.1f).setOnComplete(()=>{
                tranChild.localScale     = new Vector3(1.0f, 1.0f, 1.0f);
            });
        });
    }
    #endregion
}
