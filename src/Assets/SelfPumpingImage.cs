/*
 * On start, after delay_Call seconds, bounces the RectTransform between its anchored position and
 * a point Move_Y units lower with elastic easing, 0.8 seconds per leg; Stop cancels every
 * LeanTween on the object.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfPumpingImage : MonoBehaviour
	{
        public float delay_Call;

		public float Move_Y = 9f;

		void Start ()
		{
            Vector3 originPos = GetComponent<RectTransform>().anchoredPosition3D;
            LeanTween.move(GetComponent<RectTransform>(), new Vector3(originPos.x, originPos.y - Move_Y, originPos.z), 0.8f).setEase(LeanTweenType.easeInElastic).setLoopPingPong().setDelay(delay_Call);
		}
        public void Stop()
        {
            LeanTween.cancel(gameObject);
        }
	}
}
