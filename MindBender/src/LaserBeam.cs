/*
 * Fires a fast sensor projectile along an angle and destroys it on its first qualifying contact.
 * The constructor builds a sensor body in the given collision filter group. The first Update gives
 * it a fixed velocity, Collide applies damage and removes it, and AddtoLevelGrid registers it in
 * the grid blocks its corners reach.
 */
using System;
using System.Text;
using Box2DX.Dynamics;
using ContentLibrary;
using Box2DX.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MindBender
{
    public class LaserBeam : PhysicsObject
    {
        public const float LASER_BEAM_SIZE = 20;
        public const float LASER_BEAM_DAMAGE = 100;
        public const float LASER_BEAM_VELOCITY = 1000;
        /// <summary>
        /// Both flags start false; fired stops the velocity being set again, and destroyed stops
        /// later collisions from dealing damage or removing the beam a second time.
        /// </summary>
        private bool fired;
        private int direction;
        private bool destroyed;
        /// <summary>
        /// Angle in degrees, as Draw converts it with DegreeToRadian.
        /// </summary>
        private float theta;
        public LaserBeam(Level level, float location_x, float location_y, int direction, int group_index, float theta ) : base(level)
        {
            this.direction = direction;
            this.theta = theta;
            BodyInstructions body_instructions = Data.cannon_ball_body_instructions;
            body_instructions.SetFilterGroup(group_index);
            // As a sensor, the beam reports contacts through Collide without being pushed by them.
            body_instructions.SetAsSensor();
            SetBody(body_instructions, location_x, location_y);
        }

        public override void Update()
        {
            if (!fired)
            {
                // Velocity is set only once, on the first update.
                Vec2 velocity = Util.GetVec(LASER_BEAM_VELOCITY, theta);

                Body.SetLinearVelocity(velocity);
                fired = true;
            }
        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
            // Other beams, vortexes and balls are ignored, so the beam keeps flying through them.
            if (!destroyed && !(physics_object is LaserBeam) && !(physics_object is Vortex) && !(physics_object is Ball))
            {
                if (physics_object is Destructable)
                {
                    ((Destructable)physics_object).ApplyDamage(LASER_BEAM_DAMAGE);
                }
                RemoveFromLevel();
                destroyed = true;
            }
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {

            Vector2 location = Util.Convert(this.Body.GetPosition());
            Vector2 origin = new Vector2(Data.laser_beam_texture.Width / 2.0f, Data.laser_beam_texture.Height / 2.0f);
            // Scales the texture to LASER_BEAM_SIZE wide; for example, a 40-pixel texture gets a
            // scale of 0.5.
            float ScaleRatio = LASER_BEAM_SIZE / Data.laser_beam_texture.Width;

            sprite_batch.Draw(Data.laser_beam_texture, location, null, Constants.LASER_BEAM_COLOR, Util.DegreeToRadian(theta), origin, ScaleRatio, SpriteEffects.None, .5f);
        }

        public override void Draw(SpriteBatch sprite_batch)
        {

        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {

        }

        public override void AddtoLevelGrid()
        {
            // Adds the beam to the blocks under its position and under points 20 units back on
            // each axis and diagonally. Null blocks outside the grid are skipped, and one block
            // can receive the beam more than once when several points fall in it.
            LevelGridBlock grid_block = level.LevelGrid.GetBlock(Body.GetPosition());
            if (grid_block != null)
            {
                grid_block.ContainedObjects.Add(this);
            }
            grid_block = level.LevelGrid.GetBlock(Body.GetPosition() - new Vec2(0, LASER_BEAM_SIZE));
            if (grid_block != null)
            {
                grid_block.ContainedObjects.Add(this);
            }
            grid_block = level.LevelGrid.GetBlock(Body.GetPosition() - new Vec2(LASER_BEAM_SIZE, 0));
            if (grid_block != null)
            {
                grid_block.ContainedObjects.Add(this);
            }
            grid_block = level.LevelGrid.GetBlock(Body.GetPosition() - new Vec2(LASER_BEAM_SIZE, LASER_BEAM_SIZE));
            if (grid_block != null)
            {
                grid_block.ContainedObjects.Add(this);
            }
        }

        public override GameObjectSource GetSource()
        {
            return new GameObjectSource(Constants.LASER_BEAM_INDEX, Body.GetPosition());
        }

        public override string GetTypeInfo()
        {
            return "LaserBeam";
        }
    }
}
