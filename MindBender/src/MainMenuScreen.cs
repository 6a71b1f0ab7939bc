/*
 * The main menu, with five entries wired to their handlers. The constructor starts the menu music
 * cue and stores it in Data.menu_screen_music, where LoadingScreen.Update stops it. New Game goes
 * through LoadingScreen.Load, which exits every current screen before the level intro appears.
 * Level Select, Challenge Mode and Options are instead pushed on top of this menu. OnCancel is
 * overridden to do nothing here. Draw adds the title image, which slides up and darkens as the
 * screen transitions.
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
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {

        public MainMenuScreen()
            : base("")
        {
            // Create our menu entries.
            MenuEntry newGameMenuEntry = new MenuEntry("New Game");
            MenuEntry levelSelectMenuEntry = new MenuEntry("Level Select");
            MenuEntry challengeModeMenuEntry = new MenuEntry("Challenge Mode");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            // Hook up menu event handlers.
            newGameMenuEntry.Selected += NewGameMenuEntrySelected;
            levelSelectMenuEntry.Selected += LevelSelectMenuEntrySelected;
            challengeModeMenuEntry.Selected += ChallengeModeMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            exitMenuEntry.Selected += ExitMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(newGameMenuEntry);
            MenuEntries.Add(levelSelectMenuEntry);
            MenuEntries.Add(challengeModeMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(exitMenuEntry);

            // Every construction fetches a fresh cue and plays it. Keeping it in Data is what lets
            // the loading screen stop it later.
            Data.menu_screen_music = Data.sound_bank.GetCue("Menu Screen");
            Data.menu_screen_music.Play();
        }

        void NewGameMenuEntrySelected(object sender, EventArgs e)
        {
            // Passing false for loadingIsSlow means no "Loading..." text is drawn during this
            // switch.
            LoadingScreen.Load(ScreenManager, false, new LevelIntroScreen(0, false));
        }

        void LevelSelectMenuEntrySelected(object sender, EventArgs e)
        {
            // These three entries use AddScreen directly, so the main menu stays underneath the
            // new screen instead of exiting.
            ScreenManager.AddScreen(new LevelSelectScreen());
        }

        void ChallengeModeMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new ChallengeModeScreen());
        }

        void OptionsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new OptionsScreen());
        }

        void ExitMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.Game.Exit();
        }


        protected override void OnCancel()
        {

        }

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            // The base menu draws first, so the title below is drawn over it.
            base.Draw(gameTime);
            SpriteBatch batch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            byte color_level = TransitionAlpha;
            // The offset is the transition position squared. At 0.5 this gives 0.25, moving the
            // title 50 pixels up, and at 1 it gives the full 200. When the screen is fully on, the
            // title stays at y = 0.
            float offset_amt = (float)Math.Pow(TransitionPosition, 2);
            Vector2 title_loc = new Vector2(70, 0);
            title_loc.Y = title_loc.Y - (offset_amt * 200f);
            batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // The alpha goes into the colour channels, so the title darkens toward black rather
            // than becoming see-through.
            batch.Draw(Data.E114_title, title_loc, new Color(color_level, color_level, color_level));
            batch.End();
        }

        #endregion
    }
}
