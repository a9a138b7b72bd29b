/*
 * On start, after delayTime seconds, turns the RectTransform to 359.9 degrees over interval
 * seconds, then restarts from its start angle in a clamped loop.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfRotatingImage : MonoBehaviour
	{
        public float delayTime;

		public float interval = 0.7f;

		public SelfRotatingImage ()
		{
		}

        void Start()
        {
            LeanTween.rotate(this.GetComponent<RectTransform>(), 359.9f, this.interval).setDelay(this.delayTime).setLoopClamp();
        }
	}
}
