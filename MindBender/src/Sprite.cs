/*
 * Animates a sprite over a CircularArray of textures. Update(1) counts gear ticks and moves to the
 * next frame every max_gear ticks, wrapping back at Length; Update(0) returns to the first frame;
 * any other state leaves the frame unchanged. Draw renders the current frame centered on the given
 * position, rotated and scaled so its width equals size.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Box2DX.Common;

namespace MindBender
{
    public class Sprite
    {
        CircularArray<Texture2D> sprite_textures;
        int frame_counter;

        int gear_counter;
        int max_gear;

        public Sprite(CircularArray<Texture2D> sprite_textures, int max_gear)
        {
            this.sprite_textures = sprite_textures;
            frame_counter = 0;
            gear_counter = 0;
            this.max_gear = max_gear;
        }
        
        public void Update(int state)
        {
            if (state == 0)
            {
                // gear_counter is not reset here, so the partial tick count carries over into the
                // next Update(1).
                frame_counter = 0;
                return;
            }

            switch (state)
            {
                case 1:
                    gear_counter++;
                    // For example, with max_gear 3 the frame advances on every third Update(1). A
                    // max_gear of 0 or less never matches, because gear_counter is already 1 after
                    // the first increment.
                    if (gear_counter == max_gear)
                    {
                        frame_counter++;
                        gear_counter = 0;
                    }
                    if (frame_counter >= sprite_textures.Length)
                    {
                        frame_counter = 0;
                    }
                    break;

                default:
                    break;
            }
        }

        public void Draw(SpriteBatch sprite_batch, Vector2 position, float size, float rotation)
        {
            // Get counts from the array's start, so frame 0 is the oldest texture still held.
            Texture2D texture = sprite_textures.Get(frame_counter);

            Vector2 origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);

            // For example, a 64-pixel-wide texture with size 32 is drawn at scale 0.5.
            float scale = size / texture.Width;

            sprite_batch.Draw(texture, position, null, Color.White, rotation, origin, scale, SpriteEffects.None, 0);

        }
    }
}
