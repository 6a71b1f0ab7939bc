/*
 * Drives a SuperEnemy through the inherited EnemyController by overriding its speed and sight
 * getters with this class's values and returning the wrapped enemy. The constructor picks the
 * starting state from the enemy's association and writes it to both the controller and the enemy.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;

namespace MindBender
{
    public class SuperEnemyController : EnemyController
    {
        #region Declarations
        //Speed up overiddden moved.
        public static float PATROL_SPEED = 1.5f;
        /// <summary>
        /// These speeds are static fields, not constants, so changing one applies to every super
        /// enemy controller at once.
        /// </summary>
        public static float SEARCH_SPEED = 2f;
        public static float ATTACK_SPEED = 2f;
        public static float FLEE_SPEED = 2f;
        public const float SIGHT_RADIUS = 800f;
        public const float ENEMY_SIGHT_SPAN = 75f;
        #endregion
        /// <summary>
        /// Kept as SuperEnemy so the Enemy override returns the same object whose State the
        /// constructor sets.
        /// </summary>
        private SuperEnemy enemy;

        /// <summary>
        /// The enemy must not be null, since its Level is read before the body runs.
        /// </summary>
        public SuperEnemyController(SuperEnemy enemy)
            : base(enemy.Level)
        {
            this.enemy = enemy;

            // A non-negative association starts the enemy chilling, otherwise patrolling;
            // controller and enemy are kept in step.
            if (enemy.Association >= 0)
            {
                state = STATE_CHILL;
                enemy.State = STATE_CHILL;
            }
            else
            {
                state = STATE_PATROL;
                enemy.State = STATE_PATROL;
            }
        }

        #region Getters
        public override Enemy Enemy
        {
            get
            {
                return enemy;
            }
        }

        public override float PatrolSpeed
        {
            get
            {
                return PATROL_SPEED;
            }
        }

        public override float SearchSpeed
        {
            get
            {
                return SEARCH_SPEED;
            }
        }

        public override float AttackSpeed
        {
            get
            {
                return ATTACK_SPEED;
            }
        }

        public override float FleeSpeed
        {
            get
            {
                return FLEE_SPEED;
            }
        }

        public override float EnemySightRadius
        {
            get
            {
                return SIGHT_RADIUS;
            }
        }

        public override float EnemySightSpan
        {
            get
            {
                return ENEMY_SIGHT_SPAN;
            }
        }
        #endregion
    }
}
