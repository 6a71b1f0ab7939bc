// Stand-in for Box2DX (no registry serves it): the 2-D vector of Box2DX.Common, only the members
// the game and ContentLibrary call.
using System;

namespace Box2DX.Common
{
    /// <summary>
    /// A mutable 2-D vector with public fields.
    /// </summary>
    public struct Vec2
    {
        public float X;
        public float Y;

        public Vec2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float Length()
        {
            return (float)System.Math.Sqrt(X * X + Y * Y);
        }

        public float LengthSquared()
        {
            return X * X + Y * Y;
        }

        /// <summary>
        /// Makes the vector unit length and returns the length it had; a zero vector stays as it is.
        /// </summary>
        public float Normalize()
        {
            float length = Length();
            if (length > float.Epsilon)
            {
                X /= length;
                Y /= length;
            }
            return length;
        }

        public static float Dot(Vec2 a, Vec2 b)
        {
            return a.X * b.X + a.Y * b.Y;
        }

        /// <summary>
        /// The z part of the 3-D cross product of a and b.
        /// </summary>
        internal static float Cross(Vec2 a, Vec2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        public static float Distance(Vec2 a, Vec2 b)
        {
            return (a - b).Length();
        }

        /// <summary>
        /// Turns v by angle radians.
        /// </summary>
        internal static Vec2 Rotate(Vec2 v, float angle)
        {
            float cos = (float)System.Math.Cos(angle);
            float sin = (float)System.Math.Sin(angle);
            return new Vec2(cos * v.X - sin * v.Y, sin * v.X + cos * v.Y);
        }

        public static Vec2 operator +(Vec2 a, Vec2 b)
        {
            return new Vec2(a.X + b.X, a.Y + b.Y);
        }

        public static Vec2 operator -(Vec2 a, Vec2 b)
        {
            return new Vec2(a.X - b.X, a.Y - b.Y);
        }

        public static Vec2 operator -(Vec2 a)
        {
            return new Vec2(-a.X, -a.Y);
        }

        public static Vec2 operator *(Vec2 a, float s)
        {
            return new Vec2(a.X * s, a.Y * s);
        }

        public static Vec2 operator *(float s, Vec2 a)
        {
            return new Vec2(a.X * s, a.Y * s);
        }
    }
}
