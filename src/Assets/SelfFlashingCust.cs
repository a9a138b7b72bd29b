/*
 * On start, ping-pongs the _FlashAmount float of the sprite's material between 0 and 0.4, each leg
 * taking 0.5 seconds, looping without end.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfFlashingCust : MonoBehaviour
	{
		public SelfFlashingCust ()
		{
		}

        void Start()
        {
            SpriteRenderer render = GetComponent<SpriteRenderer>();
            LeanTween.value(gameObject, (float alphaValue) =>
                                 {
                render.material.SetFloat("_FlashAmount", alphaValue);
            }, 0, 0.4f ,0.5f).setLoopPingPong();
        }
	}
}
