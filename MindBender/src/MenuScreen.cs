using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;

namespace MindBender
{
    /// <summary>
    /// Base class for screens that contain a menu of options.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// The entry list must hold at least one entry, since wrapping uses Count - 1 as an index.
        /// </summary>
        protected int selectedEntry = 0;
        protected int lastLevelSelectColumn = 0;
        protected string menuTitle;
        protected List<MenuEntry> menuEntries = new List<MenuEntry>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        #endregion

        #region Handle Input
        public override void HandleInput(InputState input)
        {
            /* Handle Menu Input */
                // Move to the previous menu entry?
                if (input.IsMenuUp())
                {
                    selectedEntry--;
                    if (selectedEntry < 0) selectedEntry = menuEntries.Count - 1;
                    // Non-selectable entries are skipped without wrapping again, so entry 0 must
                    // be selectable or the index goes below zero.
                    while (MenuEntries[selectedEntry].IsSelectedNull())
                    {
                        selectedEntry--;
                    }
                }

                if (input.IsMenuDown())
                {
                    // Move to the next menu entry?
                    selectedEntry++;
                    if (selectedEntry >= menuEntries.Count) selectedEntry = 0;
                    // Skipping does not wrap again here either, so the last entry must be
                    // selectable.
                    while (MenuEntries[selectedEntry].IsSelectedNull())
                    {
                        selectedEntry++;
                    }
                }

                // If select and cancel arrive in the same frame, select wins.
                if (input.IsMenuSelect())
                {
                    OnSelectEntry(selectedEntry);
                }
                else if (input.IsMenuCancel())
                {
                    OnCancel();
                }
        }
        
        #endregion

        #region Virtual OnEvent Methods


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex)
        {
            menuEntries[selectedEntry].OnSelectEntry();
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel()
        {
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(Object sender, EventArgs e)
        {
            OnCancel();
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // An entry counts as selected only while this screen has focus.
                bool isSelected = IsActive && (i == selectedEntry);
                menuEntries[i].Update(this, isSelected, gameTime);
            }

            //Play the music after effect resolves
            if (Data.menu_screen_music.IsStopped && Data.menu_screen_music.IsPrepared)
            {
                Data.menu_screen_music.Play();
            }
            
        }


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.TitleFont;
            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
            // make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            Vector2 position = new Vector2(100, 200);
            // Squaring the transition position eases the slide. For example, a position of 0.5
            // gives 0.25, which is 64 pixels left while transitioning on or 128 pixels right while
            // transitioning off.
            float transitionOffset = (float)System.Math.Pow(TransitionPosition, 2);

            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X += transitionOffset * 512;

            // Draw each menu entry in turn.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);

                // Move down for the next entry the size of this entry.
                position.Y += menuEntry.GetHeight(this);
            }
            
            // Draw the menu title.
            Vector2 titlePosition = new Vector2(viewport.Width / 2 - font.MeasureString(menuTitle).X * 1.25f /2 , 80);
            // An origin at half the line spacing centres the text vertically on y = 80.
            Vector2 titleOrigin = new Vector2(0, font.LineSpacing / 2);
            Color titleColor = new Color(192, 192, 192, (int)TransitionAlpha);
            float titleScale = 1.25f;

            // The title rises up to 100 pixels during transitions.
            titlePosition.Y -= transitionOffset * 100;
            
            spriteBatch.DrawString(font, menuTitle,
                                   titlePosition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            spriteBatch.End();
        }


        #endregion
    }
}
