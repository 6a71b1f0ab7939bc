/*
 * Draws a small health bar that floats just above the cursor. A dark translucent backing is drawn
 * at full width first. A fill is then drawn over it, with its width scaled from the cursor's hit
 * points and its colour blended from red at zero to green at full. Only Draw does any work.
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
    class HealthMeter : Drawable
    {
        private const int WIDTH = 50;
        private const int X = 820;
        private const int Y = 20; 
        private const int HEIGHT = 560;
        private const float MAX_BAR_WIDTH = 30;
        private const float BAR_HEIGHT = 5;
        private Vector2 DELTA_BAR = new Vector2(-15, -20);
      
        private Cursor cursor;

        public HealthMeter(Cursor cursor)
        {
            this.cursor = cursor;
        }

        public void DrawBackLayer(SpriteBatch spriteBatch)
        {
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Vector2 screen_location = Util.Convert(cursor.Body.GetPosition());
            // The bar's top-left sits 15 left of and 20 above the cursor's center. Since the bar
            // is 30 wide, it ends up centered horizontally.
            screen_location += DELTA_BAR;
            // Hp 5 of MaxHp 10 gives a fill width of 15 out of 30.
            Vector2 box_scale = new Vector2(Util.Interpolate(cursor.Hp, 0, cursor.MaxHp, 0, MAX_BAR_WIDTH), BAR_HEIGHT);
            spriteBatch.Draw(Data.status_bar_texture, new Rectangle((int)screen_location.X, (int)screen_location.Y, (int)MAX_BAR_WIDTH, (int)box_scale.Y), new Color(0, 0, 0, 0.75f));
            // The Rectangle casts truncate, so a width of 14.9 draws as 14 pixels.
            spriteBatch.Draw(Data.status_bar_texture, new Rectangle((int)screen_location.X, (int)screen_location.Y, (int)box_scale.X, (int)box_scale.Y), Util.GetBlend(cursor.Hp, 0, cursor.MaxHp, new Color(1, 0, 0, 0.75f), new Color(0, 1, 0, 0.75f)));
        }

        public void DrawFrontLayer(SpriteBatch spriteBatch)
        {
        }

        public void DrawAdditive(SpriteBatch spriteBatch)
        {
        }
    }
}
