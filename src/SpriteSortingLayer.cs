/*
 * Keeps a list of child SpriteRenderers, filled from the editor context menu, and sets one sorting
 * order on all of them. SearchALLSprite must have filled sprites before SetOrderLayer is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteSortingLayer : MonoBehaviour
{
    public List<SpriteRenderer> sprites;

	void Start ()
    {
		
	}

    public void Init()
    {

    }

    #region Func
    [ContextMenu("SearchALLSprite")]
    public void SearchALLSprite()
    {
        sprites = new List<SpriteRenderer>();

        // Passing true includes inactive children.
        SpriteRenderer[] temp = transform.GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < temp.Length; i++)
        {
            sprites.Add(temp[i]);
        }
    }
    #endregion

    public void SetOrderLayer(int _order)
    {
        for(int i = 0; i < sprites.Count; i++)
        {
            sprites[i].sortingOrder = _order;
        }
    }
}
