// Stand-in for Unity: UnityEngine.Random, backed by a seeded System.Random.
namespace UnityEngine
{
    /// <summary>
    /// Unity-style random values, all drawn from one System.Random with a fixed seed, so every run
    /// repeats the same sequence, unlike Unity, whose seed changes from run to run.
    /// </summary>
    public static class Random
    {
        private static System.Random rng = new System.Random(0x5EED);

        /// <summary>A float in [min, max] (both ends included, as Unity does).</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);

        /// <summary>An int in [min, max); min when max &lt;= min.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
                return minInclusive;
            return rng.Next(minInclusive, maxExclusive);
        }

        public static float value => (float)rng.NextDouble();

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = rng.NextDouble() * 2.0 * System.Math.PI;
                double r = System.Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(r * System.Math.Cos(angle)), (float)(r * System.Math.Sin(angle)));
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (v.sqrMagnitude > 1f);
                return v;
            }
        }

        public static Vector3 onUnitSphere => insideUnitSphere.normalized;

        public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
    }
}
