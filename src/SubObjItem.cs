/*
 * Shows a resource icon with a signed count, waits _delay, then slides it up by moveHeight
 * (MoveUp, "+") or down from that height (MoveDown, "-") and destroys itself.
 */
using System.Collections;
using UnityEngine;
using TMPro;

// A resource icon with its count that rises out of (or sinks into) a floor box.
public class SubObjItem : MonoBehaviour
{
    public enum ActionType
    {
        MoveUp = 0,
        MoveDown,
    }

    public const float SUBOBJITEM_ANIMATION_TIME = 0.25f;

    [Header("UI")]
    public SpriteRenderer spriteRenderer;
    public TextMeshPro txtCount;

    [Header("Setting")]
    public float moveHeight = 1.5f;
    public float moveTime = 0.8f;

    public void Init(int _resType, long _count, ActionType _actionType, float _delay)
    {
        spriteRenderer.sprite = IconLoader.GetResourceTypeIcon(_resType);
        txtCount.text = string.Format("{0}{1}", _actionType == ActionType.MoveUp ? "+" : "-", _count);
        // Scale zero hides the item during the delay; IEnumPlay sets it back to one when the move
        // starts.
        transform.localScale = Vector3.zero;
        StartCoroutine(IEnumPlay(_actionType, _delay));
    }

    IEnumerator IEnumPlay(ActionType _actionType, float _delay)
    {
        yield return new WaitForSeconds(_delay);

        // The position given before Init is the bottom; MoveDown starts moveHeight above it and
        // sinks back to it.
        Vector3 _bottom = transform.localPosition;
        Vector3 _top = _bottom + new Vector3(0, moveHeight, 0);
        transform.localPosition = (_actionType == ActionType.MoveUp) ? _bottom : _top;
        transform.localScale = Vector3.one;
        LeanTween.moveLocal(gameObject, (_actionType == ActionType.MoveUp) ? _top : _bottom, moveTime).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
