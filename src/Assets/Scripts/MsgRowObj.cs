/*
 * Animates one message row: Init sets the text and places the child moveDistance below its rest
 * point, fully transparent, and StartMoveUp then, after the given delay, slides it to the local
 * origin while fading alpha from 0 to 1 over moveTime.
 */
using UnityEngine;

public class MsgRowObj : MonoBehaviour
{
    public Transform tranChild;
    public MainFont txtMsg;
    public CanvasGroup canvasGroup;

    [Header("Setting")]
    public float moveDistance = 30f;
    public float moveTime = 0.3f;

    public void Init(string _msg)
    {
        txtMsg.SetText(_msg);
        tranChild.localPosition = new Vector3(0, -moveDistance, 0);
        canvasGroup.alpha = 0f;
    }

    public void StartMoveUp(float _delay)
    {
        LeanTween.cancel(tranChild.gameObject);
        LeanTween.moveLocal(tranChild.gameObject, Vector3.zero, moveTime).setDelay(_delay).setEase(LeanTweenType.easeOutQuad);
        LeanTween.value(tranChild.gameObject, (float _alpha) => { canvasGroup.alpha = _alpha; }, 0f, 1f, moveTime).setDelay(_delay);
    }
}
