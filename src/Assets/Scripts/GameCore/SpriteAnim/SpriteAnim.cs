/*
 * Hands out sprites from a list in turn, remembering the last index used; an empty list yields
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpriteAnim
{
    public List<Sprite> sprites = new List<Sprite>();
    private int index;

    public SpriteAnim(Sprite _sprite)
    {
        sprites.Add(_sprite);
    }

    public Sprite GetSprite(int _index = -1)
    {
        if (sprites.Count == 0)
        {
            return null;
        }
        // With three sprites, a call with no argument after index 2 wraps to 0, and an explicit
        // index 7 gives 7 % 3 = 1.
        index = (_index == -1) ? (index + 1) % sprites.Count : _index % sprites.Count;
        return sprites[index];
    }

    public int GetIndex()
    {
        return index;
    }
}
