/*
 * Animates a Text number toward an assigned value. AssignValue stores the target and a per-frame
 * step of one DefaultIntervalToCount-th of the gap. A gap under 1 is written at once; a larger one
 * starts counting in Update after delay seconds, optionally with a scale punch. Update moves the
 * shown number one step per frame, clamps at the target and reformats it through FormatUtils.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

namespace AssemblyCSharp
{
	public class SelfCountingLabel : MonoBehaviour 
	{
		
		public string prefix 																= String.Empty;
		public string postfix 																= String.Empty;

		public float delay;

		float delayCount = 0;

		public bool isLongCoinFormat;

		public float scalePunch = 1f;
		Vector3 punchVector									 = new Vector3(1.2f,1.2f,1.2f);

		/// <summary>
		/// Target value; GetCurrentTotal returns this, not the number currently on screen.
		/// </summary>
		ObscuredDouble totalValue 											= 0;

		bool startCountingCoin;

		public double DefaultIntervalToCount 													= 15;

		/// <summary>
		/// Number currently shown, which moves toward totalValue by deltaCount each frame.
		/// </summary>
		double currentCoinDisplay;
		double deltaCount;

		Text coinNumber;

		public bool showCoinSign;

		public bool isDiamondFormat;

		public float DetaultPunchTime = 0.6f;

		void Awake()
		{
			coinNumber = GetComponent<Text> ();
		}

		public void ClearText()
		{
			if(coinNumber != null)
				coinNumber.text = String.Empty;
		}


		/// <summary>
		/// Resetting the shown value to 0 makes the label count up from zero instead of from its
		/// current number.
		/// </summary>
		public void AssignValueFromZero(ObscuredDouble value)
		{
			currentCoinDisplay = 0;
			coinNumber.text = String.Empty;
			AssignValue(value);
		}

		public void AssignValue(ObscuredDouble value) 
		{
			AssignValue(value, true);
		}

		public void AssignValue(ObscuredDouble value, bool needPunch) 
		{
			totalValue = value;
			// For example, going from 0 to 300 with the default 15 gives 20 per frame, finishing
			// 15 frames after the delay.
			deltaCount = (totalValue - currentCoinDisplay)/DefaultIntervalToCount;

			// Gaps under 1 skip both the counting and the punch and are written immediately.
			if(Math.Abs(totalValue - currentCoinDisplay) < 1)
			{
				currentCoinDisplay = value;
				// coinNumber is still null if Awake has not run yet.
				if(coinNumber == null) coinNumber = GetComponent<Text> ();

				// Format choice: the long coin format with or without the coin sign, else one
				// decimal for diamonds, else FormatDPS. postfix is only appended in the last case.
				if(isLongCoinFormat)
				{
					string numb;

					if(showCoinSign)
					{
						numb= FormatUtils.FormatCoins(currentCoinDisplay);
					}
					else
					{
						numb = FormatUtils.FormatLongCostNoSign(currentCoinDisplay);
					}

					coinNumber.text = prefix + numb;

				}
				else
				{
					if(isDiamondFormat)
					{
						String num = FormatUtils.FormatOneDecimal(currentCoinDisplay);
						coinNumber.text = prefix + num;
					}
					else
					{
						String num = FormatUtils.FormatDPS(currentCoinDisplay);
						coinNumber.text = prefix + num + postfix;
					}
				}

			}
			else
			{
				startCountingCoin = true;

				delayCount = delay;

				// The punch waits the same delay as the count and is skipped if any tween already
				// runs on this object.
				if(needPunch && !LeanTween.isTweening(gameObject))
				{
					LeanTween.scale(gameObject, new Vector3(scalePunch, scalePunch, scalePunch), DetaultPunchTime).setEase(LeanTweenType.punch).setDelay(delay);
				}
			}

		}

		void Update()
		{
			if(startCountingCoin)
			{
				// The delay is spent frame by frame before the first step is taken.
				if(delayCount > 0)
				{
					delayCount -= Time.deltaTime;
					return;
				}

				if(currentCoinDisplay != totalValue)
				{
					// Direction comes from this comparison, so the sign of deltaCount does not
					// matter. Overshoot is clamped to the target and stops the counting.
					if(currentCoinDisplay > totalValue)
					{
						currentCoinDisplay -= Math.Abs(deltaCount);

						if(currentCoinDisplay <= totalValue)
						{
							currentCoinDisplay = totalValue;
							startCountingCoin = false;

						}

					}
					else
					{
						currentCoinDisplay += Math.Abs(deltaCount);

						if(currentCoinDisplay >= totalValue)
						{
							currentCoinDisplay = totalValue;
							startCountingCoin = false;
							
						}
					}

					if(isLongCoinFormat)
					{
						string numb;

						if(showCoinSign)
						{
							numb= FormatUtils.FormatCoins(currentCoinDisplay);
						}
						else
						{
							numb = FormatUtils.FormatLongCostNoSign(currentCoinDisplay);
						}

						coinNumber.text = prefix + numb;
					}
					else
					{
						if(isDiamondFormat)
						{
							String num = FormatUtils.FormatOneDecimal(currentCoinDisplay);
							coinNumber.text = prefix + num;
						}
						else
						{
							String num = FormatUtils.FormatDPS(currentCoinDisplay);
							coinNumber.text = prefix + num + postfix;
						}
					}
				}
			}
		}

		public ObscuredDouble GetCurrentTotal()
		{
			return totalValue;
		}

	}

}
