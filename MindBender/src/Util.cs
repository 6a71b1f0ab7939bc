/*
 * Static helpers shared across the game: linear mapping and color blending, random numbers and
 * random vectors, degree-based trigonometry, and conversion between XNA Vector2 and Box2D Vec2.
 * They also cover direction-to-angle lookups, angle wrapping, grid indexing and an animated
 * lightning draw. All angles are in degrees and become radians only at the System.Math calls and
 * at the SpriteBatch rotation. One static Random serves every random helper, and a static counter
 * picks the lightning frame across all calls.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Box2DX.Common;

namespace MindBender
{
    public class Util
    {
        private static Random random = new Random();
        /// <summary>
        /// Counts DrawLightning calls to choose the animation frame.
        /// </summary>
        private static int lightning_index = 0;

        #region Mapping

        public static float Interpolate(float progress, float start, float end)
        {
            // Gives where progress sits between start and end as a fraction, without clamping:
            // progress 15 between 10 and 20 gives 0.5, and 25 gives 1.5. Equal start and end
            // divide by zero.
            return (progress - start) / (end - start);
        }

        public static float Interpolate(float progress, float start, float end, float value_start, float value_end)
        {
            // Maps that fraction onto the value range: 15 between 10 and 20, mapped onto 100 to
            // 200, gives 150.
            float g = Interpolate(progress, start, end);
            return g * (value_end - value_start) + value_start;
        }

        public static int Interpolate(float progress, float start, float end, int value_start, int value_end)
        {
            // The cast truncates toward zero.
            return (int)Interpolate(progress, start, end, (float)value_start, (float)value_end);
        }

        public static Color GetBlend(float progress, 
                                        int start_r, int start_g, int start_b, int start_a, 
                                        int end_r, int end_g, int end_b, int end_a) 
        {
            // Each channel moves linearly with progress, and nothing clamps it before the byte
            // cast, so keep progress between 0 and 1. Halfway from red (255, 0, 0, 255) to blue
            // (0, 0, 255, 255) gives (127, 0, 127, 255), because 127.5 truncates.
            return new Color((byte)((end_r - start_r) * progress + start_r),
                             (byte)((end_g - start_g) * progress + start_g),
                             (byte)((end_b - start_b) * progress + start_b),
                             (byte)((end_a - start_a) * progress + start_a));
        }

        public static Color GetBlend(float progress, float start, float end,
                                        int start_r, int start_g, int start_b, int start_a,
                                        int end_r, int end_g, int end_b, int end_a)
        {
            // Maps progress from the start to end range into a fraction before blending.
            progress = (progress - start) / (end - start);
            return new Color((byte)((end_r - start_r) * progress + start_r),
                             (byte)((end_g - start_g) * progress + start_g),
                             (byte)((end_b - start_b) * progress + start_b),
                             (byte)((end_a - start_a) * progress + start_a));
        }

        public static Color GetBlend(float progress, Color start_color, Color end_color)
        {
            return GetBlend(progress, start_color.R, start_color.G, start_color.B, start_color.A,
                                      end_color.R, end_color.G, end_color.B, end_color.A);
        }

        public static Color GetBlend(float progress, float start, float end, Color start_color, Color end_color)
        {
            return GetBlend((progress - start) / (end - start), start_color, end_color);
        }


        #endregion
        #region Random Number

        public static int GetRandomInt(int max)
        {
            // Returns 0 up to max - 1; a max of 0 returns 0, and a negative max throws.
            return random.Next(max);
        }

        public static int GetRandomInt(int min, int max)
        {
            // The upper bound is exclusive: (15, 30) gives 15 to 29.
            return min + GetRandomInt(max - min);
        }

        #endregion
        #region Random Position

        public static float GetRandomFloat(float max)
        {
            // Returns a value from 0 up to, but not including, max.
            return (float)(random.NextDouble() * max);
        }

        public static float GetRandomTheta() { return GetRandomFloat(Constants.MAX_THETA); }

        public static float GetRandomFloat(float min, float max)
        {
            return min + GetRandomFloat(max - min);
        }

        #endregion
        #region Trigonometric Functions

        public static float DegreeToRadian(float degree)
        {
            return (float)(degree * System.Math.PI / 180);
        }

        public static float RadianToDegree(float radian)
        {
            return (float)(radian * 180 / System.Math.PI);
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

        public static float ATan(float vector_x, float vector_y)
        {
            // Takes x before y, the reverse of Atan2's order, and returns degrees from -180 to
            // 180.
            return Util.RadianToDegree((float)System.Math.Atan2(vector_y, vector_x));
        }

        public static float ATan(Vector2 vector)
        {
            return ATan(vector.X, vector.Y);
        }

        #endregion
        #region Vector Functions

        public static Vec2 Turn(Vec2 Vec, float degree)
        {
            // Uses the standard 2D rotation matrix; with y pointing down on screen a positive
            // angle turns clockwise, so (1, 0) turned by 90 becomes about (0, 1).
            float C = Cos(degree);
            float S = Sin(degree);
            
            return new Vec2(
                C * Vec.X - S * Vec.Y,
                S * Vec.X + C * Vec.Y
                );
        }
        #endregion

        public static Vector2 Convert(Vec2 vector)
        {
            return new Vector2(vector.X, vector.Y);
        }

        public static Vec2 Convert(Vector2 vector)
        {
            return new Vec2(vector.X, vector.Y);
        }

        #region XNA Vector2/Game Util Functions

        /* Cos/Sin Operations */

        public static Vector2 GetVector(float radius, float degree)
        {
            // Polar to Cartesian with the angle in degrees: radius 2 at 90 gives about (0, 2).
            return new Vector2(radius * Cos(degree), radius * Sin(degree));
        }

        public static Vector2 GetRandomConstantRadiusVector(float radius)
        {
            return GetVector(radius, Util.GetRandomFloat(Constants.MAX_THETA));
        }

        public static Vector2 GetRandomVariableRadiusVector(float radius)
        {
            // The length is uniform from 0 to radius, so points cluster near the center rather
            // than spreading evenly over the disk.
            return GetVector(Util.GetRandomFloat(radius), Util.GetRandomFloat(Constants.MAX_THETA));
        }

        public static Vector2 GetRandomVariableRadiusVector(float min_radius, float max_radius)
        {
            return GetVector(Util.GetRandomFloat(min_radius, max_radius), Util.GetRandomFloat(Constants.MAX_THETA));
        }

        public static Vector2 GetRandomVariableRadiusVector(float theta, float min_radius, float max_radius)
        {
            // The direction is fixed at theta; only the length is random.
            return GetVector(Util.GetRandomFloat(min_radius, max_radius), theta);
        }

        public static Vector2 GetRandomVariableRadiusVector(float min_theta, float max_theta,
                                                            float min_radius, float max_radius)
        {
            return GetVector(Util.GetRandomFloat(min_radius, max_radius), Util.GetRandomFloat(min_theta, max_theta));
        }

        /* Geometric Operations */
        public static Vector2 Turn(Vector2 vector, float degree)
        {
            float C = Cos(degree);
            float S = Sin(degree);

            return new Vector2(
                C * vector.X - S * vector.Y,
                S * vector.X + C * vector.Y);
        }

        /// <summary>
        /// Uses screen angles, y down, with DOWN at 90 and UP at 270. NONE falls back to the same angle
        /// as DOWN, and any other value throws.
        /// </summary>
        public static float DirectionToDegrees(int dir)
        {
            switch (dir)
            {
                case Constants.RIGHT: return 0;
                case Constants.UP_RIGHT: return 315;
                case Constants.UP: return 270;
                case Constants.UP_LEFT: return 225;
                case Constants.LEFT: return 180;
                case Constants.DOWN_LEFT: return 135;
                case Constants.DOWN: return 90;
                case Constants.DOWN_RIGHT: return 45;
                case Constants.NONE: return 90;
                default: throw new ArgumentException();
            }
        }
        #endregion

        #region BOX2D Functions

        public static Vec2 GetVec(float radius, float degree)
        {
            // Box2D counterpart of GetVector.
            return new Vec2(radius * Cos(degree), radius * Sin(degree));
        }

        public static Vec2 GetRandomConstantRadiusVec(float radius)
        {
            return GetVec(radius, Util.GetRandomFloat(Constants.MAX_THETA));
        }

        public static Vec2 GetRandomVariableRadiusVec(float radius)
        {
            return GetVec(Util.GetRandomFloat(radius), Util.GetRandomFloat(Constants.MAX_THETA));
        }

        public static Vec2 GetRandomVariableRadiusVec(float min_radius, float max_radius)
        {
            return GetVec(Util.GetRandomFloat(min_radius, max_radius), Util.GetRandomFloat(Constants.MAX_THETA));
        }

        public static float GetTheta(int direction)
        {
            switch (direction)
            {
                case Constants.GFX_UP: return Constants.DEGREE_270;
                case Constants.GFX_DOWN: return Constants.DEGREE_90;
                case Constants.GFX_LEFT: return Constants.DEGREE_180;
                case Constants.GFX_RIGHT: return Constants.DEGREE_0;
                // Unknown directions fall back to the same angle as right.
                default: return Constants.DEGREE_0;
            }
        }

        public static String GetDirection(int direction)
        {
            switch (direction)
            {
                case Constants.GFX_LEFT: return "LEFT";
                case Constants.GFX_UP: return "UP";
                case Constants.GFX_RIGHT: return "RIGHT";
                case Constants.GFX_DOWN: return "DOWN";
                // Any other value gets the NO DIRECTION label.
                default: return "NO DIRECTION";
            }
        }

        #endregion

        #region Theta Functions

        public static float RestrictRange(float theta)
        {
            // Wraps an angle into the range from -180 up to 180 by shifting it, wrapping it into 0
            // to 360 and shifting it back: 190 becomes 10 - 180 = -170, and -190 becomes 350 - 180
            // = 170.
            return FloatThetaMod(theta + 180) - 180;
        }

        public static float FloatThetaMod(float param)
        {
            // C# % keeps the sign of the dividend, so -30 stays -30 here and is then lifted to
            // 330.
            param %= 360;
            if (param < 0)
            {
                return param + 360;
            }
            else
            {
                return param;
            }
        }

        #endregion

        public static int GetIndex(float param)
        {
            // Floor is used rather than a plain cast so that negative coordinates fall in cell -1
            // instead of sharing cell 0 with small positive ones.
            return (int)System.Math.Floor(param / Constants.GRID_SIZE);
        }

        #region Special Drawing Functions

        public static void DrawLightning(SpriteBatch sprite_batch, Vector2 location, float width, float height, float rotation)
        {
            // The scale stretches the default-size texture to the requested width and height.
            Vector2 scale = new Vector2(width / Constants.DEFAULT_TEXTURE_WIDTH, height / Constants.DEFAULT_TEXTURE_HEIGHT);
            // The shared counter advances on every call and is halved, so each of the ten frames
            // is used for two calls: calls 0 and 1 draw frame 0, calls 18 and 19 draw frame 9, and
            // call 20 draws frame 0 again. Data.lightning_texture needs at least ten entries.
            sprite_batch.Draw(Data.lightning_texture[(lightning_index++ / 2) % 10], location,
                              null, Color.White,
                              Util.DegreeToRadian(rotation), /* Rad */
                              Constants.DEFAULT_ORIGIN,
                              scale,
                              SpriteEffects.None, 0.0f);
        }

        #endregion
    }
}
