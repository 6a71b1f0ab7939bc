/*
 * A fast projectile fired at a fixed angle. On its first Update it sets its body velocity once
 * along theta, and after that only physics moves it. Its body is a sensor in filter group -999, so
 * it reports contacts without pushing anything. On the first contact with anything other than a
 * LaserBeam, Vortex or Ball, it damages that object if it is Destructable and then removes itself.
 * It is drawn only on the back layer and never enters the level grid.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;
using Box2DX.Collision;
using Box2DX.Dynamics;
using ContentLibrary;

namespace MindBender
{
    public class BossLaserBeam : PhysicsObject
    {
        public const float LASER_BEAM_SIZE = 20;
        public const float LASER_BEAM_DAMAGE = 100;
        public const float LASER_BEAM_VELOCITY = 10000;

        // Determines whether the laser beam has been fired
        bool fired;
        /// <summary>
        /// Set on the first qualifying contact, so any contact reported after that deals no further
        /// damage.
        /// </summary>
        bool destroyed;

        // The angle (in degrees) at which to fire the beam
        float theta;

        public BossLaserBeam(Level level, float location_x, float location_y, float theta)
            : base(level)
        {
            this.theta = theta;

            BodyInstructions binst = Data.cannon_ball_body_instructions;
            // A negative Box2D filter group keeps shapes in that same group from colliding with
            // each other.
            binst.SetFilterGroup(-999);

            binst.SetAsSensor();

            SetBody(binst, location_x, location_y);
        }

        public override void Update()
        {
            if (!fired)
            {
                // The velocity is the vector from Util.GetVec(1000, theta) scaled by
                // LASER_BEAM_VELOCITY. It is set only once, so the beam keeps whatever velocity
                // physics leaves it.
                Vec2 direction = Util.GetVec(1000, theta);
                Body.SetLinearVelocity(direction * LASER_BEAM_VELOCITY);

                fired = true;
            }
        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
            if (!destroyed)
            {
                // Contacts with LaserBeam, Vortex or Ball are ignored entirely, so the beam keeps
                // flying through them.
                if (!((physics_object is LaserBeam) || (physics_object is Vortex) || (physics_object is Ball)))
                {
                    if (physics_object is Destructable)
                    {
                        ((Destructable)physics_object).ApplyDamage(LASER_BEAM_DAMAGE);
                    }
                    RemoveFromLevel();
                    destroyed = true;
                }
            }
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            Vector2 location = Util.Convert(this.Body.GetPosition());
            // DEFAULT_ORIGIN is the centre of the 256 x 256 laser beam texture.
            float scale = LASER_BEAM_SIZE / Data.laser_beam_texture.Width;

            sprite_batch.Draw(Data.laser_beam_texture,
                location, null, Constants.LASER_BEAM_COLOR, Util.DegreeToRadian(theta), Constants.DEFAULT_ORIGIN, scale, SpriteEffects.None, 0.5f);
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
        }

        /// <summary>
        /// Left empty, so the beam is never placed in any level-grid block.
        /// </summary>
        public override void AddtoLevelGrid()
        {
        }

        public override GameObjectSource GetSource() { return new GameObjectSource(Constants.LASER_BEAM_INDEX, this.Body.GetPosition()); }

        public override string GetTypeInfo()
        {
            return "LaserBeam";
        }
    }
}
