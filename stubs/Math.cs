// Stand-in for Unity's maths types (Vector2, Vector3, Quaternion, Color, Rect, Mathf, Random),
// written from the calls in src/: not Unity's code.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        /// <summary>
        /// The unsigned angle between the two, in degrees
        /// </summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            float lengths = Distance(from, zero) * Distance(to, zero);
            // Gives 0 only when the product of the lengths is exactly zero. Unity gives 0 whenever
            // that product falls below a tiny epsilon, so near-zero vectors can give other angles
            // here.
            return lengths == 0 ? 0 : MathF.Acos(Mathf.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) / Mathf.Deg2Rad;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>
        /// Rotation by z degrees about the z axis, then x about the x axis, then y about the y axis
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Multiply(Multiply(About(y, 0, 1, 0), About(x, 1, 0, 0)), About(z, 0, 0, 1));
        }

        static Quaternion About(float degrees, float x, float y, float z)
        {
            float sin = MathF.Sin(degrees * Mathf.Deg2Rad / 2f);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(degrees * Mathf.Deg2Rad / 2f));
        }

        static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color grey { get { return gray; } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float Sin(float f)
        {
            return MathF.Sin(f);
        }

        public static float Cos(float f)
        {
            return MathF.Cos(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// A whole number from min up to, not including, max
        /// </summary>
        public static int Range(int min, int max)
        {
            // System.Random.Next throws ArgumentOutOfRangeException when min exceeds max, where
            // Unity's Random.Range does not throw.
            return random.Next(min, max);
        }
    }
}
