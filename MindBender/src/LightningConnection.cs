/*
 * A lightning arc anchored at a fixed location, whose far end circles at radius LIGHTNING_WIDTH
 * starting from a random angle. The arc is drawn in the back layer from its midpoint. A spinning
 * yellow ball is drawn in the front layer at the arc's end.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MindBender
{
    public class LightningConnection : Effect
    {
        //constants
        public const float LIGHTNING_WIDTH = 200f;
        public const float LIGHTNING_HEIGHT = 80f;

        //fields
        private Vector2 connect_location, center_location, ball_location;
        private float degree, ball_rotation;

        public LightningConnection(Level level, Vector2 location) :
            base(level, location)
        {
            degree = Util.GetRandomFloat(360f);
            ball_rotation = Util.GetRandomFloat(360f);
        }

        public override void Update()
        {
            // Positions use the angle before it advances, and both stay at the zero vector until
            // the first Update. At 0.5 degrees per update the arc circles once every 720 updates.
            center_location = location + Util.GetVector(LIGHTNING_WIDTH/2, degree);
            ball_location = location + Util.GetVector(LIGHTNING_WIDTH, degree);
            degree += 0.5f;
            ball_rotation += 5f;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
 
        }

        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
        }

        public override void DrawFrontLayer(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Data.lightning_ball, ball_location, null, Color.Yellow, Util.DegreeToRadian(ball_rotation), Constants.DEFAULT_ORIGIN, 0.5f, SpriteEffects.None, 0f);
        }

        public override void DrawBackLayer(SpriteBatch spriteBatch)
        {
            Util.DrawLightning(spriteBatch, center_location, LIGHTNING_WIDTH, LIGHTNING_HEIGHT, degree);
        }

        public Vector2 ConnectLocation
        {
            get
            {
                return connect_location;
            }

            set
            {
                connect_location = value;
            }
        }
    }
}
