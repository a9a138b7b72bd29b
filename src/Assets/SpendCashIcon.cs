/*
 * Shows a spend as minus the amount's absolute value (250 and -250 both read -250), then fades and
 * shrinks the icon over 0.7 seconds and destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	public class SpendCashIcon : MonoBehaviour
	{
		public CanvasGroup cashCanvas;

		public Text textCanvas;

		public SpendCashIcon ()
		{
		}

		public void ShowSpendInfo (ObscuredInt cashValue)
		{
			this.textCanvas.text = "-" + Math.Abs((int)cashValue);
			LeanTween.alphaCanvas (this.cashCanvas, 0, 0.7f);
			LeanTween.scale (this.cashCanvas.GetComponent<RectTransform>(), Vector3.zero, 0.7f).setOnComplete (delegate {
                UnityEngine.Object.Destroy (this.gameObject);
			});
		}
	}
}
