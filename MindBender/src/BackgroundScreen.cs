/*
 * Draws a single menu background texture stretched over the full viewport. The texture is tinted
 * by the screen's transition alpha, so it fades up from black as the screen comes on and back to
 * black as it leaves. LoadContent creates a private ContentManager the first time it runs, which
 * lets UnloadContent free this texture without touching the game's shared content. LoadContent
 * must run before Draw uses the texture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MindBender
{
    /// <summary>
    /// A screen that draws the menu background image across the whole viewport,
    /// fading it in from and out to black during transitions.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        ContentManager content;
        Texture2D backgroundTexture;

        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            backgroundTexture = content.Load<Texture2D>("Images\\FINALMENUSCREEN");
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen means the base update always treats this
            // screen as uncovered, whatever is drawn on top of it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle viewport_rectangle = new Rectangle(0, 0, viewport.Width, viewport.Height);
            byte transition_alpha = TransitionAlpha;
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque);
            // The alpha is used as the red, green and blue value of the tint under opaque
            // blending. An alpha of 128 therefore gives a half-dark image, not a see-through one.
            spriteBatch.Draw(backgroundTexture, viewport_rectangle, new Color(transition_alpha, transition_alpha, transition_alpha));
            spriteBatch.End();
        }
    }
}
