/*
 * On start, loops the RectTransform's scale between its current size and the scale field on every
 * axis, interval seconds per leg.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfScalingImage : MonoBehaviour
	{
		public float scale = 1.1f;

		public float interval = 1f;

		public SelfScalingImage ()
		{
		}

        void Start()
        {
            LeanTween.scale(this.GetComponent<RectTransform>(), new Vector3(scale, scale, scale), this.interval).setLoopPingPong();
        }
	}
}
