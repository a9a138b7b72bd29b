/*
 * Highlights sprites while pressed by tweening their material's _FlashAmount to 0.3 on press and
 * back to 0 on release, each over 0.12 s. When targetSpriteArray has entries they are used and
 * targetSprite is ignored. An empty array falls back to targetSprite.
 */
using UnityEngine;

using DataObject;
namespace AssemblyCSharp
{ 
	public class HighlightButton : MonoBehaviour
	{
		public SpriteRenderer targetSprite;

		public SpriteRenderer[] targetSpriteArray;

		public void OnPressConstruction()
		{
			if(targetSpriteArray.Length > 0)
			{
				for(int i = 0;i < targetSpriteArray.Length; i++)
				{
					// Each tween starts from its own sprite's value, but FadeImage writes every
					// update to all sprites in the array.
					LeanTween.value(targetSpriteArray[i].gameObject, FadeImage, targetSpriteArray[i].material.GetFloat("_FlashAmount"), 0.3f, 0.12f);
				}
			}
			else
			{
				LeanTween.value(targetSprite.gameObject, FadeImage, targetSprite.material.GetFloat("_FlashAmount"), 0.3f, 0.12f);
			}
		}

		public void UnClickConstruction()
		{
			if(targetSpriteArray.Length > 0)
			{
				for(int i = 0;i < targetSpriteArray.Length; i++)
				{
					LeanTween.value(targetSpriteArray[i].gameObject, FadeImage, targetSpriteArray[i].material.GetFloat("_FlashAmount"), 0f, 0.12f);
				}
			}
			else
			{
				LeanTween.value(targetSprite.gameObject, FadeImage, targetSprite.material.GetFloat("_FlashAmount"), 0f, 0.12f);
			}
		}

		void FadeImage(float fadeValue)
		{
			if(targetSpriteArray.Length > 0)
			{
				for(int i = 0;i < targetSpriteArray.Length; i++)
				{
					targetSpriteArray[i].material.SetFloat("_FlashAmount", fadeValue);
				}
			}
			else
			{
				targetSprite.material.SetFloat("_FlashAmount", fadeValue);
			}
		}
	}

}
