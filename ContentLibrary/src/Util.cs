/*
 * Shared maths helpers for linear interpolation and colour blending, random numbers from one
 * static generator, degree-based trigonometry, and conversion between XNA Vector2 and Box2DX Vec2.
 * Angles taken or returned here are in degrees, and the trig methods convert to radians before
 * calling System.Math. The random vector helpers combine GetRandomFloat with GetVector or GetVec
 * to pick an angle in [0, 360) and a length.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;

namespace ContentLibrary
{
    public class Util
    {
        /// <summary>
        /// A single generator is shared by every random method and seeded once, when the class is
        /// first used.
        /// </summary>
        private static Random random = new Random();

        #region Interpolation

        /// <summary>
        /// Gives the fraction of the way progress lies between start and end, without clamping.
        /// Progress 15 with start 10 and end 20 gives 0.5, and 25 gives 1.5. Equal start and end
        /// divide by zero.
        /// </summary>
        public static float Interpolate(float progress, float start, float end)
        {
            return ((progress - start) / (end - start));
        }

        /// <summary>
        /// Maps that fraction onto the value range, so 0.5 between 100 and 200 gives 150.
        /// </summary>
        public static float Interpolate(float progress, float start, float end, float value_start, float value_end)
        {
            return Interpolate(progress, start, end) * (value_end - value_start) + value_start;
        }
        /// <summary>
        /// The cast truncates toward zero, so 0.5 between 0 and 3 gives 1.
        /// </summary>
        public static int Interpolate(float progress, float start, float end, int value_start, int value_end)
        {
            return (int)(Interpolate(progress, start, end) * (value_end - value_start) + value_start);
        }

        /// <summary>
        /// progress is a fraction from 0 to 1 applied to each channel; 0.25 from red 0 to red 200
        /// gives 50. Outside 0 to 1 a channel can leave the 0 to 255 range, which the byte cast
        /// does not clamp.
        /// </summary>
        public static Color GetBlend(float progress, int start_r, int start_g, int start_b, int start_a, int end_r, int end_g, int end_b, int end_a)
        {
            return new Color((byte)((end_r - start_r) * progress + start_r),
                            (byte)((end_g - start_g) * progress + start_g),
                            (byte)((end_b - start_b) * progress + start_b),
                            (byte)((end_a - start_a) * progress + start_a));
        }

        /// <summary>
        /// Turns progress into a fraction of start to end first, as Interpolate does, then blends.
        /// </summary>
        public static Color GetBlend(float progress, float start, float end, int start_r, int start_g, int start_b, int start_a, int end_r, int end_g, int end_b, int end_a)
        {
            return GetBlend((progress - start) / (end - start), start_r, start_g, start_b, start_a, end_r, end_g, end_b, end_a);
        }

        public static Color GetBlend(float progress, Color start_color, Color end_color)
        {
            return GetBlend(progress, start_color.R, start_color.G, start_color.B, start_color.A, end_color.R, end_color.G, end_color.B, end_color.A);
        }

        public static Color GetBlend(float progress, float start, float end, Color start_color, Color end_color)
        {
            return GetBlend((progress - start) / (end - start), start_color, end_color);
        }

        #endregion
        #region Random

        /// <summary>
        /// Returns 0 up to max - 1. A max of 0 gives 0, and a negative max throws.
        /// </summary>
        public static int GetRandomInt(int max)
        {
            return random.Next(max);
        }
        /// <summary>
        /// min is inclusive and max exclusive, so (5, 10) gives 5 to 9.
        /// </summary>
        public static int GetRandomInt(int min, int max)
        {
            return min + GetRandomInt(max - min);
        }
        /// <summary>
        /// The result is in [0, max), because NextDouble is always below 1.
        /// </summary>
        public static float GetRandomFloat(float max)
        {
            return (float)(random.NextDouble() * max);
        }
        public static float GetRandomFloat(float min, float max)
        {
            return min + GetRandomFloat(max - min);
        }


        #endregion
        #region Trigonometry

        public static float DegreeToRadian(float degree)
        {
            return (float)(degree * System.Math.PI / 180);
        }
        public static float RadianToDegree(float radian)
        {
            return (float)((radian) * 180 / System.Math.PI);
        }
        public static float Cos(float degree)
        {
            return (float)System.Math.Cos(DegreeToRadian(degree));
        }
        public static float Sin(float degree)
        {
            return (float)System.Math.Sin(DegreeToRadian(degree));
        }
        public static float Tan(float degree)
        {
            return (float)System.Math.Tan(DegreeToRadian(degree));
        }
        /// <summary>
        /// Takes x before y but passes them to Atan2 as (y, x). The result is in degrees from -180
        /// to 180; for example, (0, 1) gives 90.
        /// </summary>
        public static float ATan(float vector_x, float vector_y)
        {
            return RadianToDegree((float)System.Math.Atan2(vector_y, vector_x));
        }
        public static float ATan(Vector2 vector)
        {
            return ATan(vector.X, vector.Y);
        }
        /// <summary>
        /// Rotates counterclockwise by degree in a y-up frame. Turning (1, 0) by 90 gives about (0,
        /// 1), with a tiny non-zero X because cos 90 is rounded in float.
        /// </summary>
        public static Vec2 Turn(Vec2 Vec, float degree)
        {
            float cos = Cos(degree);
            float sin = Sin(degree);
            return new Vec2(cos * Vec.X - sin * Vec.Y, sin * Vec.X + cos * Vec.Y);
        }


        #endregion
        
        #region Box2D-XNA Conversion

        public static Vector2 Convert(Vec2 vector)
        {
            return new Vector2(vector.X, vector.Y);
        }
        public static Vec2 Convert(Vector2 vector)
        {
            return new Vec2(vector.X, vector.Y);
        }


        /// <summary>
        /// Outputs a 2-D vector based on the polar coordinates specified
        /// </summary>
        /// <param name="radius">the length of the vector.</param>
        /// <param name="degree">direction of the vector.</param>
        public static Vector2 GetVector(float radius, float degree)
        {
            // Degree 0 points along +X; for example, radius 2 at 90 degrees gives about (0, 2).
            return new Vector2(radius * Cos(degree), radius * Sin(degree));
        }


        /// <summary>
        /// Outputs a Serendipitous vector.
        /// </summary>
        /// <param name="radius">the length of the vector.</param>
        public static Vector2 GetRandomConstantRadiusVector(float radius)
        {
            return GetVector(radius, GetRandomFloat(360));
        }

        /// <summary>
        /// Outputs a Serendipitous vector.
        /// </summary>
        /// <param name="radius">the maximum length of the vector.</param>
        public static Vector2 GetRandomVariableRadiusVector(float radius)
        {
            // The length, not the area, is uniformly distributed, so results fall more densely
            // near the origin.
            return GetVector(GetRandomFloat(radius), GetRandomFloat(360));
        }
        public static Vector2 GetRandomVariableRadiusVector(float min_radius, float max_radius)
        {
            // The length is drawn from [min_radius, max_radius).
            return GetVector(GetRandomFloat(min_radius, max_radius), GetRandomFloat(360));
        }

        /// <summary>
        /// Outputs a turned vector.
        /// </summary>
        /// <param name="vector">the vector to turn.</param>
        /// <param name="degree">the angle to turn by, in degrees.</param>
        public static Vector2 Turn(Vector2 vector, float degree)
        {
            float cos = Cos(degree);
            float sin = Sin(degree);
            return new Vector2(cos * vector.X - sin * vector.Y, sin * vector.X + cos * vector.Y);
        }


        /// <summary>
        /// Box2DX counterpart of GetVector, using the same degree convention.
        /// </summary>
        public static Vec2 GetVec(float radius, float degree)
        {
            return new Vec2(radius * Cos(degree), radius * Sin(degree));
        }
        public static Vec2 GetRandomConstantRadiusVec(float radius)
        {
            return GetVec(radius, GetRandomFloat(360));
        }
        public static Vec2 GetRandomVariableRadiusVec(float radius)
        {
            return GetVec(GetRandomFloat(radius), GetRandomFloat(360));
        }
        public static Vec2 GetRandomVariableRadiusVec(float min_radius, float max_radius)
        {
            return GetVec(GetRandomFloat(min_radius, max_radius), GetRandomFloat(360));
        }

        #endregion
    }
}
