/*
 * An enemy energy ball: a physics body built from the shared ball body instructions, tagged with
 * filter group -3 and driven by a PsychicController, with a flame effect that follows it. Each
 * Update ages the ball by one tick, moves and updates the flame, and removes the ball once its age
 * passes BALL_MAX_LIFE. Collisions damage Destructable objects only when the hit is fast enough
 * and the ball is past its birth period, and they press buttons. The flame in the additive pass is
 * the only thing drawn.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using ContentLibrary;

namespace MindBender
{
    public class EnemyBall : DynamicObject
    {
        #region Constants

        public const float BALL_SIZE = 20; //Size of texture
        public const float BALL_COLLISION_DAMAGE = 20;
        public const int BALL_MAX_LIFE = 300; //After about 5 seconds, the ball is destroyed

        /// <summary>
        /// Counted in Update ticks; collisions deal no damage until life exceeds this.
        /// </summary>
        public const int BIRTH_PERIOD = 15;

        /// <summary>
        /// Compared against the speed passed to Collide; slower impacts deal no damage.
        /// </summary>
        public const float BALL_MIN_DAMAGE_SPEED = 40;

        #endregion Constants

        #region Fields

        private EnergyFlaming flaming_effect;
        private int life;

        #endregion Fields

        #region Constructors

        public EnemyBall(Level level, float location_x, float location_y)
            : base(level)
        {
            BodyInstructions body_instructions = Data.ball_body_instructions;

            body_instructions.SetFilterGroup(-3);//Signifies that this ball belongs to the enemy

            this.SetBody(body_instructions, location_x, location_y);
            this.AddController(new PsychicController(this));

            flaming_effect = new EnergyFlaming(level, Util.Convert(this.Body.GetPosition()));

            life = 0;
        }

        #endregion Constructors

        #region Methods

        public override void Update()
        {

            // life is incremented before the check, so removal is requested on the 301st Update,
            // when life is 301.
            life++;
            flaming_effect.Location = Util.Convert(this.Body.GetPosition());
            flaming_effect.Update();
            if (life > BALL_MAX_LIFE)
            {
                this.RemoveFromLevel();
            }

        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
            // Every condition must hold. For example, a hit at speed 50 on tick 10 deals nothing
            // because 10 is not above 15, while the same hit on tick 16 deals 20 damage.
            // FinalBossForm2 is never damaged this way.
            if (physics_object is Destructable && !(physics_object is FinalBossForm2) && speed > BALL_MIN_DAMAGE_SPEED && life > BIRTH_PERIOD)
            {
                ((Destructable)physics_object).ApplyDamage(BALL_COLLISION_DAMAGE);
            }
            // Pressing a button does not depend on speed or age.
            if (physics_object is Button)
            {
                ((Button)physics_object).Press();
            }

        }

        #region Draw

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            return;
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            return;
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            return;
        }

        public override void DrawAdditive(SpriteBatch sprite_batch)
        {
            // The other draw passes return at once, so this flame is the ball's only visible
            // output.
            flaming_effect.DrawAdditive(sprite_batch);
        }

        #endregion Draw

        #endregion Methods

        public override GameObjectSource GetSource()
        {
            return new GameObjectSource(
                GameObjectContent.ENERGY_BALL,
                this.Body.GetPosition());
        }

        public override string GetTypeInfo()
        {
            return "Energy Ball";
        }
    }
}
