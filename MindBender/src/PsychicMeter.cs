/*
 * Draws a small psychic-points bar that follows the cursor on screen. The bar is a dark full-width
 * track with a blue fill, and the fill's width follows the cursor's current points against its
 * maximum on every draw. Only Draw renders anything.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MindBender
{
    class PsychicMeter : Drawable
    {
        private const int WIDTH = 50;
        private const int X = 890;
        private const int Y = 20; 
        private const int HEIGHT = 560;
        private const float MAX_BAR_WIDTH = 30;
        private const float BAR_HEIGHT = 5;
        /// <summary>
        /// This is added to the cursor's screen position, so the 30-pixel bar's left edge sits 15
        /// pixels left of the cursor and the bar is centered on it.
        /// </summary>
        private Vector2 DELTA_BAR = new Vector2(-15, -15);
      
        private Cursor cursor;

        public PsychicMeter(Cursor cursor)
        {
            this.cursor = cursor;
        }

        public void DrawBackLayer(SpriteBatch spriteBatch)
        {
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Vector2 screen_location = Util.Convert(cursor.Body.GetPosition());
            // This is offset 5 pixels lower than the health bar, which puts the two bars one bar
            // height apart.
            screen_location += DELTA_BAR;
            // Width scales psychic points to 0-30 pixels, the same way as health.
            Vector2 box_scale = new Vector2(Util.Interpolate(cursor.Pp, 0, cursor.MaxPp, 0, MAX_BAR_WIDTH), BAR_HEIGHT);
            // The track is drawn first so the fill overlays it and the lost part stays visible.
            spriteBatch.Draw(Data.status_bar_texture, new Rectangle((int)screen_location.X, (int)screen_location.Y, (int)MAX_BAR_WIDTH, (int)box_scale.Y), new Color(0, 0, 0, 0.75f));
            // The width is cast to int, so 7 of 10 points gives 21 pixels.
            spriteBatch.Draw(Data.status_bar_texture, new Rectangle((int)screen_location.X, (int)screen_location.Y, (int)box_scale.X, (int)box_scale.Y), new Color(0, .5f, 1, 0.75f));
        }

        public void DrawFrontLayer(SpriteBatch spriteBatch)
        {
        }

        public void DrawAdditive(SpriteBatch spriteBatch)
        {
        }
    }
}
