/*
 * Flies a burst of star images from a source RectTransform to targetPosition along randomised
 * curved paths, and pools the star objects it creates. EmitNoRandomRT sets up each star's value,
 * label and start spot, fades it in and moves it with a delay staggered by its index. On arrival
 * it hides the star for reuse and punches starIcon. A static instance, set in Awake unless
 * skipInstance is on, lets other code reach the manager through GetInstance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	public class StarEmitterManager2D : MonoBehaviour
	{
        public GameObject diamondObj;

        public GameObject diamondsRef;

		public RectTransform targetPosition;

		/// <summary>
		/// Round-robin cursor into diamondList; it only grows once the pool is full.
		/// </summary>
		private int pointer;

        /// <summary>
        /// Pool of every star created; hidden stars stay in it and are picked again by pointer.
        /// </summary>
        private List<RollingStar2D> diamondList = new List<RollingStar2D>();

        public ParticleSystem[] collectPE;

        private float originalX = 1f;

        /// <summary>
        /// Pool size: new stars are created until the list holds more than 30, then existing ones
        /// are reused.
        /// </summary>
        private int DEFAULT_LIMIT = 30;

        public Image starIcon;
        private static StarEmitterManager2D instance;

		private Color alpha0 = new Color(1f, 1f, 1f, 0f);
        public bool skipInstance = false;

		public static StarEmitterManager2D GetInstance()
		{
			return StarEmitterManager2D.instance;
		}

		private void Awake()
		{
            // With skipInstance on, this copy does not replace the shared instance returned by
            // GetInstance.
            if(!skipInstance)
			    StarEmitterManager2D.instance = this;
		}

		public void EmitNoRandomRT(ObscuredDouble val, RectTransform pos, ObscuredInt numberOfDiamond, bool isSpecial)
		{
			double num = 0;
			// A count of zero or less emits nothing.
			for (int i = 0; i < numberOfDiamond; i++)
			{
                // Declared inside the loop so each completion callback captures its own star.
                RollingStar2D diamond = null;
				// Creation stops once the list holds 31; after that stars are reused by pointer
				// modulo 30, e.g. pointer 31 reuses index 1, so reuse picks indexes 0 to 29.
				if (this.diamondList.Count > this.DEFAULT_LIMIT)
				{
					diamond = this.diamondList[this.pointer % this.DEFAULT_LIMIT];
					this.pointer++;
				}
				else
				{
					if (this.diamondsRef == null)
					{
						Debug.Log("No ref diamond");
					}
					diamond = UnityEngine.Object.Instantiate<GameObject>(this.diamondsRef).GetComponent<RollingStar2D>();
					// New stars are placed under this manager's parent, beside it in the
					// hierarchy.
					diamond.transform.parent = base.gameObject.transform.parent;
					this.diamondList.Add(diamond);
				}
				diamond.gameObject.SetActive(true);
				diamond.transform.localScale = Vector3.one;
				diamond.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				diamond.transform.position = pos.transform.position;
                diamond.index = i;
				diamond.diamondvalue = val;

                diamond.addValue.text = "+" + FormatUtils.FormatNoDecimal(val);


				// Point one third of the way from source to target; twoThirds below is two thirds
				// of the way. Example: source x 0 and target x 300 give 100 and 200.
				Vector3 oneThird = new Vector3((2f * pos.transform.position.x + 1f * this.targetPosition.transform.position.x) / 3f, (2f * pos.transform.position.y + 1f * this.targetPosition.transform.position.y) / 3f, (2f * pos.transform.position.z + 1f * this.targetPosition.transform.position.z) / 3f);

				Vector3 twoThirds = new Vector3((1f * pos.transform.position.x + 2f * this.targetPosition.transform.position.x) / 3f, (1f * pos.transform.position.y + 2f * this.targetPosition.transform.position.y) / 3f, (1f * pos.transform.position.z + 2f * this.targetPosition.transform.position.z) / 3f);
				// x becomes target x minus up to 22 percent of it, and y is scaled by 0.95 to
				// 1.05. Example: target x 300 lands between 234 and 300. The jitter scales world
				// coordinates, so it grows with distance from the origin.
				Vector3 nearTarget =  new Vector3(this.targetPosition.transform.position.x + this.targetPosition.transform.position.x * -1.1f / 1f * UnityEngine.Random.Range(0f, 0.2f) / 1f, this.targetPosition.transform.position.y * UnityEngine.Random.Range(0.95f, 1.05f) / 1f, this.targetPosition.transform.position.z);
				// LeanTween moves along four points as one curved segment, from the first point to
				// the last, with the two middle points bending the path.
				Vector3[] path = new Vector3[]
				{
					pos.transform.position,
					twoThirds,
					oneThird,
					nearTarget
				};
				// Until its delayed move starts, the star sits at this spot, jittered by up to 15
				// percent per axis; the path itself still begins exactly at pos.
				diamond.transform.position = new Vector3(pos.transform.position.x * UnityEngine.Random.Range(0.85f, 1.15f), pos.transform.position.y * UnityEngine.Random.Range(0.85f, 1.15f), pos.transform.position.z);
				// Starts fully transparent so it is hidden while it waits for its stagger delay.
				diamond.GetComponent<Image>().color = alpha0;
				// Staggered by index: the fifth star (i = 4) fades in and starts moving 0.4
				// seconds after the first.
				LeanTween.alpha(diamond.GetComponent<RectTransform>(), 1, 0.2f).setDelay(0.1f * i).setFrom(0);
				LeanTween.move(diamond.gameObject, path, 1.2f).setDelay(0.1f * i).setEase(LeanTweenType.easeInOutQuad).setOnComplete (delegate {
                    // Value cleared and star hidden so the pool can hand it out again.
                    diamond.diamondvalue = 0;
					diamond.gameObject.SetActive(false);
                    if (diamond.index < this.collectPE.Length)
					{
					}
					// Skipped while starIcon is already tweening, so many stars arriving close
					// together don't stack punches.
					if (!LeanTween.isTweening(starIcon.gameObject))
					{
                        // Reset to 1 first so each punch starts from the rest size.
                        starIcon.transform.localScale = Vector3.one;
                        LeanTween.scale(starIcon.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.punch);
					}


				});
			}
		}
	}
}
