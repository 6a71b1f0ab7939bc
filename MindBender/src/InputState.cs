/*
 * Tracks the keyboard between frames, so a key counts as pressed only on the frame it goes down.
 * Update must run once per frame before any query, moving the current snapshot into last. The
 * constructor fills only the last snapshot, so queries before the first Update see no keys down.
 */
using Microsoft.Xna.Framework.Input;

namespace MindBender
{
    public class InputState
    {
        public KeyboardState currentKeyboardState;
        public KeyboardState lastKeyboardState;

        public InputState()
        {
            lastKeyboardState = Keyboard.GetState();
        }

        public void Update()
        {
            lastKeyboardState = currentKeyboardState;
            currentKeyboardState = Keyboard.GetState();
        }


        public bool IsNewKeyPress(Keys key)
        {
            return (currentKeyboardState.IsKeyDown(key) &&
                    lastKeyboardState.IsKeyUp(key));
        }


        public bool IsMenuSelect()
        {
            return IsNewKeyPress(Keys.Enter);
        }


        public bool IsMenuCancel()
        {
            return IsNewKeyPress(Keys.Escape);
        }

        public bool IsMenuUp()
        {
            return IsNewKeyPress(Keys.Up);
        }

        public bool IsMenuDown()
        {
            return IsNewKeyPress(Keys.Down);
        }

        /// <summary>
        /// Escape also serves as menu cancel.
        /// </summary>
        public bool IsPauseGame()
        {
            return IsNewKeyPress(Keys.Escape);
        }
    }
}
