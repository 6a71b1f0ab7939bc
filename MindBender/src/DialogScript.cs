/*
 * Plays a list of dialog lines one at a time, keeping an index to the line being shown.
 * HandleInput advances on Enter once the current line has finished drawing, and raises Finished on
 * the last line when a handler is attached. Update and Draw act only on the current line. Lines
 * must be added before the first HandleInput, Update or Draw call, since each of these indexes the
 * list directly.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace MindBender
{
    public class DialogScript
    {
        public event EventHandler Finished;
        private int index;

        private List<DialogLine> dialogLines; 

        public DialogScript()
        {
            dialogLines = new List<DialogLine>();
            index = 0;
        }

        public void AddLine( DialogLine dialogLine )
        {
            dialogLines.Add( dialogLine );
        }

        public void HandleInput( InputState input )
        {
            // An Enter press that advances the script is not passed on to the line; all other
            // input goes to the current line.
            if (input.IsNewKeyPress(Keys.Enter) && dialogLines[index].IsDoneDrawing )
            {
                if( index + 1 >= DialogLines.Count && Finished != null)
                {
                    Finished(this, new EventArgs());
                }
                else
                {
                    index++;
                }
            }
            else
                dialogLines[index].HandleInput( input );
        }

        public List<DialogLine> DialogLines
        {
            get { return dialogLines; }
        }

        public void Update( GameTime gameTime )
        {
            dialogLines[index].Update( gameTime );
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, Color color )
        {
            switch (dialogLines[index].Character)
            {
                case DialogLine.Char.E114 :
                    spriteBatch.Draw(Data.dialog_box_E114, position, color);
                    break;
                case DialogLine.Char.L15A:
                    spriteBatch.Draw(Data.dialog_box_L15A, position, color);
                    break;
                // Any other speaker falls back to the E114 box.
                default:
                    spriteBatch.Draw(Data.dialog_box_E114, position, color);
                    break;
            }

            // position is a copy, so moving it to the text inset (90, 35) leaves the caller's
            // vector unchanged.
            position.X += 90;
            position.Y += 35;
            dialogLines[index].Draw( spriteBatch, position, color );
        }
    }
}
