/*
 * Loops a pulse on this UI element from Start. Over 0.8 s it grows to ScaleValue times its
 * starting scale while alpha fades from AlphaFromValue to 0. Each loop then jumps back and
 * repeats.
 */
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class SelfFadingScaleImage : MonoBehaviour 
	{
		public float ScaleValue = 1.1f;

		public float AlphaFromValue = 1f;

		void Start () 
		{
			
			Vector3 oriScale = GetComponent<RectTransform>().localScale;
			LeanTween.scale(GetComponent<RectTransform>(), new Vector3(oriScale.x * ScaleValue, oriScale.y * ScaleValue, oriScale.z * ScaleValue), 0.8f).setLoopClamp();
			LeanTween.alpha(GetComponent<RectTransform>(), 0, 0.8f).setFrom(AlphaFromValue).setLoopClamp();
		}
	}
}
