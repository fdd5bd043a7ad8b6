// Stands in for the Unity engine's maths: vectors, rotations, colours and random numbers.
// System.Numerics does the rotations.
using System;
using N = System.Numerics;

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
    }

    /// <summary>
    /// Unity's Vector3 also has == and != operators that treat vectors closer than about 1e-5 as
    /// equal. This stub has neither, so comparisons go through the struct's Equals, which is exact,
    /// as Unity's Equals also is.
    /// </summary>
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
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        internal N.Vector3 numerics
        {
            get { return new N.Vector3(x, y, z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return a * -1;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return a * (1 / d);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget / distance * maxDistanceDelta;
        }

        public override string ToString()
        {
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
    }

    public struct Quaternion
    {
        N.Quaternion q;

        Quaternion(N.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(N.Quaternion.Identity); }
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.numerics), angle * MathF.PI / 180));
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(N.Quaternion.Inverse(rotation.q));
        }

        /// <summary>
        /// The rotation that turns Vector3.forward towards forward, keeping up up; identity for a
        /// zero vector.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude == 0)
                return identity;
            N.Vector3 f = N.Vector3.Normalize(forward.numerics);
            N.Vector3 r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
            N.Vector3 u = N.Vector3.Cross(f, r);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.q * b.q);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            N.Vector3 v = N.Vector3.Transform(point.numerics, rotation.q);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }

        public override string ToString()
        {
            return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0, 1);
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// An int from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>
        /// A colour of random hue, saturation and value.
        /// </summary>
        public static Color ColorHSV()
        {
            float h = random.NextSingle() * 6, s = random.NextSingle(), v = random.NextSingle();
            return new Color(Channel(5, h, s, v), Channel(3, h, s, v), Channel(1, h, s, v));
        }

        static float Channel(float n, float h, float s, float v)
        {
            float k = (n + h) % 6;
            return v - v * s * Math.Clamp(Math.Min(k, 4 - k), 0, 1);
        }
    }
}
