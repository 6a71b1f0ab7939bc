using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;

namespace MindBender
{
    /// <summary>
    /// The ball is drawn only through its additive flame effect; the other draw layers are empty.
    /// </summary>
    public class Ball : DynamicObject
    {
        // Constants
        public const float BALL_SIZE = 20f;
        public const float BALL_COLLISION_DAMAGE = 10f;
        
        private EnergyFlaming flaming_effect;

        /// <summary>
        /// Constructs a ball at the given location.
        /// </summary>
        public Ball(Level level, float location_x, float location_y)
            : base(level)
        {
            BodyInstructions bi = Data.ball_body_instructions;
            // The negative filter group stops collisions with other members of group -1 in Box2D;
            // other collisions still follow the category and mask bits.
            bi.SetFilterGroup(-1);          // Can only touch dynamic objects
            SetBody(bi, location_x, location_y);
            AddController(new PsychicController(this));
            flaming_effect = new EnergyFlaming(level, Util.Convert(Body.GetPosition()));
        }

        /// <summary>
        /// Updates the ball.
        /// </summary>
        public override void Update()
        {
            // The effect follows the body each frame. Update does not call the base update.
            flaming_effect.Location = Util.Convert(Body.GetPosition());
            flaming_effect.Update();
        }

        /// <summary>
        /// Collidable processing
        /// </summary>
        public override void Collide(PhysicsObject physics_object, float speed)
        {
            // Damage needs an impact speed above 80, and FinalBossForm2 takes no ball damage. A
            // button is pressed at any speed.
            if (physics_object is Destructable && !(physics_object is FinalBossForm2) && speed > Constants.DAMAGING_SPEED)
                ((Destructable)physics_object).ApplyDamage(BALL_COLLISION_DAMAGE);

            if (physics_object is Button)
                ((Button)physics_object).Press();
        }

        /// <summary>
        /// Draws the ball behind the player.
        /// </summary>
        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
        }

        /// <summary>
        /// Draws the ball within the same layer as the player.
        /// </summary>
        public override void Draw(SpriteBatch sprite_batch)
        {
        }

        /// <summary>
        /// Draws the ball in front of the player.
        /// </summary>
        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {

        }

        /// <summary>
        /// Draws the additive layer of the ball.
        /// </summary>
        public override void DrawAdditive(SpriteBatch sprite_batch)
        {
            flaming_effect.DrawAdditive(sprite_batch);
        }

        /// <summary>
        /// Gets the corresponding source for this object.
        /// </summary>
        public override ContentLibrary.GameObjectSource GetSource()
        {
            return new ContentLibrary.GameObjectSource(Constants.BALL_INDEX, Body.GetPosition());
        }

        /// <summary>
        /// Displays the contents of this object.
        /// </summary>
        public override string GetTypeInfo()
        {
            return "Energy Ball";
        }
    }
}
