/*
 * Draws the status panel image at x = 800 and then the health and psychic meters for one cursor.
 * The layers go back, main, then front across both meters, so a later layer of either meter draws
 * over every earlier layer of the other. Draw calls no Begin or End, so the caller must already
 * have begun the SpriteBatch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MindBender
{
    public class StatusPanel
    {
        private HealthMeter health_meter;
        private PsychicMeter psychic_meter;

        public StatusPanel(Cursor cursor)
        {
            health_meter = new HealthMeter(cursor);
            psychic_meter = new PsychicMeter(cursor);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Data.status_panel_texture, new Vector2(800, 0), Color.White);

            health_meter.DrawBackLayer(spriteBatch);
            psychic_meter.DrawBackLayer(spriteBatch);
            health_meter.Draw(spriteBatch);
            psychic_meter.Draw(spriteBatch);
            health_meter.DrawFrontLayer(spriteBatch);
            psychic_meter.DrawFrontLayer(spriteBatch);
        }
    }
}
