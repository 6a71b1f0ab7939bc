/*
 * Drives the real game through its screen manager with scripted key presses and frame runs, then
 * checks which screens follow menus, levels, challenges, pausing, death, credits and dialog. One
 * GameFixture is shared across the Game collection, so each test first returns to the main menu
 * with the progress it needs. Helpers build levels holding only Elly and swap them into the game's
 * level or challenge lists for the length of one play. Progress is checked both in memory and as
 * read back from the save file.
 */
using System.Linq;
using ContentLibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MindBender.Tests
{
    /// <summary>
    /// The screens as a player meets them, through the screen manager and the real screens.
    /// </summary>
    [Collection("Game")]
    public class ScreenTests
    {
        /// <summary>
        /// A single running game serves every test, so state carries over from one test to the
        /// next.
        /// </summary>
        private readonly GameFixture game;

        public ScreenTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// A level whose only object is Elly at the given place and power stage.
        /// </summary>
        internal static Level OnlyElly(float x, float y, int stage)
        {
            Level level = new Level();
            // Elly faces right, and stage sets her power stage, which other tests use to control
            // her health.
            LevelReader.AddToLevel(GameObjectContent.OBJECT_TYPE_PLAYER, level, new Vector2(x, y), stage, Constants.RIGHT);
            return level;
        }

        /// <summary>
        /// The progress as Savedata.sd holds it.
        /// </summary>
        private static SavedData Saved()
        {
            SavedData saved = new SavedData();
            // A separate instance read from disk shows what was saved, not what Data.saved_data
            // holds in memory.
            saved.Load(Constants.SAVE_FILE_PATH);
            return saved;
        }

        /// <summary>
        /// Plays with the program's level at index replaced by the given one, then puts it back.
        /// </summary>
        private static void Playing(System.Collections.Generic.List<Level> levels, int index, Level level, System.Action play)
        {
            Level kept = levels[index];
            levels[index] = level;
            try
            {
                play();
            }
            finally
            {
                // The finally block restores the original entry even when an assertion throws, so
                // a test level never stays in the shared lists for later tests.
                levels[index] = kept;
            }
        }

        [Fact]
        public void TheGameStartsOnTheMainMenuWithItsMusic()
        {
            // The fixture records these at start-up, before any test changes the screens.
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, game.StartScreens);
            Assert.True(game.MenuMusicAtStart);
        }

        [Fact]
        public void NewGameLoadsTheIntroAndThenTheTutorial()
        {
            game.MainMenu();
            game.Press(Keys.Enter);
            game.RunUntil<LoadingScreen>();
            game.RunUntil<LevelIntroScreen>();
            // By the time the intro shows, every menu has left the stack.
            Assert.DoesNotContain(game.Screens.GetScreens(), s => s is MenuScreen);
            game.RunUntil<GameplayScreen>();
            // Ninety more frames check that the level stays on top and active with its music, not
            // only that it arrived.
            game.Run(90);
            Assert.IsType<GameplayScreen>(game.Top);
            Assert.True(game.Top.IsActive);
            Assert.True(Data.back_ground_music.IsPlaying);
        }

        [Fact]
        public void LevelSelectSkipsLockedLevelsAndStartsUnlockedOnes()
        {
            // With one level unlocked, 1-1 is open and 1-2 is locked.
            game.MainMenu(unlocked_levels: 1);
            game.Press(Keys.Down, Keys.Enter);
            Assert.IsType<LevelSelectScreen>(game.Top);
            game.Run(40);
            // Level select covers the main menu, which is fully hidden after forty frames.
            Assert.Equal(ScreenState.Hidden, game.Screens.GetScreens().OfType<MainMenuScreen>().Single().ScreenState);

            // Down from the tutorial reaches level 1-1; the next Down passes the locked 1-2 to
            // Back, and Enter there leaves the screen.
            game.Press(Keys.Down, Keys.Down, Keys.Enter);
            game.Run(40);
            Assert.IsType<MainMenuScreen>(game.Top);
            Assert.Equal(ScreenState.Active, game.Top.ScreenState);

            // The main menu still has Level Select selected.
            game.Press(Keys.Enter);
            game.Run(40);
            // Enter reopens level select, and one Down selects the unlocked 1-1, which goes
            // through its intro to gameplay.
            game.Press(Keys.Down, Keys.Enter);
            game.RunUntil<LevelIntroScreen>();
            GameplayScreen gameplay = game.RunUntil<GameplayScreen>();
            Assert.Same(gameplay, game.Top);
        }

        [Fact]
        public void FinishingTheNewestChallengeUnlocksTheNext()
        {
            // Elly starts past the right edge, so the challenge ends on its first update.
            Playing(Data.challenges, 0, OnlyElly(810, 300, 3), () =>
            {
                // With no challenges unlocked, challenge 0 is the newest, so finishing it should
                // raise the count to 1.
                game.MainMenu(unlocked_challenges: 0);
                // Two Downs reach Challenge Mode on the main menu.
                game.Press(Keys.Down, Keys.Down, Keys.Enter);
                Assert.IsType<ChallengeModeScreen>(game.Top);
                game.Run(40);
                game.Press(Keys.Enter);
                game.RunUntil<GameplayScreen>();
                // Once the challenge ends, the game returns to the challenge list.
                game.RunUntil<ChallengeModeScreen>();
                Assert.Equal(1, Data.saved_data.UnlockedChallenges);
                Assert.Equal(1, Saved().UnlockedChallenges);
            });

            // A challenge's intro starts that challenge.
            Playing(Data.challenges, 1, OnlyElly(810, 300, 3), () =>
            {
                game.MainMenu(unlocked_challenges: 1);
                // The second argument marks this intro as a challenge, so it starts challenge 1
                // without going through the menus.
                game.Screens.AddScreen(new LevelIntroScreen(1, true));
                game.RunUntil<GameplayScreen>();
                game.RunUntil<ChallengeModeScreen>();
                // Finishing the newest unlocked challenge advances the count again, now to 2.
                Assert.Equal(2, Saved().UnlockedChallenges);
            });
        }

        [Fact]
        public void OptionsChangeDifficultyAndDialogAndBackSavesThem()
        {
            // Dialog status 0 is shown as On, so toggling it should store 1.
            game.MainMenu(unlocked_levels: 4, dialog_status: 0);
            game.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
            Assert.IsType<OptionsScreen>(game.Top);
            game.Run(40);
            // Normal becomes Hard; dialog On becomes Off; then Back.
            game.Press(Keys.Enter, Keys.Down, Keys.Enter, Keys.Down, Keys.Down, Keys.Enter);
            game.Run(40);
            Assert.IsType<MainMenuScreen>(game.Top);

            SavedData saved = Saved();
            Assert.Equal(Constants.DIFFICULTY_HARD, saved.Difficulty);
            Assert.Equal(1, saved.DialogStatus);
            // Changing options leaves level progress untouched.
            Assert.Equal(4, saved.UnlockedLevels);

            // Hard wraps round to Easy, and Reset Data clears the progress at once. The main
            // menu still has Options selected.
            game.Press(Keys.Enter);
            game.Run(40);
            // Enter moves the difficulty from Hard round to Easy, and two Downs then reach Reset
            // Data.
            game.Press(Keys.Enter, Keys.Down, Keys.Down, Keys.Enter);
            // The reset is written to disk before Back is pressed.
            Assert.Equal(0, Saved().UnlockedLevels);
            game.Press(Keys.Down, Keys.Enter);
            // Back saves the difficulty change made before the reset.
            Assert.Equal(Constants.DIFFICULTY_EASY, Saved().Difficulty);
        }

        [Fact]
        public void EscapePausesTheLevelAndResumeReturnsToIt()
        {
            game.MainMenu(unlocked_levels: 1);
            // Level 1 is started directly, skipping the menus and the loading screen.
            game.Screens.AddScreen(new GameplayScreen(1, false));
            game.Run(80);
            GameplayScreen gameplay = (GameplayScreen)game.Top;

            game.Press(Keys.Escape);
            Assert.IsType<PauseMenuScreen>(game.Top);
            game.Run(20);
            Assert.False(gameplay.IsActive);
            // The paused level stays under the pause menu instead of being hidden.
            Assert.NotEqual(ScreenState.Hidden, gameplay.ScreenState);
            Assert.True(Data.back_ground_music.IsPaused);

            game.Press(Keys.Enter);
            game.Run(40);
            Assert.Same(gameplay, game.Top);
            Assert.True(gameplay.IsActive);
            Assert.False(Data.back_ground_music.IsPaused);
        }

        [Fact]
        public void DeathShowsGameOverAndRestartLevelPlaysItAgain()
        {
            // Power stage -2 gives Elly no health at all.
            Playing(Data.levels, 1, OnlyElly(400, 300, -2), () =>
            {
                game.MainMenu(unlocked_levels: 1);
                game.Screens.AddScreen(new GameplayScreen(1, false));
                game.RunUntil<GameOverScreen>();
                game.Run(60);
                // Enter on the game over screen restarts the level through a loading screen.
                game.Press(Keys.Enter);
                game.RunUntil<LoadingScreen>();
                game.RunUntil<GameplayScreen>();
                // The game over screen is gone once the restarted level is up.
                Assert.DoesNotContain(game.Screens.GetScreens(), s => s is GameOverScreen);
            });
        }

        [Fact]
        public void FinishingALevelUnlocksAndSavesTheNextAndShowsItsIntro()
        {
            // Starting at x 810 puts Elly past the right edge, so level 3 ends on its first
            // update.
            Playing(Data.levels, 3, OnlyElly(810, 300, 0), () =>
            {
                game.MainMenu(unlocked_levels: 3);
                game.Screens.AddScreen(new GameplayScreen(3, false));
                game.RunUntil<LevelIntroScreen>();
                // The unlocked count rises from 3 to 4.
                Assert.Equal(4, Data.saved_data.UnlockedLevels);
                Assert.Equal(4, Saved().UnlockedLevels);
            });
        }

        [Fact]
        public void TheLastLevelEndsInTheCreditsAndEnterReturnsToTheMainMenu()
        {
            // Index 25 is played as the last level, and finishing it leads to the credits instead
            // of another intro.
            Playing(Data.levels, 25, OnlyElly(810, 300, 3), () =>
            {
                game.MainMenu(unlocked_levels: 24);
                game.Screens.AddScreen(new GameplayScreen(25, false));
                game.RunUntil<CreditsScreen>();
                // Seven pages of five seconds, each faded in and out over a second.
                game.Run(600, 0.1);
                // Even after all the pages have run, the credits stay on top, so only Enter leaves
                // them.
                Assert.IsType<CreditsScreen>(game.Top);
                game.Press(Keys.Enter);
                game.Run(30, 0.1);
                game.RunUntil<MainMenuScreen>();
            });
        }

        [Fact]
        public void ATriggerOpensTheDialogOnlyWithDialogOnAndEnterAdvancesIt()
        {
            Level level = OnlyElly(400, 300, 0);
            // The trigger sits on Elly's starting spot, so she touches it as soon as the level
            // runs.
            LevelReader.AddToLevel(GameObjectContent.DIALOGUE_TRIGGER, level, new Vector2(400, 300), 0, 0);
            Playing(Data.levels, 2, level, () =>
            {
                // Dialog status 1 is Off, so eighty frames must pass with no dialog box opening.
                game.MainMenu(unlocked_levels: 2, dialog_status: 1);
                game.Screens.AddScreen(new GameplayScreen(2, false));
                game.Run(80);
                Assert.IsType<GameplayScreen>(game.Top);

                // The same level with dialog On must open the box.
                game.MainMenu(unlocked_levels: 2, dialog_status: 0);
                game.Screens.AddScreen(new GameplayScreen(2, false));
                DialogBoxScreen dialog = game.RunUntil<DialogBoxScreen>();
                game.Run(1);
                // The level under the box is no longer active while the box is open.
                Assert.False(game.Screens.GetScreens().OfType<GameplayScreen>().Single().IsActive);

                // Each Enter, once the line is typed, shows the next; the last closes the box.
                int presses = 0;
                // Capping presses at twenty makes a box that never closes fail the test instead of
                // looping forever.
                while (game.Screens.GetScreens().Contains(dialog) && presses < 20)
                {
                    // Four hundred frames give each line time to finish typing before Enter.
                    game.Run(400);
                    game.Press(Keys.Enter);
                    presses++;
                }
                // At least two presses show the dialog had more than one line, and fewer than
                // twenty show that it closed.
                Assert.InRange(presses, 2, 19);
                game.Run(40);
                Assert.IsType<GameplayScreen>(game.Top);
            });
        }
    }
}
