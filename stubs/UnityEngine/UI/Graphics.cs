// Stand-in for Unity's UI graphics (Graphic, MaskableGraphic, Image, Text): they hold their values, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        private Material m_Material;

        /// <summary>
        /// Without an assigned material this makes a private one, where Unity returns the shared
        /// default material.
        /// </summary>
        public virtual Material material { get { return m_Material ?? (m_Material = new Material { name = name }); } set { m_Material = value; } }

        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {

        public Sprite sprite { get; set; }
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
        private float m_FillAmount = 1f;

        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
    }
}
