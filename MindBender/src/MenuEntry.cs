using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MindBender
{
    /// <summary>
    /// One line of text in a menu. An entry with no Selected handler can't be selected, and the
    /// menus skip it.
    /// </summary>
    class MenuEntry
    {
        #region Fields

        private string text;
        // Grows to 1 while the entry is selected and fades back to 0 after.
        private float selectionFade;

        public event EventHandler<EventArgs> Selected;

        #endregion

        #region Properties

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        #endregion

        public MenuEntry(string text)
        {
            this.text = text;
        }

        #region Events

        public virtual void OnSelectEntry()
        {
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }

        /// <summary>
        /// True when nothing handles the entry's selection.
        /// </summary>
        public bool IsSelectedNull()
        {
            return Selected == null;
        }

        #endregion

        #region Update and Draw

        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;
            selectionFade = isSelected ? Math.Min(selectionFade + fadeSpeed, 1) : Math.Max(selectionFade - fadeSpeed, 0);
        }

        /// <summary>
        /// Draws inside the screen's open SpriteBatch: the selected entry is yellow and pulses,
        /// a locked one is grey.
        /// </summary>
        public virtual void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
            Color color = isSelected ? Color.Yellow : (IsSelectedNull() ? Color.Gray : Color.White);
            color.A = screen.TransitionAlpha;

            double time = gameTime.TotalGameTime.TotalSeconds;
            float pulsate = (float)Math.Sin(time * 6) + 1;
            float scale = 1 + pulsate * 0.05f * selectionFade;

            SpriteFont font = screen.ScreenManager.EntryFont;
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);
            screen.ScreenManager.SpriteBatch.DrawString(font, text, position, color, 0, origin, scale, SpriteEffects.None, 0);
        }

        public virtual int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.EntryFont.LineSpacing;
        }

        #endregion
    }
}
