using UnityEngine;
using UnityEngine.UI;

// Picks the icon of a flying emitter object by its target index (the ResourceType).
public class SpriteChooser : MonoBehaviour
{
    public Sprite[] sprites;

    public void ChangeSprite(int _index)
    {
        Image _image = GetComponent<Image>();
        if (sprites != null && _index >= 0 && _index < sprites.Length)
        {
            _image.sprite = sprites[_index];
        }
        else
        {
            _image.sprite = IconLoader.GetResourceTypeIcon(_index);
        }
    }
}
