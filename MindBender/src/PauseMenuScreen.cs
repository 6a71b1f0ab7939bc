#region File Description
//-----------------------------------------------------------------------------
// PauseMenuScreen.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace MindBender
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {

        int lid;
        bool isChallengeMode;
        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen( int lid, bool isChallengeMode )
            : base("Paused")
        {
            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.
            IsPopup = true;
            // The level id and mode are kept so that Reset reloads the same level in the same
            // mode.
            this.lid = lid;
            this.isChallengeMode = isChallengeMode;

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry resetLevelMenuEntry = new MenuEntry("Reset Level");
            MenuEntry quitGameMenuEntry = new MenuEntry("Return to Main Menu");
            MenuEntry exitMenuEntry = new MenuEntry("Exit Game");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            resetLevelMenuEntry.Selected += ResetLevelMenuEntrySelected;
            quitGameMenuEntry.Selected += ReturnToMainMenuEntrySelected;
            exitMenuEntry.Selected += ExitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(resetLevelMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

  

        #endregion

        #region Handle Input

 
        /// <summary>
        /// Event handler for when the Reset Level menu entry is selected.
        /// </summary>
        void ResetLevelMenuEntrySelected(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, new GameplayScreen(lid, isChallengeMode));
        }

        void ReturnToMainMenuEntrySelected(object sender, EventArgs e)
        {
            // Music is stopped immediately after the load is queued.
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            Data.back_ground_music.Stop(AudioStopOptions.Immediate);
        }


        void ExitGameMenuEntrySelected(object sender, EventArgs e)
        {
            this.ScreenManager.Game.Exit();
        }


        #endregion

        #region Draw


        /// <summary>
        /// Draws the pause menu screen. This darkens down the gameplay screen
        /// that is underneath us, and then chains to the base MenuScreen.Draw.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the pause menu.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);



            // The menu is drawn after the fade, so it stays at full brightness while the game
            // behind it is darkened to two thirds.
            base.Draw(gameTime);
        }


        #endregion
    }
}
