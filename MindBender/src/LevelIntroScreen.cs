/*
 * Shows a level's title for a fixed time and then hands off to gameplay through LoadingScreen. The
 * countdown starts at INTRO_DELAY and only decreases while the screen is Active, so the
 * half-second transitions do not use it up. Draw centres two labels that fade with the transition:
 * a number line and the level or challenge name.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using ContentLibrary;

namespace MindBender {

    class LevelIntroScreen : GameScreen {


        private const double INTRO_DELAY = 1.5;

        /// <summary>
        /// Zero-based index into Data.level_names or Data.challenge_names, depending on
        /// isChallengeMode.
        /// </summary>
        private int lid;
        private bool isChallengeMode;
        private TimeSpan time;


        public LevelIntroScreen(int lid, bool isChallengeMode) {
            this.lid = lid;
            this.isChallengeMode = isChallengeMode;
            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
            this.time = TimeSpan.FromSeconds(INTRO_DELAY);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Only active time is counted, so the time spent transitioning on leaves the 1.5
            // seconds intact.
            if (this.ScreenState == ScreenState.Active) {
                this.time -= gameTime.ElapsedGameTime;
            }
            if (this.time <= TimeSpan.Zero) {
                // Replaces this screen with a new GameplayScreen for the same index and mode.
                LoadingScreen.Load(this.ScreenManager, false, new GameScreen[] { new GameplayScreen(lid, isChallengeMode) });
            }
        }

        /// <summary>
        /// Left empty, so no input can skip the delay.
        /// </summary>
        public override void HandleInput(InputState input) {
        }

        public override void Draw(GameTime gameTime) {
            SpriteBatch sprite_batch = this.ScreenManager.SpriteBatch;
            Viewport view_port = this.ScreenManager.GraphicsDevice.Viewport;

            // Light gray, with alpha taken from TransitionAlpha so the labels fade in and out with
            // the screen.
            Color fade_color = new Color(192, 192, 192, (int)this.TransitionAlpha);

            //Draw title, level number, and level name
            string upper_label;
            string lower_label;
            if (isChallengeMode) {
                // Challenges are shown one-based: lid 0 reads "Challenge 1".
                upper_label = "Challenge " + (lid + 1);
                lower_label = Data.challenge_names[lid];
            }
            else {
                int big_number; //Will be displayed above the name, before the -
                int little_number; //Will be displayed above the name, after the -
                // Index 0 is shown as "0 - 1" and sits outside the groups of six used for every
                // other index.
                if (lid == 0) {
                    big_number = 0;
                    little_number = 1;
                }
                else {
                    // For example, lid 6 gives (5/6)+1 = 1 and (5%6)+1 = 6, so "1 - 6". Lid 7
                    // gives (6/6)+1 = 2 and (6%6)+1 = 1, so "2 - 1".
                    big_number = ((lid - 1) / 6) + 1;
                    little_number = ((lid - 1) % 6) + 1;
                }
                upper_label = big_number + " - " + little_number;
                lower_label = Data.level_names[lid];
            }
            SpriteFont label_font = ScreenManager.TitleFont;

            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // Subtracting half the measured width centres each string horizontally. The two lines
            // sit at y 200 and 250.
            sprite_batch.DrawString(label_font, upper_label, new Vector2(view_port.Width / 2 - label_font.MeasureString(upper_label).X / 2.0f, 200), fade_color);
            sprite_batch.DrawString(label_font, lower_label, new Vector2(view_port.Width / 2 - label_font.MeasureString(lower_label).X / 2.0f, 250), fade_color);
            sprite_batch.End();
        }

    }
}
