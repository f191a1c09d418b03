// Stand-in for Unity's math types (Vector3, Quaternion, Color, Mathf): only what the scripts call,
// with System.Numerics doing the work. Unity's conventions: y is up, z is forward, Euler angles
// turn about z, then x, then y.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }
        internal static Vector3 From(Num.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public float magnitude { get { return N.Length(); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.N + b.N); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.N - b.N); }
        public static Vector3 operator -(Vector3 a) { return From(-a.N); }
        public static Vector3 operator *(Vector3 a, float d) { return From(a.N * d); }
        public static Vector3 operator *(float d, Vector3 a) { return From(a.N * d); }
        public static Vector3 operator /(Vector3 a, float d) { return From(a.N / d); }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static float Angle(Vector3 from, Vector3 to)
        {
            float m = from.magnitude * to.magnitude;
            if (m < 1e-10f) return 0;
            float cos = Math.Clamp(Num.Vector3.Dot(from.N, to.N) / m, -1f, 1f);
            return (float)(Math.Acos(cos) * 180 / Math.PI);
        }

        /// <summary>Turns from a toward b by t, the length eased between the two.</summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            Vector3 na = a.normalized, nb = b.normalized;
            float angle = Angle(na, nb) * (float)Math.PI / 180;
            float length = a.magnitude + (b.magnitude - a.magnitude) * t;
            if (angle < 1e-4f || Math.Abs(angle - Math.PI) < 1e-4f)
                return (na + (nb - na) * t).normalized * length;
            float s = (float)Math.Sin(angle);
            Vector3 dir = na * ((float)Math.Sin((1 - t) * angle) / s) + nb * ((float)Math.Sin(t * angle) / s);
            return dir * length;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        internal Quaternion(Num.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        internal Num.Quaternion N { get { return new Num.Quaternion(x, y, z, w); } }

        public static Quaternion identity { get { return new Quaternion(System.Numerics.Quaternion.Identity); } }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        public static Quaternion Euler(float x, float y, float z)
        {
            const float rad = (float)Math.PI / 180;
            return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.N * b.N); }
        public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.From(System.Numerics.Vector3.Transform(v.N, q.N)); }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(System.Numerics.Quaternion.Inverse(q.N)); }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(System.Numerics.Quaternion.Normalize(System.Numerics.Quaternion.Slerp(a.N, b.N, Math.Clamp(t, 0f, 1f))));
        }

        /// <summary>Faces forward with the head kept up; a zero direction gives identity.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            if (f.magnitude < 0.5f) return identity;
            const float deg = 180 / (float)Math.PI;
            return Euler(-(float)Math.Asin(Math.Clamp(f.y, -1f, 1f)) * deg, (float)Math.Atan2(f.x, f.z) * deg, 0);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    }
}
