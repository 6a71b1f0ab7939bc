using System;
using System.Linq;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using Box2DX;
using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;
using Box2DX.Dynamics.Controllers;
using Box2DX.Dynamics.Contacts;

using ContentLibrary;

namespace MindBender
{
    /// <summary>
    /// A sensor projectile that moves in one straight direction at a fixed speed and explodes on
    /// contact or on coming back over its cannon.
    /// </summary>
    public class CannonBall : DynamicObject
    {

        // cannon ball constants

        public const float CANNON_BALL_SIZE = 20.0f;

        public const float CANNON_BALL_EXPLOSION_DAMAGE = 20.0f;
        public const float CANNON_BALL_EXPLOSION_SPLASH_DAMAGE = 10.0f;

        public const float CANNON_BALL_EXPLOSION_CRITICAL_RADIUS = 45.0f;
        public const float CANNON_BALL_EXPLOSION_RADIUS = 60.0f;
        public const float CANNON_BALL_EXPLOSION_STRENGTH = 80.0f;

        public const float CANNON_BALL_VELOCITY = 50.0f;

        // reference to the cannon that fired it
        private Cannon cannon;

        // init to false, but once fired, the cannon ball fires in a direction
        // cannon ball moves along a linear vector
        private bool fired;
        private int direction;

        // flag to signal if the ball has cleared outside of the cannon
        private bool cleared;

        private bool destroyed;

        // creates the cannon ball

        public CannonBall(Level level, float location_x, float location_y, int direction, Cannon cannon, int group_index)
            : base(level)
        {
            this.direction = direction;
            this.cannon = cannon;
            BodyInstructions instructions = Data.cannon_ball_body_instructions;
            // These shared instructions are changed in place, so the filter group and sensor flag
            // also reach any later user of the same object.
            instructions.SetFilterGroup(group_index);
            instructions.SetAsSensor();
            SetBody(instructions, location_x, location_y);
            AddController(new PsychicController(this));
        }

        // fires the cannon ball in a direction, then if it hits
        // anything, or collides back into the cannon, it explodes

        public override void Update()
        {
            if (!fired)
            {
                // prime the ball to move along its linear vector
                Vec2 velocity = new Vec2(0.0f, 0.0f);
                // An unknown direction leaves a zero velocity, and the ball then never moves.
                if (direction == Direction.UP)
                    velocity = new Vec2(0.0f, -1.0f);
                else if (direction == Direction.RIGHT)
                    velocity = new Vec2(1.0f, 0.0f);
                else if (direction == Direction.DOWN)
                    velocity = new Vec2(0.0f, 1.0f);
                else if (direction == Direction.LEFT)
                    velocity = new Vec2(-1.0f, 0.0f);
                Body.SetLinearVelocity(velocity * CANNON_BALL_VELOCITY);
                fired = true;
            }

            // normalize the velocity (because the controller messes with it)
            Vec2 cur_vel = Body.GetLinearVelocity();
            // Tops up the speed only; for a ball that has been slowed to zero, Normalize cannot
            // give a direction and the ball can stall.
            if (cur_vel.Length() < CANNON_BALL_VELOCITY)
            {
                cur_vel.Normalize();
                Body.SetLinearVelocity(cur_vel * CANNON_BALL_VELOCITY);
            }

            // prepare for clear logic
            if (!cleared && !InsideCannon())
                cleared = true;
            // The ball must first leave the cannon before a return over it counts; this stops it
            // exploding the frame it is fired.
            if (cleared && InsideCannon())
                Explode();
        }

        // determines if the ball is still hovering over the cannon
        private bool InsideCannon()
        {
            if (cannon != null)
            {
                // Within 30 of the cannon centre, or within 10 (the splash-damage constant) of any
                // of the four corners at offsets of ±20.
                bool c1 = Vec2.Distance(cannon.Body.GetPosition(), Body.GetPosition()) <= 30.0f;
                bool c2 = Vec2.Distance(cannon.Body.GetPosition() + new Vec2(-20, -20), Body.GetPosition()) <= CANNON_BALL_EXPLOSION_SPLASH_DAMAGE;
                bool c3 = Vec2.Distance(cannon.Body.GetPosition() + new Vec2(20, -20), Body.GetPosition()) <= CANNON_BALL_EXPLOSION_SPLASH_DAMAGE;
                bool c4 = Vec2.Distance(cannon.Body.GetPosition() + new Vec2(-20, 20), Body.GetPosition()) <= CANNON_BALL_EXPLOSION_SPLASH_DAMAGE;
                bool c5 = Vec2.Distance(cannon.Body.GetPosition() + new Vec2(20, 20), Body.GetPosition()) <= CANNON_BALL_EXPLOSION_SPLASH_DAMAGE;
                return c1 || c2 || c3 || c4 || c5;
            }
            return false;
        }

        // exlodes into damaging pixie dust when it hits anything
        public override void Collide(PhysicsObject physics_object, float speed)
        {
            // A button is pressed even though the ball then explodes.
            if (physics_object is Button)
                ((Button)physics_object).Press();

            if (physics_object is Vortex)
            {
                // do nothing cannon balls jsut go right through.
            }
            else
            {
                // Everything but a vortex triggers an explosion, including objects the ball merely
                // passes over, since it is a sensor.
                Explode();
            }
        }

        private void Explode()
        {
            // prevent the ball from exploding twice
            if (!destroyed)
            {
                // damage everything near the ball
                foreach (GameObject game_object in level.GameObjects)
                {
                    if (game_object is Destructable)
                    {
                        // Objects within 45 take 20 damage, and objects from 45 up to 60 take 10,
                        // e.g. at distance 50 the damage is 10.
                        if (Vec2.Distance(Body.GetPosition(), ((PhysicsObject)game_object).Body.GetPosition()) < CANNON_BALL_EXPLOSION_CRITICAL_RADIUS)
                            ((Destructable)game_object).ApplyDamage(CANNON_BALL_EXPLOSION_DAMAGE);
                        else if (Vec2.Distance(Body.GetPosition(), ((PhysicsObject)game_object).Body.GetPosition()) < CANNON_BALL_EXPLOSION_RADIUS)
                            ((Destructable)game_object).ApplyDamage(CANNON_BALL_EXPLOSION_SPLASH_DAMAGE);
                    }
                }

                // Removal is queued, so the body's position can still be read for the effects
                // below.
                RemoveFromLevel();
                level.InsertionQueue.Enqueue(new ExplosionForce(level, Body.GetPosition().X, Body.GetPosition().Y, CANNON_BALL_EXPLOSION_RADIUS, CANNON_BALL_EXPLOSION_STRENGTH));
                level.InsertionQueue.Enqueue(new Explosion(level, Util.Convert(Body.GetPosition())));
                // Reloading lets the cannon fire its next ball only after this one has gone.
                if (cannon != null)
                    cannon.Reload();
                // Set last; the check above makes further collisions in the same frame do nothing.
                destroyed = true;
            }
        }

        // draw the cannon ball
        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            Vector2 position = Util.Convert(Body.GetPosition());
            Vector2 origin = new Vector2(Data.cannon_ball_texture.Width / 2.0f, Data.cannon_ball_texture.Height / 2.0f);
            float scale = CANNON_BALL_SIZE / Data.cannon_ball_texture.Width;
            sprite_batch.Draw
            (
                Data.cannon_ball_texture, //
                position, // xy-position
                null, // source rectangle
                Color.White, // color multiplier
                0,
                origin, // rotational origin
                scale, // scale
                SpriteEffects.None,
                0.0f // not important
            );
        }

        // draw nothing here (done in back)
        public override void Draw(SpriteBatch sprite_batch)
        {
        }

        // draw nothing here (done in back)
        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
        }

        public override GameObjectSource GetSource()
        {
            return new GameObjectSource(Constants.CANNON_BALL_INDEX, Body.GetPosition());
        }

        public override string GetTypeInfo()
        {
            return "CannonBall";
        }
    }
}
