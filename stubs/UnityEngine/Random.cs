// Stand-in for the Unity engine (UnityEngine.Random): the engine can't be had here; a seeded System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static int s_seed = Environment.TickCount;
        static System.Random s_rng = new System.Random(s_seed);

        public static int seed
        {
            get => s_seed;
            set { s_seed = value; s_rng = new System.Random(value); }
        }

        public static void InitState(int seed) { Random.seed = seed; }

        /// <summary>
        /// Never reaches 1 here, because NextDouble stays below 1, while Unity's value and float
        /// Range can return the upper end.
        /// </summary>
        public static float value => (float)s_rng.NextDouble();

        public static float Range(float min, float max) => min + (float)s_rng.NextDouble() * (max - min);

        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return s_rng.Next(min, max);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_rng.NextDouble() * Math.PI * 2.0;
                double r = Math.Sqrt(s_rng.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * r), (float)(Math.Sin(angle) * r));
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                double z = s_rng.NextDouble() * 2.0 - 1.0;
                double angle = s_rng.NextDouble() * Math.PI * 2.0;
                double r = Math.Sqrt(1.0 - z * z);
                return new Vector3((float)(Math.Cos(angle) * r), (float)(Math.Sin(angle) * r), (float)z);
            }
        }

        public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Pow(s_rng.NextDouble(), 1.0 / 3.0);

        public static Quaternion rotation
        {
            get
            {
                double u1 = s_rng.NextDouble(), u2 = s_rng.NextDouble(), u3 = s_rng.NextDouble();
                double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(2 * Math.PI * u2)), (float)(a * Math.Cos(2 * Math.PI * u2)),
                    (float)(b * Math.Sin(2 * Math.PI * u3)), (float)(b * Math.Cos(2 * Math.PI * u3)));
            }
        }

        public static Quaternion rotationUniform => rotation;

        public static Color ColorHSV() => Color.HSVToRGB(value, value, value);
    }
}
