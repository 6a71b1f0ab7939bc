#region File Description
//-----------------------------------------------------------------------------
// LevelSelectScreen.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace MindBender
{
    /// <summary>
    /// The level select screen brings up a menu for selecting a level.
    /// </summary>
    class LevelSelectScreen : MenuScreen
    {
        #region Fields

        MenuEntry backMenuEntry;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public LevelSelectScreen()
            : base("Level Select")
        {
            // Entry index matches the level index in Data.level_names: 0 is the tutorial, and each
            // later level is named column - row, six rows per column. Back is appended after them,
            // so it is always the last entry.
            List<MenuEntry> LevelSelectMenuEntries = new List<MenuEntry>();
            for (int i = 0; i < Data.level_names.Count; i++)
            {
                if (i == 0)
                {
                    LevelSelectMenuEntries.Add(new MenuEntry("Tutorial"));
                }
                else
                {
                    // Example: i = 7 gives column 6 / 6 + 1 = 2 and row 6 % 6 + 1 = 1, so "2 - 1";
                    // i = 6 gives "1 - 6".
                    int level_index_column = (i - 1) / 6 + 1;
                    int level_index_row = (i - 1) % 6 + 1;
                    string level_name = level_index_column + " - " + level_index_row;
                    LevelSelectMenuEntries.Add(new MenuEntry(level_name));
                }
            }

            // Only entries up to UnlockedLevels get a Selected handler. Locked entries keep a null
            // handler, which the IsSelectedNull loops in HandleInput use to skip them.
            for (int i = 0; i < LevelSelectMenuEntries.Count && i <= Data.saved_data.UnlockedLevels; i++)
            {
                LevelSelectMenuEntries[i].Selected += LevelSelectEntrySelected;
            }

            foreach (MenuEntry menuEntry in LevelSelectMenuEntries)
            {
                MenuEntries.Add(menuEntry);
            }


            backMenuEntry = new MenuEntry("Back");
            // Hook up menu event handlers.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(backMenuEntry);

        }
       
        
        #endregion

        #region Handle Input


        /// <summary>
        /// Event handler for when a level menu entry is selected.
        /// </summary>
        void LevelSelectEntrySelected(object sender, EventArgs e)
        {
            // selectedEntry doubles as the level index, since menu order mirrors Data.level_names.
            LoadingScreen.Load(ScreenManager, false, new LevelIntroScreen(selectedEntry, false));
        }


		public override void HandleInput(InputState input)
		{
            // Up: from the tutorial, wrap to Back; from Back, go to the bottom of the remembered
            // column; from the top of a column, remember it and go to the tutorial; otherwise step
            // up one.
            if (input.IsMenuUp())
            {
                if( selectedEntry == 0 )
                {
                    selectedEntry = MenuEntries.Count - 1;
                }
                else if (selectedEntry == MenuEntries.Count - 1)
                {
                    // Example: lastLevelSelectColumn 1 gives entry 12, the sixth row of the second
                    // column.
                    selectedEntry = lastLevelSelectColumn * 6 + 6;
                }
                else if( ( selectedEntry - 1 ) % 6 == 0 )
                {
                    // Example: entry 7 is the top of column 1 (zero-based), so (7 - 1) / 6 = 1 is
                    // stored for the way back down.
                    lastLevelSelectColumn = ( selectedEntry - 1 ) / 6;
                    selectedEntry = 0;
                }                        
                else
                {
                    selectedEntry--;
                }
				// Walks up past locked entries until it reaches one with a handler.
				while (MenuEntries[selectedEntry].IsSelectedNull())
				{
                    selectedEntry--;
				}
            }


            // Down mirrors Up: the tutorial goes to the top of the remembered column, and Back
            // goes to the tutorial. A column bottom (a multiple of 6) remembers its column and
            // goes to Back.
            if (input.IsMenuDown())
            {
                if (selectedEntry == 0)
                {
                    selectedEntry = lastLevelSelectColumn * 6 + 1;
                }
                else if (selectedEntry == MenuEntries.Count - 1)
                {
                    selectedEntry = 0;
                }
                else if (selectedEntry % 6 == 0)
                {
                    // Example: entry 12 stores (12 - 6) / 6 = 1.
                    lastLevelSelectColumn = (selectedEntry - 6 )/ 6;
                    selectedEntry = MenuEntries.Count - 1;
                }                        
                else
                {
                    selectedEntry++;
                }
				// Walks down past locked entries; Back always has a handler, so the walk stops
				// there at the latest.
				while (MenuEntries[selectedEntry].IsSelectedNull())
				{
                    selectedEntry++;
				}
            }

            if (input.IsMenuSelect())
            {
                OnSelectEntry(selectedEntry);
            }
            else if (input.IsMenuCancel())
            {
                OnCancel();
            }

			// Right moves one column over, or wraps to the same row of the first column when the
			// next column has no unlocked entry there; Count - 2 is the last level's index.
			if (input.IsNewKeyPress(Keys.Right))
			{
                if (selectedEntry != MenuEntries.Count - 1)
                {
                    if (selectedEntry + 6 > MenuEntries.Count - 2 || MenuEntries[selectedEntry + 6].IsSelectedNull())
                    {
                        // Example: entry 14 wraps to 13 % 6 + 1 = 2. For the tutorial, C# keeps
                        // the sign of the remainder, so -1 % 6 + 1 = 0 and the selection stays
                        // put.
                        selectedEntry = (selectedEntry - 1) % 6 + 1;
                    }
                    else if( selectedEntry != 0 && selectedEntry != MenuEntries.Count - 1)
                    {
                        selectedEntry += 6;
                    }
                }                    

			}

            if (input.IsNewKeyPress(Keys.Left))
            {
                // Left from the first column jumps 18 entries ahead to the fourth column, then
                // steps back one column at a time until it lands on an unlocked entry; for
                // example, entry 2 tries 20, then 14, 8 and 2.
                if (selectedEntry != 0 && selectedEntry - 6 < 1)
                {
                    selectedEntry = selectedEntry + 18;
                    while (MenuEntries[selectedEntry].IsSelectedNull())
                    {
                        selectedEntry = selectedEntry - 6;
                    }
                }
                else if (selectedEntry != 0 && selectedEntry != MenuEntries.Count - 1)
                {
                        selectedEntry -= 6;
                }  
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.TitleFont;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Start off by the "Select a level" menu entry.
            Vector2 levelSelectorPosition = new Vector2(220, 250);

            // Move entries from left to right, depending on whether we're transitioning on or off.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // Levels slide in from the left by up to 256 while transitioning on, and shift right
            // by up to 512 in any other state; squaring the offset makes the movement nonlinear.
            if (ScreenState == ScreenState.TransitionOn)
            {
                levelSelectorPosition.X -= transitionOffset * 256;
            }
            else
            {
                levelSelectorPosition.X += transitionOffset * 512;
            }


            Vector2 position = levelSelectorPosition;

            // Draw each menu entry in turn.
            sb.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // Draws only the level entries as a grid; the tutorial entry is placed above it and
            // Back below it.
            for (int i = 1; i < menuEntries.Count - 1; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected;

                if (IsActive && (i == selectedEntry))
                {
                    isSelected = true;
                }
                else
                {
                    isSelected = false;
                }

                // Every seventh entry (7, 13, ...) starts a new column 100 to the right, back at
                // the top.
                if (i > 1 && (i - 1) % 6 == 0)
                {
                    position.X += 100;
                    position.Y = 250;

                }

                menuEntry.Draw(this, position, isSelected, gameTime );

                position.Y += menuEntry.GetHeight(this);
            }

            MenuEntry firstEntry = menuEntries[0];

            int firstMenuLength = (int)ScreenManager.EntryFont.MeasureString(firstEntry.Text).X;

            // The tutorial entry is centred horizontally above the grid and slides with the same
            // offsets.
            Vector2 tutorialPosition = new Vector2((viewport.Width - firstMenuLength) / 2, 190);
            
            if (ScreenState == ScreenState.TransitionOn)
            {
                tutorialPosition.X -= transitionOffset * 256;
            }
            else
            {
                tutorialPosition.X += transitionOffset * 512;
            }

            firstEntry.Draw(this, tutorialPosition, IsActive && (0 == selectedEntry), gameTime);



            MenuEntry lastEntry = menuEntries[menuEntries.Count - 1];

            int lastMenuLength = (int)ScreenManager.EntryFont.MeasureString(lastEntry.Text).X;

            // Back is centred below the grid and slides with the same offsets.
            Vector2 backPosition = new Vector2((viewport.Width - lastMenuLength) / 2, 450);
            
            if (ScreenState == ScreenState.TransitionOn)
            {
                backPosition.X -= transitionOffset * 256;
            }
            else
            {
                backPosition.X += transitionOffset * 512;
            }
            
            lastEntry.Draw(this, backPosition, IsActive && (menuEntries.Count - 1 == selectedEntry), gameTime);

            // Centres the title allowing for its 1.25 scale; it rises by up to 100 during
            // transitions and fades with TransitionAlpha.
            position = new Vector2( viewport.Width / 2 - font.MeasureString(menuTitle).X * 1.25f / 2, 80);

            // Draw the menu title.
            Vector2 titleOrigin = new Vector2(0,
                                              font.LineSpacing / 2 );
            Color titleColor = new Color(192, 192, 192, (int)TransitionAlpha);
            const float titleScale = 1.25f;

            position.Y -= transitionOffset * 100;

            sb.DrawString(font, menuTitle, position, titleColor, 0,
                                      titleOrigin, titleScale, SpriteEffects.None, 0);

            sb.End();
        }

        #endregion
    }
}
