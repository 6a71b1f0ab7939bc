/*
 * Shows one spoken line in typewriter style, one character at a time, with a click each time the
 * shown text grows and a blinking arrow once the line is complete. The constructor word-wraps the
 * text once with the shared text font, so Data must be loaded before any line is built. Update
 * lengthens the shown prefix from elapsed time, HandleInput can jump straight to the full text,
 * and Draw renders the prefix, plays the click and flashes the arrow after IsDoneDrawing turns
 * true.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace MindBender
{
    public class DialogLine
    {
        /// <summary>
        /// Who speaks a line; picks the dialog box it is drawn in.
        /// </summary>
        public class Char
        {
            public const int E114 = 0;
            public const int L15A = 1;
        }

        private int character;
        private String text;
        private String parsedText;
        /// <summary>
        /// Prefix of parsedText that is currently shown; lastTypedText keeps its value from the
        /// previous Draw so the click plays only when it changes.
        /// </summary>
        private String typedText;
        private String lastTypedText;
        /// <summary>
        /// Fractional count of revealed characters, kept as a double so frames shorter than the
        /// delay still add up over time.
        /// </summary>
        private double typedTextLength;
        /// <summary>
        /// Milliseconds per revealed character.
        /// </summary>
        private int delayInMilliseconds;
        private bool isDoneDrawing;
        private Random rand;
        private SoundEffectInstance instance;

        private int flashDelay;
        private bool isFlashing;

        public DialogLine(int character, String text)
        {
            this.character = character;
            this.text = text;
            typedText = "";
            parsedText = parseText(text);
            delayInMilliseconds = 50;
            isDoneDrawing = false;
            typedTextLength = 0;

            rand = new Random();
            instance = Data.SFX_typewriter.CreateInstance();
            instance.Volume = 0.2f;
            lastTypedText = "";

            flashDelay = 0;
            isFlashing = false;
        }

        public String Text { get { return text; } }
        public int Character { get { return character; } }
        public bool IsDoneDrawing { get { return isDoneDrawing; } }

        public void HandleInput(InputState input)
        {
            if (input.IsNewKeyPress(Keys.Space) || input.IsNewKeyPress(Keys.Enter))
            {
                // Once the line is finished these keys do nothing here.
                if (!isDoneDrawing)
                {
                    isDoneDrawing = true;
                    typedText = parsedText;
                }
            }
        }

        public void Update(GameTime gameTime)
        {
            if (!isDoneDrawing)
            {
                if (delayInMilliseconds == 0)
                {
                    typedText = parsedText;
                    isDoneDrawing = true;
                }

                // At 50 ms per character a 16.7 ms frame adds about 0.33, so a new character
                // appears about every third frame and a 100-character line takes five seconds.
                typedTextLength += gameTime.ElapsedGameTime.TotalMilliseconds / delayInMilliseconds;
                if (typedTextLength >= parsedText.Length)
                {
                    // Clamped so that Substring never reads past the end of the wrapped text.
                    typedTextLength = parsedText.Length;
                    isDoneDrawing = true;
                }
                typedText = parsedText.Substring(0, (int)typedTextLength);
            }
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, Color color)
        {
            if (!lastTypedText.Equals(typedText))
            {
                // A random pitch from -1 to 1 varies each click, and the pan stays centered.
                Data.SFX_typewriter.Play(0.02f, (float)(rand.NextDouble() * 2 - 1), 0);
            }
            lastTypedText = typedText;
            spriteBatch.DrawString(Data.font_text, typedText, position, color);
            if (isDoneDrawing)
            {
                // flashDelay counts Draw calls and each toggle resets it to 20, so the arrow shows
                // for 20 draws and then hides for 20.
                if (flashDelay == 0)
                {
                    isFlashing = !isFlashing;
                    flashDelay = 20;
                }
                if (isFlashing)
                {
                    spriteBatch.Draw(Data.next_arrow, new Vector2(765,570), null, Color.White, 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                }
                flashDelay--;
            }
        }

        /// <summary>
        /// Greedy word wrap: each word is tried on the current line, and if the line plus the word
        /// is wider than the dialog box, the line is closed with a newline first. Lines keep their
        /// trailing space, and words are split on single spaces only.
        /// </summary>
        private String parseText(String text)
        {
            String line = String.Empty;
            String returnString = String.Empty;
            String[] wordArray = text.Split(' ');

            foreach (String word in wordArray)
            {
                if (Data.font_text.MeasureString(line + word).X > Constants.DIALOG_BOX_WIDTH)
                {
                    returnString = returnString + line + '\n';
                    line = String.Empty;
                }

                line = line + word + ' ';
            }

            return returnString + line;
        }
    }
}
