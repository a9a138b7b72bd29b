/*
 * Fades the main screen's top and bottom bars in and out with CanvasGroup alpha tweens; HoldALL
 * also hides the default button, which Show brings back.
 */
using UnityEngine;

public class MainPageUIAnimation : MonoBehaviour
{
    [Header("Bar")]
    public CanvasGroup canvasTopBar;
    public CanvasGroup canvasBottomBar;

    [Header("DefaultButton")]
    public Transform tranDefaultButton;

    [Header("Setting")]
    public float animTime = 0.3f;

    public void Init()
    {
        SyncBar(canvasTopBar);
        SyncBar(canvasBottomBar);
    }

    public void Show()
    {
        tranDefaultButton.gameObject.SetActive(true);
        ShowBar(canvasTopBar, true);
        ShowBar(canvasBottomBar, true);
    }

    public void Hold()
    {
        ShowBar(canvasTopBar, false);
        ShowBar(canvasBottomBar, false);
    }

    public void HoldALL()
    {
        Hold();
        tranDefaultButton.gameObject.SetActive(false);
    }

    private void SyncBar(CanvasGroup _bar)
    {
        // Cancels any fade and snaps alpha to match whether the bar object is active.
        LeanTween.cancel(_bar.gameObject);
        _bar.alpha = _bar.gameObject.activeSelf ? 1f : 0f;
    }

    private void ShowBar(CanvasGroup _bar, bool _show)
    {
        // Cancelling first keeps an earlier hide's completion from deactivating a bar that is
        // being shown; each fade starts from the current alpha, so a reversed fade continues from
        // where it stopped.
        LeanTween.cancel(_bar.gameObject);
        if (_show)
        {
            _bar.gameObject.SetActive(true);
            LeanTween.value(_bar.gameObject, (float _alpha) => { _bar.alpha = _alpha; }, _bar.alpha, 1f, animTime);
        }
        else
        {
            LeanTween.value(_bar.gameObject, (float _alpha) => { _bar.alpha = _alpha; }, _bar.alpha, 0f, animTime).setOnComplete(() =>
            {
                _bar.gameObject.SetActive(false);
            });
        }
    }
}
