/*
 * Fades the adventure's top bar in and out by tweening the alpha of its CanvasGroup, and
 * deactivates the bar once it is faded out.
 */
using UnityEngine;

// View: fades the adventure's top bar in and out when the adventure map opens and closes.
public class AdventureUIAnimation : MonoBehaviour {

    [Header("Bar")]
    public CanvasGroup canvasTopBar;

    [Header("Setting")]
    public float animTime = 0.3f;

    public void Init() {
        LeanTween.cancel(canvasTopBar.gameObject);
        // Alpha is matched to whether the bar is active, so the next fade starts from what is
        // actually visible.
        canvasTopBar.alpha = canvasTopBar.gameObject.activeSelf ? 1f : 0f;
    }

    public void Show() {
        // Cancelling first also drops a running Hold, whose completion would otherwise deactivate
        // the bar after this Show. The fade starts from the current alpha, so an interrupted fade
        // goes on without a jump.
        LeanTween.cancel(canvasTopBar.gameObject);
        canvasTopBar.gameObject.SetActive(true);
        LeanTween.value(canvasTopBar.gameObject, DisplayValue, canvasTopBar.alpha, 1f, animTime);

        Adventure2DUI.Instance().GetAdventureTopButtonList().PlayShowAnim();
    }

    public void Hold() {
        LeanTween.cancel(canvasTopBar.gameObject);
        LeanTween.value(canvasTopBar.gameObject, DisplayValue, canvasTopBar.alpha, 0f, animTime).setOnComplete(() => {
            canvasTopBar.gameObject.SetActive(false);
        });
    }

    private void DisplayValue(float _val) {
        canvasTopBar.alpha = _val;
    }
}
