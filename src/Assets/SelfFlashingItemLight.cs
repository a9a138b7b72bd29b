/*
 * On start, loops the Image's RectTransform scale between its current size and 1.4 on every axis,
 * 0.8 seconds each way.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class SelfFlashingItemLight : MonoBehaviour
    {
        public SelfFlashingItemLight()
        {
        }

        void Start()
        {
            LeanTween.scale(GetComponent<UnityEngine.UI.Image>().rectTransform, new Vector3(1.4f, 1.4f, 1.4f), 0.8f).setLoopPingPong();
        }
    }
}
