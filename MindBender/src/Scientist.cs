/*
 * Defines a weak enemy moved each physics step by two controllers. ScientistController picks a
 * movement state from what it sees, and PsychicController adds forces from nearby psychic objects;
 * when one reaches it, PsychicController also marks it scared. The constructor builds the body and
 * loads an eight-frame walk cycle for drawing. Its damage, health and turn values are constants
 * here, so the difficulty settings that SavedData writes into DefaultEnemy and SuperEnemy leave it
 * unchanged.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Box2DX.Collision;
using Box2DX.Dynamics;
using Box2DX.Common;

using ContentLibrary;

namespace MindBender
{
    /// <summary>
    /// Weak enemy driven by both a scientist controller and a psychic controller.
    /// </summary>
    public class Scientist : Enemy
    {
        /// <summary>
        /// Only the drawing uses this size. The physics body comes from the shared default enemy
        /// body instructions, so changing this resizes the picture but not the collision shape.
        /// </summary>
        public const float ENEMY_SIZE = 25f;
        /// <summary>
        /// Attack damage of 0; it hurts only through fast collisions.
        /// </summary>
        public const float ENEMY_ATTACK_DAMAGE = 0f;
        public const float ENEMY_COLLISION_DAMAGE = 10f;
        public const int ENEMY_INVINCIBILITY = 10;
        /// <summary>
        /// Passed to the base constructor as the starting health.
        /// </summary>
        public const float ENEMY_HP = 5f;
        /// <summary>
        /// Returned through TurnRadius.
        /// </summary>
        public const float MAX_TURN = 5f;

        private bool is_under_force;

        /// <summary>
        /// The association decides the starting state in ScientistController: zero or more starts
        /// it chilling, and a negative value starts it patrolling.
        /// </summary>
        public Scientist(Level level, float location_x, float location_y, int association, int direction) :
            base(level, location_x, location_y, association, direction, ENEMY_HP)
        {
            SetBody(Data.default_Enemy_body_instructions, location_x, location_y);
            AddController(new ScientistController(this));
            AddController(new PsychicController(this));
            // Eight walk frames in a circular array, played by a sprite with a frame delay of 5.
            CircularArray<Texture2D> sprite_array = new CircularArray<Texture2D>(8);
            sprite_array.Insert(Data.Scientist_0_texure);
            sprite_array.Insert(Data.Scientist_1_texure);
            sprite_array.Insert(Data.Scientist_2_texure);
            sprite_array.Insert(Data.Scientist_3_texure);
            sprite_array.Insert(Data.Scientist_4_texure);
            sprite_array.Insert(Data.Scientist_5_texure);
            sprite_array.Insert(Data.Scientist_6_texure);
            sprite_array.Insert(Data.Scientist_7_texure);
            sprite = new Sprite(sprite_array, 5);
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            // Rotated by an extra π, so the textures face opposite to the body rotation.
            sprite.Draw(sprite_batch, Util.Convert(Body.GetPosition()), ENEMY_SIZE, sprite_rotation + Constants.PI);
        }

        public override GameObjectSource GetSource()
        {
            return new GameObjectSource(Constants.SCIENTIST_INDEX, Body.GetPosition(), association, start_direction);
        }

        /// <summary>
        /// Only Destructable objects take damage here, and only above their own damaging speed. For
        /// example, if that speed is 80, a hit at 90 deals the 10 from EnemyCollisionDamage, while
        /// a hit at 70 deals nothing. The scientist's own health is not changed in this method.
        /// </summary>
        public override void Collide(PhysicsObject physics_object, float speed)
        {
            // The damage threshold is the other object's own damaging speed instead of a fixed 80.
            if (physics_object is Destructable && speed > physics_object.GetDamagingSpeed())
            {
                ((Destructable)physics_object).ApplyDamage(EnemyCollisionDamage);
            }
        }

        public override string GetTypeInfo()
        {
            return "Scientist";
        }

        public override float TurnRadius
        {
            get
            {
                return MAX_TURN;
            }
        }

        public override float EnemyAttackDamage
        {
            get
            {
                return ENEMY_ATTACK_DAMAGE;
            }
        }

        public override float EnemyCollisionDamage
        {
            get
            {
                return Scientist.ENEMY_COLLISION_DAMAGE;
            }
        }

        public override int EnemyInvincibility
        {
            get
            {
                return Scientist.ENEMY_INVINCIBILITY;
            }
        }

        public override bool Fearless
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// PsychicController sets this to true when a Cursor's pull, or any push, spin or shockwave
        /// in range, reaches the scientist. Nothing in this class clears it.
        /// </summary>
        public bool IsUnderForce
        {
            get
            {
                return is_under_force;
            }
            set
            {
                is_under_force = value;
            }
        }
    }
}
