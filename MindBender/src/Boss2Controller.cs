/*
 * Drives the second boss on a repeating cycle taken from the level frame count. At offset 0 of
 * each cycle it fires a crate toward the player if the player is seen. At offsets 10 and 20 it
 * sets a shockwave, but only while the boss's PutDownCrate flag is set, and it clears that flag at
 * offset 20. PsychicForce is reset at the start of every step, so each shockwave lasts a single
 * step. The base EnemyController reads the movement and sight values through the property
 * overrides.
 */
using System;
using Box2DX.Dynamics;
using Box2DX.Collision;
using Box2DX.Common;

namespace MindBender
{
    /// <summary>
    /// A controller for the second boss. It fires barrels at the cursor
    /// and releases a psychic force after putting down a crate.
    /// </summary>
    public class Boss2Controller : EnemyController
    {
        public const float PATROL_SPEED = 1.5f;
        public const float SEARCH_SPEED = 2.0f;
        public const float ATTACK_SPEED = 3.0f;
        public const float FLEE_SPEED = 3.0f;
        public const float SIGHT_RADIUS = 400;
        public const float ENEMY_SIGHT_SPAN = 90;
        public const float BALL_FIRE_FORCE = 500;        
        /// <summary>
        /// Length of one attack cycle in frames, used as the modulus for all three timed actions.
        /// </summary>
        public const int BARREL_FIRE_RATE = 300;
        /// <summary>
        /// Offset within the cycle of the first shockwave. For example, at FrameCount 610, 610 %
        /// 300 = 10.
        /// </summary>
        public const int SHOCKWAVE_DELAY_TIME = 10;
        public const int BARREL_FIRE_ROUNDS = 1;
        /// <summary>
        /// Offset of the second shockwave. For example, at FrameCount 620, 620 % 300 = 20, which
        /// also clears PutDownCrate.
        /// </summary>
        public const int BARREL_FIRE_COOL_DOWN = 20;

        Boss2 enemy;

        public Boss2Controller(Boss2 enemy)
            : base(enemy.Level)
        {
            this.enemy = enemy;
            // Starts in search mode instead of patrolling.
            state = STATE_SEARCH;
            enemy.EnterSearchMode();
        }

        public override void Step(TimeStep step)
        {
            base.Step(step);
            // Cleared every step, so the force stays on only during the steps where a branch below
            // sets it.
            enemy.PsychicForce = Constants.PSYCHIC_NONE;
            // The branches are exclusive, so at most one timed action runs per frame.
            if (level.FrameCount % BARREL_FIRE_RATE == 0)
            {
                if (sees_elly)
                {
                    // Direction is normalised with no force scaling, unlike Boss3, so FireCrate
                    // gets a unit vector.
                    Vec2 direction = elly.Body.GetPosition() - enemy.Body.GetPosition();
                    direction.Normalize();
                    enemy.FireCrate(direction);
                }
            }
            else if (level.FrameCount % BARREL_FIRE_RATE == SHOCKWAVE_DELAY_TIME)
            {
                if (enemy.PutDownCrate)
                {
                    enemy.PsychicForce = Constants.PSYCHIC_SHOCKWAVE;
                }
            }
            else if (level.FrameCount % BARREL_FIRE_RATE == BARREL_FIRE_COOL_DOWN)
            {
                if (enemy.PutDownCrate)
                {
                    enemy.PsychicForce = Constants.PSYCHIC_SHOCKWAVE;
                    // Clearing the flag means the next cycle's shockwaves need a new crate to be
                    // put down.
                    enemy.PutDownCrate = false;
                }
            }
        }

        public override Enemy Enemy
        {
            get { return enemy; }
        }

        public override float PatrolSpeed
        {
            get { return PATROL_SPEED; }
        }

        public override float SearchSpeed
        {
            get { return SEARCH_SPEED; }
        }
        
        public override float AttackSpeed
        {
            get { return ATTACK_SPEED; }
        }

        public override float FleeSpeed
        {
            get { return FLEE_SPEED; }
        }

        public override float EnemySightRadius
        {
            get { return SIGHT_RADIUS; }
        }

        public override float EnemySightSpan
        {
            get { return ENEMY_SIGHT_SPAN; }
        }
    }

}
