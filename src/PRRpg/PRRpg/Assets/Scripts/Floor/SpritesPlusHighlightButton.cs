/*
 * Tints every SpriteRenderer under this object, inactive ones included, either gray or with one of
 * four hue colours. Lock, UnLock and SetHue each change that state and repaint at once.
 */
using UnityEngine;

public class SpritesPlusHighlightButton : MonoBehaviour
{
    public enum ColorStyle
    {
        Normal = 0,
        Gray,
    }

    public static Color[] HUE_COLORS = new Color[]
    {
        new Color(1f, 1f, 1f),
        new Color(1f, 0.8f, 0.8f),
        new Color(0.8f, 1f, 0.8f),
        new Color(0.8f, 0.8f, 1f),
    };
    public static Color GRAY_COLOR = new Color(0.5f, 0.5f, 0.5f);

    [Header("State")]
    public ColorStyle colorStyle = ColorStyle.Normal;
    public int hueIndex;

    public void Lock(ColorStyle _colorStyle)
    {
        colorStyle = _colorStyle;
        UpdateColor();
    }

    public void UnLock(ColorStyle _colorStyle)
    {
        // Only the matching style is released; unlocking a style that is not set leaves the
        // current one in place.
        if (colorStyle == _colorStyle)
        {
            colorStyle = ColorStyle.Normal;
        }
        UpdateColor();
    }

    public void SetHue(int _index)
    {
        hueIndex = _index;
        UpdateColor();
    }

    private void UpdateColor()
    {
        // Gray overrides the hue. hueIndex wraps around the four colours, so 5 picks
        // HUE_COLORS[1].
        Color _color = (colorStyle == ColorStyle.Gray) ? GRAY_COLOR : HUE_COLORS[hueIndex % HUE_COLORS.Length];
        SpriteRenderer[] _sprites = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < _sprites.Length; i++)
        {
            _sprites[i].color = _color;
        }
    }
}
