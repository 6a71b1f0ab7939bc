using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MindBender
{
    /// <summary>
    /// A popup screen that plays a dialog script at the bottom of the screen.
    /// </summary>
    class DialogBoxScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// The script drives the content; this screen only supplies input, timing and drawing.
        /// </summary>
        protected DialogScript script;

        protected Texture2D dialogBox;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor. The screen closes itself when the script finishes.
        /// </summary>
        public DialogBoxScreen(DialogScript script)
        {
            this.script = script;

            IsPopup = true;

            // The screen closes when the script raises Finished, not when the player cancels.
            script.Finished += DialogBoxScreenFinished;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }
        #endregion

        #region Handle Input

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            dialogBox = content.Load<Texture2D>("Images\\dialoguebox");
        }
        /// <summary>
        /// Passes user input on to the dialog script.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Every input goes to the script, and the base class does nothing more with it.
            script.HandleInput(input);
        }

        private void DialogBoxScreenFinished(object sender, EventArgs e)
        {
            ExitScreen();
        }
        #endregion

        /// <summary>
        /// Updates the screen and the dialog script.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            script.Update(gameTime);
        }
        #region Draw

        /// <summary>
        /// Draws the dialog box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            Color color = new Color(255, 255, 255, (int)TransitionAlpha);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // The script is drawn at the bottom edge, raised by the box texture's height so the
            // whole box shows.
            script.Draw(spriteBatch, new Vector2(0, viewport.Height - dialogBox.Height), color);

            spriteBatch.End();

        }
        #endregion
    }
}
