/*
 * Adds a pressed-button scale response to a uGUI Button, with alternativeTarget taken as a
 * RectTransform and scaled directly. Pointer down shrinks it to selectEffect if the button is
 * interactable, a click pops it to scaleEffect, and pointer exit snaps it back. Update shrinks any
 * scale above 1 by 0.03 per frame until it rests at 1. Start sets up the listeners through onClick
 * and an EventTrigger unless callByCode is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class UIClickEffectII : MonoBehaviour
    {
        public RectTransform alternativeTarget;

        private RectTransform rt;

        public bool callByCode;

        private Button targetButton;

        public float DefaultScale = 1f;

        public float DefaultScaleY = 1f;

        public float scaleEffect = 1.2f;

        public float selectEffect = 0.9f;

        /// <summary>
        /// Factor multiplied into DefaultScale and DefaultScaleY; 1 is the rest size.
        /// </summary>
        private float scale = 1f;

        public UIClickEffectII()
        {
        }

        void Start()
        {
            // A Button must be present even when callByCode is set, because SelectEffect checks
            // IsInteractable on it.
            this.targetButton = base.gameObject.GetComponent<Button>();
            if (alternativeTarget == null)
            {
                // Without alternativeTarget, this object must carry an Image whose RectTransform
                // is scaled.
                rt = base.gameObject.GetComponent<Image>().rectTransform;
            }
            else
            {
                rt = alternativeTarget;
            }
            // With callByCode on, no listeners are added, so callers must drive the effects
            // themselves.
            if (!this.callByCode)
            {
                base.gameObject.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        this.PressEffect();
                    });
                // An existing EventTrigger is reused and editor-made entries stay; entries from
                // here are added alongside them.
                EventTrigger eventTrigger = base.gameObject.GetComponent<EventTrigger>();
                if (eventTrigger == null)
                {
                    eventTrigger = base.gameObject.AddComponent<EventTrigger>();
                }
                EventTrigger.Entry entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerDown;
                entry.callback.AddListener(delegate(BaseEventData data)
                    {
                        this.SelectEffect();
                    });
                // Start adds these entries once per run of Start; nothing here removes them.
                eventTrigger.triggers.Add(entry);
                entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerExit;
                entry.callback.AddListener(delegate(BaseEventData data)
                    {
                        this.OnExitSuddenly();
                    });
                eventTrigger.triggers.Add(entry);
            }
        }

        public void OnExitSuddenly()
        {
            this.scale = 1f;
            rt.localScale = new Vector3(this.scale * this.DefaultScale, this.scale * this.DefaultScaleY, this.scale * this.DefaultScale);
        }

        public void SelectEffect()
        {
            // Non-interactable buttons don't shrink; uGUI does not raise onClick for them either,
            // so PressEffect stays idle too.
            if (this.targetButton.IsInteractable())
            {
                this.scale = this.selectEffect;
                rt.localScale = new Vector3(this.scale * this.DefaultScale, this.scale * this.DefaultScaleY, this.scale * this.DefaultScale);
            }
        }

        public void PressEffect()
        {
            this.scale = this.scaleEffect;
            rt.localScale = new Vector3(this.scale * this.DefaultScale, this.scale * this.DefaultScaleY, this.scale * this.DefaultScale);
        }

        void Update()
        {
            // Shrunken scales below 1 are left alone; only the pop above 1 decays.
            if (this.scale > 1f)
            {
                // Example: a pop to 1.2 falls 0.03 per frame, reaching 1.02 after six frames and
                // clamping to 1 on the seventh.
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
