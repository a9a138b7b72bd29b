// Stand-in for Unity's GameObject: components, active state, component lookup and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool isAsset;
        public bool isPlaceholder;
        internal readonly int madeInFrame = Engine.frameCount;

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Every object starts with a RectTransform here, whereas Unity gives a plain Transform
            // to objects outside a UI canvas.
            RectTransform tr = new RectTransform();
            tr.gameObject = this;
            components.Add(tr);
            if (!asset) Engine.AddRoot(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return !isAsset && !destroyed && ActiveChain; } }
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.activeFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActivationChanged(this, now);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // A blank placeholder gains an engine part whenever asked, a game script only in the frame it was made, as its loader asks.
            if (isPlaceholder && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && (Engine.IsStub(type) || madeInFrame == Engine.frameCount)) return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

        internal IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeFlag) yield break;
            yield return this;
            foreach (Transform ch in transform.children.ToList())
                foreach (GameObject g in ch.gameObject.Descendants(includeInactive)) yield return g;
        }
        internal IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !ActiveChain) return Enumerable.Empty<Component>();
            return Descendants(includeInactive).SelectMany(g => g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList());
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = ComponentsInChildren(typeof(T), includeInactive).FirstOrDefault();
            // On a placeholder an empty search falls back to GetComponent, which may add the
            // component, whereas Unity returns null.
            if (c == null && isPlaceholder) return GetComponent<T>();
            return (T)(object)c;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponents<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToList())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                received |= Engine.CallByName(c, methodName, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Only a whole-name match is found, so a "Parent/Child" path finds nothing, unlike
            // Unity's Find, which accepts paths.
            return Engine.AllObjects(false).FirstOrDefault(g => g.name == name);
        }
    }
}
