/*
 * Runs one level or challenge. LoadContent takes a Copy() of the stored scene, chooses the music
 * and, when dialog is on, hooks the scene's dialog event. While the screen is active, Update
 * advances the scene and keeps the music playing. After the cursor's HP reaches zero it counts
 * down a delay and then loads the game-over screen. When the level is done it may unlock progress
 * and saves it, then loads the next screen: the challenge menu, the credits, the final level, or
 * the next level's intro. Pausing stops the music and pushes the pause menu, and Update resumes
 * the music later.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace MindBender
{
    /// <summary>
    /// This screen is the main gameplay screen for the game. It handles updating
    /// the game world and drawing it to the screen using SpriteBatch.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Fields
        Level current_scene;
        /// <summary>
        /// Index into Data.challenges or Data.levels, depending on isChallengeMode. It also selects
        /// the dialog and the music.
        /// </summary>
        int lid;
        bool isChallengeMode;
        /// <summary>
        /// Number of active updates to wait after the cursor dies before the game-over screen
        /// loads.
        /// </summary>
        int deathDelay;
        
        #endregion

        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen(int lid, bool isChallengeMode)
        {
            this.lid = lid;
            this.isChallengeMode = isChallengeMode;

            deathDelay = Constants.DEATH_DELAY;

            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(1.0);
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            if (isChallengeMode)
            {
                current_scene = Data.challenges[lid].Copy();
            }
            else
            {
                current_scene = Data.levels[lid].Copy();
            }

            Data.dialog = Dialog.Initialize(isChallengeMode);

            // DialogStatus 0 is the On value stored by OptionsScreen, so dialog boxes appear only
            // when dialog is on.
            if (Data.saved_data.DialogStatus == 0)
            {
                current_scene.SpawnedDialog += CurrentSceneSpawnedDialog;
            }
            
            Constants.debug = false;
            
            // Once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();

            if (Data.menu_screen_music != null)
            {
                if (Data.menu_screen_music.IsPlaying)
                {
                    Data.menu_screen_music.Stop(AudioStopOptions.Immediate);
                }
            }
                    
            // Index 25 and the nonzero multiples of 6 get the boss theme. For example, index 12
            // gets Boss Theme and index 7 gets Main Theme. The same rule applies to challenge
            // indices.
            if (lid == 25)
            {
                Data.back_ground_music = Data.sound_bank.GetCue("Boss Theme");
            }
            else if (lid % 6 == 0 && lid != 0)
            {
                Data.back_ground_music = Data.sound_bank.GetCue("Boss Theme");
            }
            else
            {
                Data.back_ground_music = Data.sound_bank.GetCue("Main Theme");
            }
            Data.back_ground_music.Play();

        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the state of the game. Only called for the topmost screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                current_scene.Update();

                // Resumes music that HandleInput paused once this screen is active again.
                if (Data.back_ground_music.IsPaused)
                {
                    Data.back_ground_music.Resume();
                }
                // Restarts the cue when it has played to its end, so the level music keeps going.
                if (Data.back_ground_music.IsStopped && Data.back_ground_music.IsPrepared)
                {
                    Data.back_ground_music.Play();
                }
                
                if (current_scene.Cursor.Hp <= 0)
                {
                    // Counts down once per active update while HP stays at or below zero.
                    if (deathDelay > 0)
                    {
                        deathDelay--;
                    }
                    else
                    {
                        Data.back_ground_music.Stop(AudioStopOptions.Immediate);
                        LoadingScreen.Load(
                            ScreenManager, false,
                            new GameOverScreen(lid, isChallengeMode));
                    }
                    
                }
                if (current_scene.LevelIsDone)
                {
                    // Cleared first, so completion is handled once rather than on every later
                    // update.
                    current_scene.LevelIsDone = false;
                    Data.back_ground_music.Stop(AudioStopOptions.Immediate);
                    if (isChallengeMode)
                    {
                        // Progress advances only when the highest unlocked challenge is cleared,
                        // and only below the challenge count. Replaying an earlier challenge
                        // unlocks nothing.
                        if (Data.saved_data.UnlockedChallenges == lid && lid < (int)ChallengeLevels.NUMBER_OF_CHALLENGE_LEVELS)
                        {
                            Data.saved_data.UnlockedChallenges += 1;
                            Data.Save();
                        }
                        // Rebuilds the menu stack so the player lands back on the challenge list.
                        LoadingScreen.Load(
                            ScreenManager, false,
                            new BackgroundScreen(), new MainMenuScreen(), new ChallengeModeScreen());            
                    }
                    else if (lid == 25)
                    {
                        // Index 25 is the last level and leads to the credits.
                        LoadingScreen.Load(
                            ScreenManager, false, 
                            new CreditsScreen());
                    }
                    else if (lid == 24)
                    {                        
                        // Index 24 moves straight to level 25 with no intro screen and no unlock
                        // step.
                        LoadingScreen.Load(
                            ScreenManager, false,
                            new GameplayScreen(lid + 1, false));
                    }
                    else
                    {
                        // For example, with UnlockedLevels at 5, finishing level 5 unlocks 6,
                        // while finishing level 3 changes nothing. The value never rises past 24
                        // here.
                        if (Data.saved_data.UnlockedLevels == lid && lid < 24)
                        {
                            Data.saved_data.UnlockedLevels += 1;
                            Data.Save();
                        }

                        LoadingScreen.Load(
                            ScreenManager, false,              
                            new LevelIntroScreen(lid + 1, false));
                    }

                    
                }
            }
            // The audio engine is updated every frame, even when the screen is not active.
            Data.audio_engine.Update();
        }

        public override void HandleInput(InputState input)
        {
            if (input.IsPauseGame())
            {
                // Paused rather than stopped, so Update can resume the same cue from where it
                // stopped.
                Data.back_ground_music.Pause();
                ScreenManager.AddScreen(new PauseMenuScreen(lid, isChallengeMode));
            }
        }

        private void CurrentSceneSpawnedDialog(object sender, DialogEventArgs e)
        {
            // Dialog is looked up by level index and the event's association, and a null entry
            // means there is nothing to show for that pair.
            if (Data.dialog[lid, e.Association] != null)
            {
                ScreenManager.AddScreen(new DialogBoxScreen(Data.dialog[lid, e.Association]));
            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            current_scene.Draw(ScreenManager.SpriteBatch);

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #endregion
    }
}
