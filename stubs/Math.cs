// Stand-in for the Unity engine's math types (UnityEngine): vectors, rotations, colours and
// random numbers, written from what the game calls.
using System;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        internal static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>Euler angles follow Unity's order: z, then x, then y.</summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        internal static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            // Unlike Unity, which normalizes the axis first, this stub uses the axis as given, so
            // it yields a unit quaternion only for a unit-length axis such as Vector3.up, right or
            // forward.
            double half = angle * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public Vector3 eulerAngles
        {
            get
            {
                double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
                double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(double radians)
        {
            float d = (float)(radians * 180 / Math.PI);
            return d < 0 ? d + 360 : d;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>An all-zero quaternion leaves the vector as it is.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    /// <summary>Kept as translation, rotation and scale, which is all that a Transform builds.</summary>
    public struct Matrix4x4
    {
        Vector3 translation;
        Quaternion rotation;
        Vector3 scale;

        internal static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { translation = pos, rotation = q, scale = s };
        }

        internal Vector3 MultiplyPoint3x4(Vector3 point)
        {
            return translation + rotation * Vector3.Scale(scale, point);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float LerpAngle(float a, float b, float t)
        {
            // This wraps the difference into the range from -180 up to but not including 180, so
            // two angles exactly 180 apart turn by -180 here: for a=0 and b=180, (180+540)%360-180
            // gives -180, where Unity's LerpAngle turns by +180.
            float delta = ((b - a) % 360 + 540) % 360 - 180;
            return a + delta * Math.Clamp(t, 0, 1);
        }
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();

        /// <summary>The integer form excludes max.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : source.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble is below 1, so this stub never returns max, while Unity's float Range can
            // return both min and max.
            return min + (float)source.NextDouble() * (max - min);
        }
    }
}
