/*
 * Shows a number in a UI Text that counts from its shown value toward a newly assigned total, one
 * fixed step per frame, with a punch-scale pop when a count starts. AssignValue sets the target
 * and the step size; Update then moves currentCoinDisplay and reformats the text each frame until
 * it reaches the target. The formatter is chosen by isRankLabel first, then isCoins, with the DPS
 * formatter as the fallback. devision, set in Awake, is how many frames a count takes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	public class SelfTextCountingLabel : MonoBehaviour
	{
		/// <summary>
		/// Set by AssignValue when a count starts and cleared by Update once the shown value
		/// reaches totalValue.
		/// </summary>
		private bool startCountingCoin;

		/// <summary>
		/// Value currently on screen; it trails totalValue during a count and equals it afterwards.
		/// </summary>
		private double currentCoinDisplay;

		/// <summary>
		/// Signed step per frame; Update uses only its size and picks the direction by comparing
		/// with totalValue.
		/// </summary>
		private double deltaCount;

        private ObscuredDouble totalValue = 0;

        /// <summary>
        /// The gap to the target is split into this many equal steps, one per frame.
        /// </summary>
        private double devision = 20f;

		private Text coinNumber;

        public string postFix = string.Empty;

        public string preFix = string.Empty;

        public bool isCoins;

        public bool isRankLabel;

        public bool isLongCount;

		public float scalePunch = 1.2f;

		public SelfTextCountingLabel ()
		{
		}

        void Awake()
        {
            this.coinNumber = GetComponent<Text>();
            if (isRankLabel)
            {
                this.devision = 40;
            }
            // Checked after isRankLabel, so a label with both flags counts in 50 steps, not 40.
            if (isLongCount)
            {
                this.devision = 50;
            }
        
        }

		/// <summary>
		/// Resets the shown value so the count runs from 0 up to value.
		/// </summary>
		public void AssignValueFromZero (ObscuredDouble value)
		{
			this.currentCoinDisplay = 0f;
			this.AssignValue (value);
		}

        /// <summary>
        /// Sets the text without touching the counting state, so a count still running overwrites
        /// it on the next Update.
        /// </summary>
        public void AssignFullText(string value)
        {
            this.coinNumber.text = value;
        }

        public void AssignColor(Color color)
        {
            this.coinNumber.color = color;
        }

		public void AssignValue (ObscuredDouble value)
		{
			try
			{
			    // Covers calls that arrive before Awake has cached the Text component.
			    if (this.coinNumber == null)
			    {
                    this.coinNumber = GetComponent<Text>();
			    }

                totalValue = value;
				// Example: target 1000, shown 0 and devision 20 give a step of 50, so Update
				// reaches 1000 after 20 frames; counting from 1000 to 0 gives -50, which Update
				// applies as a subtraction of 50.
				this.deltaCount = (this.totalValue - this.currentCoinDisplay) / this.devision;
                // Gaps under 1 are not animated: the shown value snaps to the target and is
                // formatted once here.
                if (Math.Abs(this.totalValue - this.currentCoinDisplay) < 1)
                {
                    this.currentCoinDisplay = (double)value;
                    if (isRankLabel)
                    {
                        this.coinNumber.text = preFix + FormatUtils.FormatCoinsForRank(value);
                    }
                    else if (this.isCoins)
                    {
                        string coinString = FormatUtils.FormatCoins(value);
                        this.coinNumber.text = preFix + coinString;
                    }
                    else
                    {
                        string diamondString = FormatUtils.FormatDPS(value);
                        // Only this branch appends postFix; the rank and coin branches leave it
                        // off.
                        this.coinNumber.text = preFix + diamondString + postFix;
                    }
                }
                else
                {
                    // Update does the stepping from here, using the deltaCount computed above.
                    this.startCountingCoin = true;
                    // Skips the pop while any tween runs on this object, so repeated assignments
                    // during a pop don't stack scale tweens.
                    if (!LeanTween.isTweening(this.gameObject))
                    {
                        if (isRankLabel)
                        {
                            LeanTween.scale(this.gameObject, new Vector3(this.scalePunch, this.scalePunch, this.scalePunch), 1f).setEase(LeanTweenType.punch);
                        }else{
                         
                                LeanTween.scale(this.gameObject, new Vector3(this.scalePunch, this.scalePunch, this.scalePunch), 0.6f).setEase(LeanTweenType.punch);
                         
                        }
                    }
                }
			}
			catch (Exception ex)
			{
                // Any failure, such as a missing Text component, is logged here and not rethrown.
                Debug.LogError(ex.ToString());
			}
		}

        void Update()
        {
            if (this.startCountingCoin)
            {
                // Steps are per frame, not per second, so how long a count lasts depends on the
                // frame rate.
                if (this.currentCoinDisplay != totalValue)
                {
                    if (this.currentCoinDisplay > totalValue)
                    {
                        this.currentCoinDisplay -= Math.Abs(this.deltaCount);
                        // Clamps the last downward step so it lands exactly on totalValue and ends
                        // the count.
                        if (this.currentCoinDisplay <= totalValue)
                        {
                            this.currentCoinDisplay = totalValue;
                            this.startCountingCoin = false;
                        }
                    }
                    else
                    {
                        this.currentCoinDisplay += Math.Abs(this.deltaCount);
                        // Clamps overshoot, e.g. shown 990 with a step of 50 becomes 1000, not
                        // 1040, and the count ends.
                        if (this.currentCoinDisplay >= totalValue)
                        {
                            this.currentCoinDisplay = totalValue;
                            this.startCountingCoin = false;
                        }
                    }
                    // Same formatter choice as the snap branch in AssignValue, with postFix again
                    // only on the DPS branch.
                    if(isRankLabel){
                        this.coinNumber.text = preFix + AssemblyCSharp.FormatUtils.FormatCoinsForRank(this.currentCoinDisplay);
                    }else if (this.isCoins)
                    {
                        string coinString = FormatUtils.FormatCoins(currentCoinDisplay);
                         this.coinNumber.text = preFix + coinString;
                       }
                    else
                    {
                        string diamondString = FormatUtils.FormatDPS(currentCoinDisplay);
                        this.coinNumber.text = preFix + diamondString + postFix;
                    }
                }
            }
        }
	}
}
