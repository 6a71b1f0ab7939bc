using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace MindBender
{
    /// <summary>
    /// The game over menu comes up over the top of the game,
    /// giving the player options to restart the level, return to the main menu or quit.
    /// </summary>
    class GameOverScreen : MenuScreen
    {
        #region Fields

        Texture2D backgroundTexture, gameOverTexture, bloodSpatterTexture;
        /// <summary>
        /// bloodAlpha is a byte, so it is stepped by 5 from 0 to land exactly on 255 and never
        /// wrap.
        /// </summary>
        int lid; byte bloodAlpha;
        bool isChallengeMode;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameOverScreen(int lid, bool isChallengeMode)
            : base("")
        {
            // Popup status keeps the gameplay screen visible beneath, so it can be darkened here.
            IsPopup = true;
            this.lid = lid;
            this.isChallengeMode = isChallengeMode;
            bloodAlpha = 0;
            MenuEntry restartLevel = new MenuEntry("Restart Level");
            MenuEntry returnToMainMenuEntry = new MenuEntry("Return to Main Menu");
            MenuEntry exitGameMenuEntry = new MenuEntry("Exit Game");

            restartLevel.Selected += RestartLevelMenuEntrySelected;
            returnToMainMenuEntry.Selected += ReturnToMainMenuEntrySelected;
            exitGameMenuEntry.Selected += ExitGameMenuEntrySelected;

            MenuEntries.Add(restartLevel);
            MenuEntries.Add(returnToMainMenuEntry);
            MenuEntries.Add(exitGameMenuEntry);

        }

        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// Whenever a subsequent GameOverScreen tries to load this same content,
        /// it will just get back another reference to the already loaded data.
        /// </summary>
        public override void LoadContent()
        {
            backgroundTexture = ScreenManager.Game.Content.Load<Texture2D>("Images\\black");
            gameOverTexture = ScreenManager.Game.Content.Load<Texture2D>("Images\\GameOver2");
            bloodSpatterTexture = ScreenManager.Game.Content.Load<Texture2D>("Images\\BloodSpatter");
        }

        #endregion

        #region Handle Input

        void RestartLevelMenuEntrySelected(object sender, EventArgs e)
        {
            // Restart keeps the challenge mode flag, so a challenge run restarts as a challenge.
            LoadingScreen.Load(ScreenManager, false, new BackgroundScreen(), new GameplayScreen(lid, isChallengeMode));
        }

        void ReturnToMainMenuEntrySelected(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, new BackgroundScreen(), new MainMenuScreen());
            // This runs after the loading screen is queued, and the cue must already exist, since
            // it is not null-checked here.
            Data.back_ground_music.Stop(AudioStopOptions.AsAuthored);
        }


        void ExitGameMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.Game.Exit();
        }

        /// <summary>
        /// Left empty so cancel cannot close the game over screen; a menu entry must be chosen.
        /// </summary>
        protected override void OnCancel()
        {

        }


        #endregion

        #region Draw

        /// <summary>
        /// Draws the game over screen. This darkens down the gameplay screen
        /// that is underneath us, and then chains to the base MenuScreen.Draw.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sprite_batch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle viewport_rect = new Rectangle(0, 0, viewport.Width, viewport.Height);
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha);

            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            sprite_batch.Draw(gameOverTexture, viewport_rect, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            // While active the blood fades in by 5 a frame, so it reaches full in 51 drawn frames.
            if (ScreenState == ScreenState.Active && (bloodAlpha < 255))
                bloodAlpha += 5;
            else if (ScreenState == ScreenState.TransitionOff)
                bloodAlpha = TransitionAlpha;
            sprite_batch.Draw(bloodSpatterTexture, viewport_rect, new Color(255, 255, 255, (int)bloodAlpha));
            sprite_batch.End();
            // Draw the menu.
            base.Draw(gameTime);
        }


        #endregion
    }
}
