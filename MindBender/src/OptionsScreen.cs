/*
 * A menu screen over the main menu. Difficulty and dialog status are edited in local fields and
 * written to saved data only when Back is chosen. Reset Data clears level and challenge progress
 * and saves at once. Both enums are stored as ints in saved data, so their member order is part of
 * the saved format.
 */
using System;

namespace MindBender
{
    /// <summary>
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to set the difficulty, turn the
    /// game dialog on or off, and reset the saved progress.
    /// </summary>
    class OptionsScreen : MenuScreen
    {
        #region Enums
        /// <summary>
        /// The Difficulties.
        /// </summary>
        enum Difficulty
        {
            /// <summary>
            /// Stored as 0, 1 and 2. The selection handler relies on Hard being last and the values
            /// being consecutive.
            /// </summary>
            Easy,
            Normal,
            Hard
        }

        /// <summary>
        /// The status of the introduction dialog
        /// </summary>
        enum DialogStatus
        {
            /// <summary>
            /// On is 0, and GameplayScreen compares the saved value against 0 to decide whether to
            /// show dialog.
            /// </summary>
            On,
            Off
        }
        #endregion

        #region Fields
        MenuEntry difficultyMenuEntry;
        MenuEntry dialogStatusMenuEntry;
        MenuEntry resetDataMenuEntry;
        MenuEntry backMenuEntry;
        Difficulty currentDifficulty;
        DialogStatus dialogStatus;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public OptionsScreen() : base("Options")
        {
            // Casts the saved ints back to the enums, so the labels show the stored settings.
            currentDifficulty = (Difficulty)Data.saved_data.Difficulty;
            dialogStatus = (DialogStatus)Data.saved_data.DialogStatus;

            difficultyMenuEntry = new MenuEntry("Difficulty: " + currentDifficulty.ToString());
            dialogStatusMenuEntry = new MenuEntry("Game Dialog: " + dialogStatus.ToString());
            resetDataMenuEntry = new MenuEntry("Reset Data");
            backMenuEntry = new MenuEntry("Back");

            difficultyMenuEntry.Selected += DifficultyMenuEntrySelected;
            dialogStatusMenuEntry.Selected += DialogStatusMenuEntrySelected;
            
            // The reset handler is attached only when at least one level is unlocked. The entry is
            // listed either way.
            if (Data.saved_data.UnlockedLevels > 0)
            {
                resetDataMenuEntry.Selected += ResetDataMenuEntrySelected;    
            }
            backMenuEntry.Selected += BackMenuEntrySelected;

            MenuEntries.Add(difficultyMenuEntry);
            MenuEntries.Add(dialogStatusMenuEntry);
            MenuEntries.Add(resetDataMenuEntry);
            MenuEntries.Add(backMenuEntry);
           
        }
        #endregion

        void DifficultyMenuEntrySelected(object sender, EventArgs e)
        {
            // Cycles Easy, Normal, Hard, and then back to Easy.
            if (currentDifficulty == Difficulty.Hard)
            {
                currentDifficulty = Difficulty.Easy;
            }
            else
            {
                // Incrementing works because the enum values are consecutive.
                currentDifficulty++;
            }

            difficultyMenuEntry.Text = "Difficulty: " + currentDifficulty.ToString();
        }

        void DialogStatusMenuEntrySelected(object sender, EventArgs e)
        {
            // Toggles between the two states, and the label is refreshed below.
            if (dialogStatus == DialogStatus.On)
            {
                dialogStatus = DialogStatus.Off;
            }
            else
            {
                dialogStatus = DialogStatus.On;
            }
            dialogStatusMenuEntry.Text = "Game Dialog: " + dialogStatus.ToString();
        }

        void ResetDataMenuEntrySelected(object sender, EventArgs e)
        {
            Data.saved_data.UnlockedLevels = 0;
            Data.saved_data.UnlockedChallenges = 0;
            Data.Save();
            // Unhooked after the first use, so this screen instance resets the data at most once.
            resetDataMenuEntry.Selected -= ResetDataMenuEntrySelected;
        }
        void BackMenuEntrySelected(object sender, EventArgs e)
        {
            // Difficulty and dialog choices are written only here, together with the save.
            Data.saved_data.Difficulty = (int)currentDifficulty;
            Data.saved_data.DialogStatus = (int)dialogStatus;
            Data.Save();
            ExitScreen();
        }

        /// <summary>
        /// Draws the options screen.
        /// </summary>
        public override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Draw(gameTime);
        }
              
    }
}
