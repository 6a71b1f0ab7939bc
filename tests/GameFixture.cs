using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MindBender.Tests
{
    /// <summary>
    /// One running game for the tests that need a graphics device and the content (under Xvfb);
    /// MonoGame allows one game at a time, so these tests share it and run one after another.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public GameDriver Game;
        public ScreenManager Screens;
        public Type[] StartScreens;
        public bool MenuMusicAtStart;
        private TimeSpan total = TimeSpan.Zero;

        public GameFixture()
        {
            File.Delete(Constants.SAVE_FILE_PATH);
            Game = new GameDriver();
            Game.RunOneFrame();
            Screens = Game.Components.OfType<ScreenManager>().Single();
            StartScreens = Screens.GetScreens().Select(screen => screen.GetType()).ToArray();
            MenuMusicAtStart = Data.menu_screen_music.IsPlaying;
        }

        /// <summary>
        /// Runs the screen manager for a number of updates of the given length, drawing each.
        /// </summary>
        public void Run(int updates, double seconds = 1 / 60.0)
        {
            for (int i = 0; i < updates; i++)
            {
                GameTime time = new GameTime(total, TimeSpan.FromSeconds(seconds));
                total += TimeSpan.FromSeconds(seconds);
                Screens.Update(time);
                Screens.Draw(time);
            }
        }

        /// <summary>
        /// Runs until a screen of type T is on the stack, or fails after the given updates.
        /// </summary>
        public T RunUntil<T>(int updates = 600) where T : GameScreen
        {
            for (int i = 0; i < updates; i++)
            {
                T screen = Screens.GetScreens().OfType<T>().FirstOrDefault();
                if (screen != null)
                    return screen;
                Run(1);
            }
            throw new Exception(typeof(T).Name + " never appeared; screens: " + string.Join(", ", Screens.GetScreens().Select(s => s.GetType().Name)));
        }

        public GameScreen Top
        {
            get { return Screens.GetScreens().Last(); }
        }

        /// <summary>
        /// Gives the top screen a fresh press of each key in turn, as the screen manager would.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                InputState input = new InputState();
                input.lastKeyboardState = new KeyboardState();
                input.currentKeyboardState = new KeyboardState(key);
                Top.HandleInput(input);
                Run(1);
            }
        }

        /// <summary>
        /// Starts over from the main menu with the given progress, as after a fresh start.
        /// </summary>
        public void MainMenu(int unlocked_levels = 0, int unlocked_challenges = 0, int dialog_status = 1)
        {
            foreach (GameScreen screen in Screens.GetScreens())
                Screens.RemoveScreen(screen);
            Data.saved_data.UnlockedLevels = unlocked_levels;
            Data.saved_data.UnlockedChallenges = unlocked_challenges;
            Data.saved_data.DialogStatus = dialog_status;
            Data.saved_data.Difficulty = Constants.DIFFICULTY_NORMAL;
            Screens.AddScreen(new BackgroundScreen());
            Screens.AddScreen(new MainMenuScreen());
            Run(40);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
