/*
 * Plays a timed run of credit pages that fade in, hold and fade out, then returns to the main
 * menu. The constructor stops any playing level or menu music and fetches the main theme cue,
 * which Update starts once the cue reports prepared. Update adds time only while the screen is
 * active and walks the State values in order: one second of fade-in, a five-second hold, one
 * second of fade-out, then the next page. The Goodbye page waits for HandleInput to see Enter, and
 * the Transition state stops the music and loads the menu screens. Draw turns the same time and
 * flags into the fade alpha.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace MindBender
{
    /// <summary>
    /// Displays the credits screen.
    /// </summary>
    class CreditsScreen : GameScreen
    {
        /// <summary>
        /// The credits screen states.
        /// </summary>
        private enum State
        {
            /// <summary>
            /// The order of these values is the page order: Update advances with state += 1, so
            /// Transition must stay last, directly after Goodbye.
            /// </summary>
            Title,
            TeamLeader,
            LeadProgrammer,
            WebDeveloper,
            Musician,
            Artist,
            SpecialThanks,
            Goodbye,
            Transition
        }

        // Constants
        private const double TRANSITION = 1.0;
        /// <summary>
        /// Hold time in seconds, counted from the end of the fade-in because time is reset then; a
        /// page is visible for about 1 + 5 + 1 = 7 seconds.
        /// </summary>
        private const double DELAY = 5.0;
        /// <summary>
        /// Vertical pixel position of each page heading; the Title page draws its image at half of
        /// this, y = 100.
        /// </summary>
        private const int TITLE_POSITION = 200;
        /// <summary>
        /// Vertical pixel position of the first name line, 50 pixels below the heading.
        /// </summary>
        private const int NAME_POSITION = 250;

        // The title
        private Texture2D title;

        // Booleans to tell us the transitions on or off.
        private bool transitionOn;
        /// <summary>
        /// Set when a page starts fading out; Update clears it when the fade ends and the next page
        /// begins.
        /// </summary>
        private bool transitionOff;
        /// <summary>
        /// Elapsed time in the current phase; every phase change resets it to zero, and Draw
        /// derives the fade alpha from it.
        /// </summary>
        private TimeSpan time;

        // State
        private State state;

        /// <summary>
        /// Constructs the credits screen.
        /// </summary>
        public CreditsScreen()
            : base()
        {
            // The base screen's own transitions use the same one-second length as the page fades.
            TransitionOnTime = TimeSpan.FromSeconds(TRANSITION);
            TransitionOffTime = TimeSpan.FromSeconds(TRANSITION);
            time = TimeSpan.Zero;
            state = State.Title;

            // Transition on
            transitionOn = true;

            // Stops the other songs.
            if (Data.back_ground_music != null && Data.back_ground_music.IsPlaying)
            {
                Data.back_ground_music.Stop(AudioStopOptions.Immediate);
            }
            if (Data.menu_screen_music != null && Data.menu_screen_music.IsPlaying)
            {
                Data.menu_screen_music.Stop(AudioStopOptions.Immediate);
            }
            // The cue is only fetched here; Update calls Play on it on any frame where it reports
            // IsPrepared.
            Data.back_ground_music = Data.sound_bank.GetCue("Main Theme");
        }


        /// <summary>
        /// Loads the content.
        /// </summary>
        public override void LoadContent()
        {
            // The image's width and height position both the picture and the caption beneath it on
            // the Title page.
            title = ScreenManager.Game.Content.Load<Texture2D>("Images\\EllyWithChibis");
        }


        /// <summary>
        /// Updates the Credits Menu screen
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (Data.back_ground_music.IsPrepared)
                Data.back_ground_music.Play();
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Updates the time if we are active.
            if (ScreenState == ScreenState.Active)
            {
                // Time stands still while the screen is transitioning or covered, so fades and
                // holds only progress while the screen is fully shown.
                time += gameTime.ElapsedGameTime;
            }

            // Exits to the main menu screen.
            if (state == State.Transition)
            {
                // Reaching Transition stops the theme immediately before the loading screen brings
                // up the background and main menu screens.
                if (Data.back_ground_music.IsPlaying)
                {
                    Data.back_ground_music.Stop(AudioStopOptions.Immediate);
                }
                LoadingScreen.Load(ScreenManager, false, new GameScreen[] { null, new BackgroundScreen(), new MainMenuScreen() });
            }

            // Handles the transition states.
            else if (transitionOn && time >= TimeSpan.FromSeconds(TRANSITION))
            {
                // The else-if chain allows at most one phase change per frame; when the fade-in
                // ends, the hold starts counting from zero.
                time = TimeSpan.Zero;
                transitionOn = false;
            }
            else if (transitionOff && time >= TimeSpan.FromSeconds(TRANSITION))
            {
                time = TimeSpan.Zero;
                transitionOff = false;
                // Advancing relies on enum order; from Goodbye this reaches Transition, which
                // leaves the screen on the next update.
                state += 1;
                transitionOn = true;
            }
            else if (time >= TimeSpan.FromSeconds(DELAY) && state != State.Goodbye)
            {
                // Goodbye is excluded from the hold timeout, so the last page stays until the
                // player presses Enter.
                time = TimeSpan.Zero;
                transitionOff = true;
            }
        }

        /// <summary>
        /// Handles user input.  If the user hits enter on the last page, they return to the main menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Exits to the main menu.
            if (state == State.Goodbye && input.IsNewKeyPress(Keys.Enter))
            {
                // Enter only counts on the Goodbye page; resetting time gives the fade-out a full
                // second before state moves on to Transition.
                time = TimeSpan.Zero;
                transitionOff = true;
            }
        }


        /// <summary>
        /// Draws the credits.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            string message;

            // Its active
            if (ScreenState == ScreenState.Active)
            {
                // Transition on position.
                byte alpha;
                // Nothing is drawn unless the screen is Active; when both flags are set,
                // transitionOn is tested first, so the fade-in wins.
                if (transitionOn)
                {
                    // Alpha rises 255 per second to match the one-second fade; at 0.5 s it is
                    // 127.5, stored as 127.
                    alpha = (byte)MathHelper.Clamp((float)time.TotalSeconds * 255, 0, 255);
                }
                // Transition off position.
                else if (transitionOff)
                {
                    // Mirror of the fade-in: at 0.25 s, 255 - 63.75 = 191.25, stored as 191.
                    alpha = (byte)(255 - MathHelper.Clamp((float)time.TotalSeconds * 255, 0, 255));
                }
                // At full alpha
                else
                {
                    alpha = 255;
                }

                // Sets the colors of the font
                Color tintTitle = new Color(192, 192, 192, (int)alpha);
                // Names fade by brightness rather than transparency: alpha feeds all three colour
                // channels and this constructor leaves the colour opaque, while the grey heading
                // tint fades through its alpha.
                Color tintNames = new Color(alpha, alpha, alpha);

                // Gets the fonts
                SpriteFont titleFont = ScreenManager.TitleFont;
                SpriteFont entryFont = ScreenManager.EntryFont;
                string smallCaps;

                // NonPremultiplied blending makes the straight alpha in tintTitle act as
                // transparency.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

                // Transition has no case, so that state draws nothing while the menu loads.
                switch (state)
                {
                    case State.Title:
                        smallCaps = "a Placeholder Studio Production";
                        // The image is centred and then shifted 60 pixels right; its caption sits
                        // 10 pixels below the image's bottom edge.
                        spriteBatch.Draw(title, new Vector2((viewport.Width - title.Width) / 2 + 60, TITLE_POSITION / 2), tintNames);
                        spriteBatch.DrawString(entryFont, smallCaps, new Vector2((viewport.Width - entryFont.MeasureString(smallCaps).X) / 2, TITLE_POSITION / 2 + 10 + title.Height), tintNames);
                        break;
                    case State.TeamLeader:
                        smallCaps = "Team Leader and Programmer";
                        message = "Alex Turner";
                        // Each line is centred horizontally: with an 800-pixel viewport and
                        // 200-pixel text, x = (800 - 200) / 2 = 300.
                        spriteBatch.DrawString(titleFont, smallCaps, new Vector2((viewport.Width - titleFont.MeasureString(smallCaps).X) / 2, TITLE_POSITION), tintTitle);
                        spriteBatch.DrawString(entryFont, message, new Vector2((viewport.Width - entryFont.MeasureString(message).X) / 2, NAME_POSITION), tintNames);
                        break;
                    case State.LeadProgrammer:
                        smallCaps = "Lead Programmer";
                        message = "Jordan Reyes";
                        spriteBatch.DrawString(titleFont, smallCaps, new Vector2((viewport.Width - titleFont.MeasureString(smallCaps).X) / 2, TITLE_POSITION), tintTitle);
                        spriteBatch.DrawString(entryFont, message, new Vector2((viewport.Width - entryFont.MeasureString(message).X) / 2, NAME_POSITION), tintNames);
                        break;
                    case State.WebDeveloper:
                        smallCaps = "Programmer and Web Developer";
                        message = "Casey Holt";
                        spriteBatch.DrawString(titleFont, smallCaps, new Vector2((viewport.Width - titleFont.MeasureString(smallCaps).X) / 2, TITLE_POSITION), tintTitle);
                        spriteBatch.DrawString(entryFont, message, new Vector2((viewport.Width - entryFont.MeasureString(message).X) / 2, NAME_POSITION), tintNames);
                        break;
                    case State.Musician:
                        smallCaps = "Musician and AI Programmer";
                        message = "Riley Brooks";
                        spriteBatch.DrawString(titleFont, smallCaps, new Vector2((viewport.Width - titleFont.MeasureString(smallCaps).X) / 2, TITLE_POSITION), tintTitle);
                        spriteBatch.DrawString(entryFont, message, new Vector2((viewport.Width - entryFont.MeasureString(message).X) / 2, NAME_POSITION), tintNames);
                        break;
                    case State.Artist:
                        smallCaps = "Artist";
                        message = "Morgan Ellis";
                        spriteBatch.DrawString(titleFont, smallCaps, new Vector2((viewport.Width - titleFont.MeasureString(smallCaps).X) / 2, TITLE_POSITION), tintTitle);
                        spriteBatch.DrawString(entryFont, message, new Vector2((viewport.Width - entryFont.MeasureString(message).X) / 2, NAME_POSITION), tintNames);
                        break;
                    case State.SpecialThanks:
                        smallCaps = "Special Thanks to";
                        message = "Taylor Quinn";     
                        string message2 = "Jamie Lowe";
                        spriteBatch.DrawString(titleFont, smallCaps, new Vector2((viewport.Width - titleFont.MeasureString(smallCaps).X) / 2, TITLE_POSITION), tintTitle);
                        spriteBatch.DrawString(entryFont, message, new Vector2((viewport.Width - entryFont.MeasureString(message).X) / 2, NAME_POSITION), tintNames);
                        // The second name goes one font line spacing below the first.
                        spriteBatch.DrawString(entryFont, message2, new Vector2((viewport.Width - entryFont.MeasureString(message2).X) / 2, NAME_POSITION + entryFont.LineSpacing), tintNames);
                        break;
                    case State.Goodbye:
                        smallCaps = "Thanks for Playing!";
                        spriteBatch.DrawString(titleFont, smallCaps, new Vector2((viewport.Width - titleFont.MeasureString(smallCaps).X) / 2, TITLE_POSITION), tintTitle);
                        break;
                }

                spriteBatch.End();
            }
        }
    }
}
