/*
 * Shows the items won from a gift box. OpenGiftBox replaces the row objects with one per gift and
 * calls Show, which stores the static callback, activates the panel and unrolls the viewport. When
 * the unroll tween ends, the closed box gives way to the open box, the lights and the item rows,
 * and the collect button appears 0.75 seconds later. Pressing it hides the panel through Hold,
 * which also runs the callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenGiftBox2DUI : MonoBehaviour {
    [Header("Layer")] public Transform tranSelf;
    public Transform tranChild;
    public Transform tranGetItemLayer;

    [Header("UI")] public Transform tranBox;
    public Transform tranOpenBox;
    public Transform tranLight;
    public Transform tranLight2;

    public Button btnGet;
    public MainFont txtGet;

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

    /// <summary>
    /// Rows built by the last OpenGiftBox call; they are destroyed at the start of the next one.
    /// </summary>
    [Header("State")] public List<ResTypeAndValueRowObj> getItemRowObjs;
    public GameObject rowItemObj;

    /// <summary>
    /// Static, so all instances share it; only the showing branch of Show assigns it, and Hold runs
    /// whatever it holds on every hide.
    /// </summary>
    public static OnActionEvent CallBack;

    void Start() { }

    public void ClickButton(Button _btn) {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnGet) {
            SoundController.Instance().PlayButtonSound();
            Show(false, null);
        }
    }

    public void Init() {
        txtGet.SetText(GameText.getInstance().GetButton(16));
    }

    public void Show(bool _show, OnActionEvent _callBack) {
        if (_show) {
            CallBack = _callBack;
            tranSelf.gameObject.SetActive(true);

            PlayShowAnimation();
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.OpenTreasure, true);
        } else {
            Hold();
        }
    }

    public void Hold() {
        tranSelf.gameObject.SetActive(false);
        // Runs after deactivation, so the callback sees the panel already hidden.
        if (CallBack != null) CallBack();
    }

    public void OpenGiftBox(List<OpenGiftBoxData> gifts, OnActionEvent _callBack) {
        if (getItemRowObjs != null) {
            for (int i = 0; i < getItemRowObjs.Count; i++)
                Destroy(getItemRowObjs[i].gameObject);
        }

        getItemRowObjs = new List<ResTypeAndValueRowObj>();
        // Each gift gets its own cloned row under the item layer, and an empty list yields no
        // rows. The local transform is reset after SetParent so the clone sits at the layer's
        // origin with unit scale.
        for (int i = 0; i < gifts.Count; i++) {
            GameObject _go = Instantiate(rowItemObj, Vector3.zero, Quaternion.identity);
            _go.name = string.Format("{0}", "_Item");
            _go.transform.SetParent(tranGetItemLayer);
            _go.transform.localPosition = Vector3.zero;
            _go.transform.localEulerAngles = Vector3.zero;
            _go.transform.localScale = Vector3.one;
            _go.SetActive(true);
            ResTypeAndValueRowObj _row = _go.GetComponent<ResTypeAndValueRowObj>();
            _row.Init((int)gifts[i].itemID, (long)gifts[i].count, -1L);
            getItemRowObjs.Add(_row);
        }

        Show(true, _callBack);
    }

    [ContextMenu("PlayShowAnimation")]
    public void PlayShowAnimation() {
        LeanTween.pause(viewportMask.gameObject);
        LeanTween.cancel(viewportMask.gameObject);

        viewportMask.sizeDelta = new Vector2(pageWidth, minHeight);
        rectTranPageHead.anchoredPosition = new Vector2(0f, 0f);
        rectTranPageTail.anchoredPosition = new Vector2(0f, 0f);
        tranBox.gameObject.SetActive(true);
        tranOpenBox.gameObject.SetActive(false);
        tranLight.gameObject.SetActive(false);
        tranLight2.gameObject.SetActive(false);
        tranGetItemLayer.gameObject.SetActive(false);
        // The button stays hidden until the reveal finishes, so the player cannot collect
        // mid-animation.
        btnGet.gameObject.SetActive(false);
        LeanTween.value(viewportMask.gameObject, ShowCertificateOfLandPager, viewportMask.rect.height, pageHeight,
                showPageTime)
            .setOnComplete(() => {
                tranBox.gameObject.SetActive(false);
                tranOpenBox.gameObject.SetActive(true);
                tranLight.gameObject.SetActive(true);
                tranLight2.gameObject.SetActive(true);
                tranGetItemLayer.gameObject.SetActive(true);
                // Rows are animated only once the item layer is active again.
                for (int i = 0; i < getItemRowObjs.Count; i++) {
                    getItemRowObjs[i].PlayInitAnim();
                }

                // The delayed call is tied to the viewport object, so the cancel at the start of
                // the next PlayShowAnimation also drops a pending button reveal.
                LeanTween.delayedCall(viewportMask.gameObject, 0.75f, () => {
                    btnGet.gameObject.SetActive(true);
                });
            });
    }

    private void ShowCertificateOfLandPager(float _height) {
        // Head and tail offsets scale with the open fraction; with the default settings, at full
        // height 600 the head reaches y 300 and the tail y -250.
        float percent = _height / pageHeight;
        viewportMask.sizeDelta = new Vector2(pageWidth, _height);
        rectTranPageHead.anchoredPosition = new Vector2(0, pageHeadPointY * percent);
        rectTranPageTail.anchoredPosition = new Vector2(0, pageTailPointY * percent);
    }
}
