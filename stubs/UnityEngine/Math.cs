// Stand-in for the Unity engine's math types: vectors, quaternions (Euler order Z, X, Y), colours,
// rectangles, Mathf and Random, with the math handed on to System.Numerics.
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        internal Num.Vector3 V => new Num.Vector3(x, y, z);
        internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        /// <summary>
        /// Scale, like Inverse, is internal here, while Unity exposes both Vector3.Scale and
        /// Quaternion.Inverse publicly, so game scripts cannot call them against this stub.
        /// </summary>
        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => From(Num.Vector3.Lerp(a.V, b.V, Mathf.Clamp01(t)));
        public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a.V, b.V);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        internal Quaternion(Num.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        internal Num.Quaternion Q => new Num.Quaternion(x, y, z, w);
        public static Quaternion identity => new Quaternion(Num.Quaternion.Identity);
        const float Rad = System.MathF.PI / 180f;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.V), angle * Rad));
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(Num.Quaternion.Lerp(a.Q, b.Q, Mathf.Clamp01(t)));
        internal static Quaternion Inverse(Quaternion q) => new Quaternion(Num.Quaternion.Inverse(q.Q));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(Num.Quaternion.Multiply(a.Q, b.Q));
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Num.Vector3.Transform(v.V, q.Q));

        // For R = Ry * Rx * Rz: x = asin(-R12), y = atan2(R02, R22), z = atan2(R10, R11).
        public Vector3 eulerAngles
        {
            get
            {
                var q = Num.Quaternion.Normalize(Q);
                float r12 = 2 * (q.Y * q.Z - q.W * q.X);
                float r02 = 2 * (q.X * q.Z + q.W * q.Y), r22 = 1 - 2 * (q.X * q.X + q.Y * q.Y);
                float r10 = 2 * (q.X * q.Y + q.W * q.Z), r11 = 1 - 2 * (q.X * q.X + q.Z * q.Z);
                return new Vector3(Wrap(System.MathF.Asin(System.Math.Clamp(-r12, -1f, 1f))), Wrap(System.MathF.Atan2(r02, r22)), Wrap(System.MathF.Atan2(r10, r11)));
            }
        }

        static float Wrap(float rad) { float d = rad / Rad % 360f; return d < 0 ? d + 360f : d; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Sin(float f) => System.MathF.Sin(f);
        public static float Abs(float f) => System.MathF.Abs(f);
        public static float Floor(float f) => System.MathF.Floor(f);
        public static int FloorToInt(float f) => (int)System.MathF.Floor(f);
        /// <summary>
        /// Clamp01 is internal here, unlike Unity's public Mathf.Clamp01, so it serves only the
        /// stub's own Lerp methods.
        /// </summary>
        internal static float Clamp01(float f) => System.Math.Clamp(f, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
    }
}
