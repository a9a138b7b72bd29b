// Stand-in for Unity's assets (TextAsset, Sprite, Texture, Material, Font, AudioClip): named holders of their values.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite reports a fixed 100 by 100 rect here, whereas a Unity sprite's rect comes
        /// from its texture region.
        /// </summary>
        public Rect rect = new Rect(0f, 0f, 100f, 100f);
    }

    public class Texture : Object { }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color = Color.white;

        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { Texture v; return textures.TryGetValue(name, out v) ? v : null; }
    }
}
