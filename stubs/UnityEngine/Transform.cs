// Stand-in for Unity's Transform and RectTransform: hierarchy, local/world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.isAsset) Engine.AddRoot(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool now = gameObject.activeInHierarchy;
            if (was != now) Engine.ActivationChanged(gameObject, now);
        }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public void SetAsLastSibling()
        {
            // Root objects keep their order here, though Unity also reorders scene roots.
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Add(this);
        }

        /// <summary>
        /// Multiplies local scales up the parent chain and ignores rotation, so it differs from
        /// Unity's lossyScale when a rotated parent is scaled non-uniformly.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform t = parentT; t != null; t = t.parentT) s = Vector3.Scale(s, t.localScale);
                return s;
            }
        }
        public Quaternion rotation
        {
            get { return parentT != null ? parentT.rotation * localRotation : localRotation; }
            set { localRotation = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value; }
        }
        public Vector3 position
        {
            get { return parentT != null ? parentT.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parentT != null ? parentT.InverseTransformPoint(value) : value; }
        }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Copies localPosition directly and ignores anchors, which Unity's anchoredPosition takes
        /// into account.
        /// </summary>
        public Vector2 anchoredPosition { get { return new Vector2(localPosition.x, localPosition.y); } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
    }
}
