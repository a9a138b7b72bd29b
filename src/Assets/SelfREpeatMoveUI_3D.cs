/*
 * On start, after delayTime seconds, loops the object's local position between where it starts and
 * that spot offset by max_X and max_Y, interval seconds per leg.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfREpeatMoveUI_3D : MonoBehaviour
	{
		public float max_X;

		public float max_Y;

		public float delayTime;

		public float interval = 0.7f;

		public SelfREpeatMoveUI_3D ()
		{
		}

        void Start()
        {

            LeanTween.moveLocal(gameObject, new Vector3(gameObject.transform.localPosition.x + max_X, gameObject.transform.localPosition.y + max_Y, gameObject.transform.localPosition.z), interval).setDelay(delayTime).setLoopPingPong();
        }
	}
}
