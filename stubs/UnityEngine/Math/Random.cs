// Stand-in for Unity's Random: draws from one System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        public static int Range(int min, int max)
        {
            if (max > min) return rng.Next(min, max);
            if (max == min) return min;
            return max + 1 + rng.Next(min - max);
        }

        public static float Range(float min, float max)
        {
            // Draws from [min, max) before float rounding, whereas Unity's float Range includes
            // max.
            return min + (float)(rng.NextDouble() * (max - min));
        }
    }
}
