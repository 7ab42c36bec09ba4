// Stand-in for UnityEngine.Random: one shared generator.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>0 to 1, both ends included.</summary>
        public static float value { get { return rng.Next(0x1000001) / (float)0x1000000; } }

        /// <summary>min to max, both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>min included, max excluded; min when they are equal; (max, min] when max is below min.</summary>
        public static int Range(int min, int max)
        {
            if (min < max) return rng.Next(min, max);
            if (min == max) return min;
            return max + 1 + rng.Next(min - max);
        }
    }
}
