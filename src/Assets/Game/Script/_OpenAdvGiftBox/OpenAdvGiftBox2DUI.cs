/*
 * Shows a yes/no prompt that unrolls like a scroll. Show stores the two callbacks in static
 * fields, activates the panel and tweens the viewport height open. ClickButton runs the matching
 * callback and then hides the panel. The callbacks are static, so all instances share the last
 * pair given to Show, and Hold leaves that pair set.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenAdvGiftBox2DUI : MonoBehaviour {
    [Header("Layer")] public Transform tranSelf;
    public Transform tranChild;

    [Header("UI")] public MainFont txtMsg;
    public Button btnYes;
    public MainFont txtYes;
    public Button btnNo;
    public MainFont txtNo;

    public delegate void OnActionEvent();

    [Header("ScreenView")] public ScrollRect scrollViewMask;
    public RectTransform viewportMask;
    public RectTransform rectTranPageHead;
    public RectTransform rectTranPageTail;

    [Header("Setting")] public float pageWidth = 500f;
    public float pageHeight = 600f;
    public float pageHeadPointY = 300f;
    public float pageTailPointY = -250f;
    public float showPageTime = 0.25f;
    public float minHeight = 50f;

    public static OnActionEvent CallBackYes;
    public static OnActionEvent CallBackNo;

    void Start() { }

    public void ClickButton(Button _btn) {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnYes) {
            SoundController.Instance().PlayButtonSound();
            // The callback runs before Hold, so it fires while the panel is still active.
            if (CallBackYes != null) CallBackYes();
            Hold();
        } else if (_btn == btnNo) {
            SoundController.Instance().PlayButtonSound3();
            if (CallBackNo != null) CallBackNo();
            Hold();
        }
    }

    public void Init() {
        txtMsg.SetText(GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetMessage(48)));
        txtYes.SetText(GameText.getInstance().GetButton(11));
        txtNo.SetText(GameText.getInstance().GetButton(12));
    }

    public void Show(bool _show, OnActionEvent _yes = null, OnActionEvent _no = null) {
        if (_show) {
            CallBackYes = _yes;
            CallBackNo = _no;
            tranSelf.gameObject.SetActive(true);

            PlayShowAnimation();
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.OpenTreasure, true);
        } else {
            Hold();
        }
    }

    public void Hold() {
        tranSelf.gameObject.SetActive(false);
    }

    public void OpenGiftBox(OnActionEvent _yes, OnActionEvent _no) {
        Show(true, _yes, _no);
    }

    [ContextMenu("PlayShowAnimation")]
    public void PlayShowAnimation() {
        // Cancelling the viewport's tweens first stops an earlier unroll from writing sizes while
        // this one restarts.
        LeanTween.pause(viewportMask.gameObject);
        LeanTween.cancel(viewportMask.gameObject);

        // Resetting to the collapsed state makes each show start from minHeight, with head and
        // tail at the centre.
        viewportMask.sizeDelta = new Vector2(pageWidth, minHeight);
        rectTranPageHead.anchoredPosition = new Vector2(0f, 0f);
        rectTranPageTail.anchoredPosition = new Vector2(0f, 0f);
        LeanTween.value(viewportMask.gameObject, ShowCertificateOfLandPager, viewportMask.rect.height, pageHeight,
                showPageTime)
            .setOnComplete(() => { });
    }

    private void ShowCertificateOfLandPager(float _height) {
        // Head and tail move in proportion to the open height: at height 300 of 600, percent is
        // 0.5, so the head sits at y 150 and the tail at y -125.
        float percent = _height / pageHeight;
        viewportMask.sizeDelta = new Vector2(pageWidth, _height);
        rectTranPageHead.anchoredPosition = new Vector2(0, pageHeadPointY * percent);
        rectTranPageTail.anchoredPosition = new Vector2(0, pageTailPointY * percent);
    }
}
