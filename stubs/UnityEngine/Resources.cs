// Stand-in for Unity's Resources: TextAssets read from the Resources/ folders copied to the output, blank placeholders for art and prefabs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, string> files;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache() { cache.Clear(); }

        static string FindFile(string path)
        {
            if (files == null)
            {
                files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string f in Directory.EnumerateFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories))
                {
                    string p = f.Replace('\\', '/');
                    int i = p.LastIndexOf("/Resources/", StringComparison.Ordinal);
                    if (i < 0 || p.EndsWith(".cs") || p.EndsWith(".meta")) continue;
                    string rel = p.Substring(i + 11);
                    string ext = Path.GetExtension(rel);
                    string key = rel.Substring(0, rel.Length - ext.Length);
                    if (!files.ContainsKey(key)) files[key] = f;
                }
            }
            string file;
            return files.TryGetValue(path, out file) ? file : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            o = Make(path, systemTypeInstance);
            if (o != null) cache[key] = o;
            return o;
        }

        static Object Make(string path, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(Object)) return Load(path, typeof(GameObject));
            if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            if (type == typeof(GameObject))
            {
                // Any path gives a new placeholder GameObject in this stub, even when no prefab is
                // there, unlike Unity, whose Resources.Load returns null for a missing asset.
                GameObject g = new GameObject(path, true);
                g.isPlaceholder = true;
                return g;
            }
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            // Other types get a fresh default instance named after the path, where Unity would
            // return null when nothing is stored at that path.
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = path;
            return asset;
        }
    }
}
