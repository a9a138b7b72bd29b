// Stand-in for Unity's Rect: a 2D rectangle.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.width = width; this.height = height; }
    }
}
