/*
 * Drives a full-screen overlay made of independent parts: a mask that can be shown at once or
 * faded out, a cloud strip that scrolls while active, a loading bar that creeps toward full while
 * isLoading is set, and a separate payment mask. Update animates the cloud and the bar each frame,
 * and the public methods only toggle objects and flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMask2DUI : MonoBehaviour
{
    [Header("Mask")]
    public Transform tranSelf;
    public CanvasGroup canvasMask;
    public float fadeTime = 0.5f;

    [Header("Cloud")]
    public RectTransform tranCloud;
    public float cloudSpeed = 2f;
    public float cloudWidth = 750f;

    [Header("LoadingBar")]
    public Transform tranLoadingBar;
    public Image imgLoadingBar;
    public MainFont txtLoadingMsg;
    public float loadingSpeed = 0.5f;
    public bool isLoading = false;

    [Header("PaymentMask")]
    public Transform tranPaymentMask;

    public void Init()
    {
        ShowPaymentMask(false);
    }

    void Update()
    {
        if (isLoading)
        {
            // Lerping by deltaTime times loadingSpeed closes a fixed share of the remaining gap
            // each frame, so the bar slows down and never quite reaches 1; at 60 fps and speed 0.5
            // each frame covers about 0.8% of what is left.
            imgLoadingBar.fillAmount = Mathf.Lerp(imgLoadingBar.fillAmount, 1f, Time.deltaTime * loadingSpeed);
        }

        if (tranCloud.gameObject.activeSelf)
        {
            Vector2 pos = tranCloud.anchoredPosition;
            // The strip moves cloudSpeed times 10 pixels per second, which is 20 with the default,
            // and Mathf.Repeat wraps x into 0 to cloudWidth so it loops.
            pos.x = Mathf.Repeat(pos.x + cloudSpeed * 10f * Time.deltaTime, cloudWidth);
            tranCloud.anchoredPosition = pos;
        }
    }

    public void Show(bool _show)
    {
        // Restoring full alpha means the mask is opaque the next time it is shown, even after a
        // fade that was cut short.
        LeanTween.cancel(canvasMask.gameObject);
        canvasMask.alpha = 1f;
        tranSelf.gameObject.SetActive(_show);
    }

    public void PlayMaskAnim()
    {
        tranSelf.gameObject.SetActive(true);
        LeanTween.cancel(canvasMask.gameObject);
        LeanTween.value(canvasMask.gameObject, SetMaskAlpha, 1f, 0f, fadeTime).setOnComplete(() =>
        {
            Show(false);
        });
    }

    private void SetMaskAlpha(float _alpha)
    {
        canvasMask.alpha = _alpha;
    }

    public bool IsShowMask()
    {
        return tranSelf.gameObject.activeSelf;
    }

    public void StartLoadingBar()
    {
        isLoading = true;
        imgLoadingBar.fillAmount = 0f;
        tranLoadingBar.gameObject.SetActive(true);
    }

    public void StopLoadingBar()
    {
        isLoading = false;
        imgLoadingBar.fillAmount = 1f;
        tranLoadingBar.gameObject.SetActive(false);
    }

    public void SetLoadingBarMessage(string _msg)
    {
        txtLoadingMsg.SetText(_msg);
    }

    public void ShowCloud(bool _show)
    {
        tranCloud.gameObject.SetActive(_show);
    }

    public void SetCloudSpeed(float _speed)
    {
        cloudSpeed = _speed;
    }

    public void ShowPaymentMask(bool _show)
    {
        tranPaymentMask.gameObject.SetActive(_show);
    }
}
