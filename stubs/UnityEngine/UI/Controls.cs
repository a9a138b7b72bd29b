// Stand-in for Unity's UI controls (Selectable, Button, ScrollRect, CanvasScaler): they hold their values; onClick and onValueChanged run their listeners.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }

        public Image image
        {
            get { if (targetGraphic == null) targetGraphic = GetComponent<Image>(); return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        /// <summary>
        /// Ignores enclosing CanvasGroups, which Unity also checks.
        /// </summary>
        public virtual bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// A plain value: setting it neither moves content nor raises onValueChanged, as Unity
        /// would.
        /// </summary>
        public float verticalNormalizedPosition { get; set; }
        public RectTransform content { get; set; }
        public UnityEvent<Vector2> onValueChanged { get; } = new UnityEvent<Vector2>();
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
    }
}
