/*
 * Lists one menu entry per challenge name, followed by a Back entry. Only entries whose index is
 * at most UnlockedChallenges get a selection handler, so locked challenges are shown but do
 * nothing when chosen. Choosing an unlocked challenge opens a GameplayScreen in challenge mode.
 */
using System;
using System.Collections.Generic;

namespace MindBender
{
    class ChallengeModeScreen : MenuScreen
    {
        MenuEntry backMenuEntry;
        public ChallengeModeScreen()
            : base("Challenge Mode")
        {
            List<MenuEntry> tempEntries = new List<MenuEntry>();
            foreach (string name in Data.challenge_names)
            {
                tempEntries.Add(new MenuEntry(name));
            }

            // Event Registration
            for (int i = 0; i < tempEntries.Count; i++)
            {
                // The comparison is inclusive, so with UnlockedChallenges at 0, challenge 0 is
                // still playable.
                if (i <= Data.saved_data.UnlockedChallenges)
                {
                    tempEntries[i].Selected += ChallengeModeEntrySelected;
                }
            }

            foreach (MenuEntry menuEntry in tempEntries)
            {
                MenuEntries.Add(menuEntry);
            }

            backMenuEntry = new MenuEntry("Back");

            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(backMenuEntry);
        }
        void ChallengeModeEntrySelected(object sender, EventArgs e)
        {
            // selectedEntry works as the challenge index because the challenge entries are added
            // first, in name order, before Back.
            ScreenManager.AddScreen(new GameplayScreen(selectedEntry, true));
        }
    }
}
