/*
 * Gives a UIButtonII on the same object a squash-and-pop scale response. Touch shrinks the target
 * to selectEffect; release resets it and then enlarges it to scaleEffect, and Update eases it back
 * down to 1 at 0.03 per frame. The scaled transform is alternativeObject if set, else
 * alternativeTarget, else this object's own transform. DefaultScale and DefaultScaleY multiply the
 * factor, so the rest size need not be 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class UIButtonEffect : MonoBehaviour
    {
        public SpriteRenderer alternativeTarget;

        public GameObject alternativeObject;

        Transform rt;

        public bool callByCode;

        private UIButtonII targetButton;

        public float DefaultScale = 1f;

        public float DefaultScaleY = 1f;

        public float scaleEffect = 1.2f;

        public float selectEffect = 0.9f;

        /// <summary>
        /// Current factor applied to both default scales; 1 means rest size.
        /// </summary>
        private float scale = 1f;

        public UIButtonEffect()
        {
        }

        void Start()
        {
            // Needs a UIButtonII on this object whenever callByCode is off, since Start subscribes
            // to its events below.
            this.targetButton = base.gameObject.GetComponent<UIButtonII>();
            if (base.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                if (alternativeObject != null)
                {
                    rt = alternativeObject.transform;
                }
                else if (alternativeTarget == null)
                {
                    rt = base.gameObject.GetComponent<SpriteRenderer>().transform;
                }
                else
                {
                    rt = alternativeTarget.transform;
                }
            }
            else
            {
                if (alternativeObject != null)
                {
                    rt = alternativeObject.transform;
                }
                else if (alternativeTarget == null)
                {
                    rt = base.gameObject.GetComponent<RectTransform>().transform;
                }
                else
                {
                    rt = alternativeTarget.transform;
                }
            }


            // With callByCode on, no listeners are attached and callers must run SelectEffect,
            // PressEffect and OnExitSuddenly themselves.
            if (!this.callByCode)
            {
                this.targetButton.onTouchListener += SelectEffect; 
                // Added before PressEffect, so on release the reset to 1 runs first and
                // PressEffect's enlarged scale is the one left.
                this.targetButton.onReleaseListener += OnExitSuddenly;
                this.targetButton.onReleaseListener += PressEffect; 
            }
        }

        public void OnExitSuddenly()
        {
            this.scale = 1f;
            rt.localScale = new Vector3(this.scale * this.DefaultScale, this.scale * this.DefaultScaleY, this.scale * this.DefaultScale);
        }

        public void SelectEffect()
        {
            this.scale = this.selectEffect;
            rt.localScale = new Vector3(this.scale * this.DefaultScale, this.scale * this.DefaultScaleY, this.scale * this.DefaultScale);
        }

        public void PressEffect()
        {
            this.scale = this.scaleEffect;
            rt.localScale = new Vector3(this.scale * this.DefaultScale, this.scale * this.DefaultScaleY, this.scale * this.DefaultScale);
        }

        void Update()
        {
            // Only scales above 1 decay; the shrunken select scale (0.9 by default) stays until
            // release or OnExitSuddenly.
            if (this.scale > 1f)
            {
                // Example: from 1.2 at 0.03 per frame, the sixth step gives 1.02 and the seventh
                // is clamped to 1.
                this.scale -= 0.03f;
                if (this.scale < 1f)
                {
                    this.scale = 1f;
                }
                rt.localScale = new Vector3(this.scale * this.DefaultScale, this.scale * this.DefaultScaleY, this.scale * this.DefaultScale);
            }
        }
    }
}
