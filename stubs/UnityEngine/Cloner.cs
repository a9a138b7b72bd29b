// Stand-in for Unity's Instantiate copying: clones a hierarchy and its serialized fields, remapping inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (src == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> made = new List<Component>();
            GameObject clone = CopyTree(src, map, made);
            clone.name = src.name + "(Clone)";
            foreach (Component c in made) CopyFields(c, (Component)map[c], map);
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Button) Engine.RewireClone((Button)kv.Key, (Button)kv.Value, map);

            Transform t = clone.transform;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            foreach (GameObject g in clone.Descendants(true)) g.isAsset = parent != null && parent.gameObject.isAsset;
            if (!clone.isAsset && parent == null) Engine.AddRoot(clone);
            if (pos.HasValue)
            {
                t.position = pos.Value;
                t.rotation = rot.Value;
            }
            else if (parent == null || worldPositionStays)
            {
                t.position = src.transform.position;
                t.rotation = src.transform.rotation;
            }

            List<Component> comps = new List<Component>();
            foreach (GameObject g in clone.Descendants(true)) comps.AddRange(g.components);
            if (!clone.isAsset) foreach (Component c in comps) Engine.Register(c);
            foreach (Component c in comps) Engine.Fill(c, clone.activeInHierarchy);
            if (clone.activeInHierarchy) Engine.ActivationChanged(clone, true);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject g = new GameObject(src.name, true);
            g.activeFlag = src.activeFlag;
            g.isPlaceholder = src.isPlaceholder;
            map[src] = g;
            RectTransform st = (RectTransform)src.transform, gt = (RectTransform)g.transform;
            gt.localPosition = st.localPosition;
            gt.localRotation = st.localRotation;
            gt.localScale = st.localScale;
            gt.sizeDelta = st.sizeDelta;
            gt.pivot = st.pivot;
            map[st] = gt;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = Engine.IsStub(c.GetType()) ? (Component)c.ShallowCopy() : (Component)Activator.CreateInstance(c.GetType(), true);
                copy.awoken = copy.started = copy.enabledCalled = false;
                copy.gameObject = g;
                if (c is Behaviour) ((Behaviour)copy).enabledFlag = ((Behaviour)c).enabledFlag;
                g.components.Add(copy);
                map[c] = copy;
                made.Add(c);
            }
            foreach (Transform ch in src.transform.children)
            {
                if (ch.gameObject.destroyed) continue;
                GameObject cg = CopyTree(ch.gameObject, map, made);
                cg.transform.parentT = gt;
                gt.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(Component c, Component copy, Dictionary<Object, Object> map)
        {
            bool stub = Engine.IsStub(c.GetType());
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsStatic || f.IsLiteral) continue;
                    if (!stub && !IsSerialized(f)) continue;
                    object v = Copy(f.GetValue(c), map, stub);
                    if (v != Skip) f.SetValue(copy, v);
                }
            }
        }

        static object Copy(object v, Dictionary<Object, Object> map, bool stub)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null)
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            for (Type x = t; x != null; x = x.BaseType)
                if (x.Namespace == "UnityEngine.Events") return Activator.CreateInstance(t);
            Array array = v as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object x = Copy(array.GetValue(i), map, stub);
                    if (x == Skip) return Skip;
                    copy.SetValue(x, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                {
                    object x = Copy(e, map, stub);
                    if (x == Skip) return Skip;
                    l.Add(x);
                }
                return l;
            }
            if (stub) return v;
            // A serializable class value is copied one level deep only. Its lists and arrays stay
            // shared with the original, and any scene references in it still point into the
            // original tree. Unity deep-copies such values and remaps those references to the
            // clone.
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !(t.Namespace ?? "").StartsWith("System")) return memberwiseClone.Invoke(v, null);
            return Skip;
        }
    }
}
