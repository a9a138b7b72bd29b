/*
 * On start, after delayTime seconds, loops a UI element between its anchored position and that
 * position offset by max_X and max_Y, interval seconds per leg.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfRepeatMoveUI : MonoBehaviour
	{
		public float max_X;

		public float max_Y;

		public float delayTime;

		public float interval = 0.7f;

		public SelfRepeatMoveUI ()
		{
		}

        void Start()
        {
            {
                // The end point is read once here, so an anchored y of 20 with max_Y 5 loops
                // between 20 and 25.
                LeanTween.move(this.GetComponent<RectTransform>(), new Vector3(this.GetComponent<RectTransform>().anchoredPosition3D.x + this.max_X, this.GetComponent<RectTransform>().anchoredPosition3D.y + this.max_Y, this.GetComponent<RectTransform>().anchoredPosition3D.z), this.interval).setDelay(this.delayTime).setLoopPingPong();
            }
        }
	}
}
