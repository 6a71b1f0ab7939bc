/*
 * Supplies the EnemyController base with fixed speeds and sight values for a DefaultEnemy and
 * picks its starting state. The constructor sets both the controller's state and the enemy's
 * State, so the two agree from the start.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Collision;
using Box2DX.Common;

namespace MindBender
{
    /// <summary>
    /// The default enemy controller.
    /// </summary>
    public class DefaultEnemyController : EnemyController
    {
        //Constants
        public static float PATROL_SPEED = 1f;
        /// <summary>
        /// These speeds are static fields rather than constants, so assigning one changes it for
        /// every DefaultEnemyController at once.
        /// </summary>
        public static float SEARCH_SPEED = 1.5f;
        public static float ATTACK_SPEED = 1.5f;
        public static float FLEE_SPEED = 2f;

        /// <summary>
        /// Handed to the base controller through EnemySightRadius and EnemySightSpan.
        /// </summary>
        public const float SIGHT_RADIUS = 800f;
        public const float ENEMY_SIGHT_SPAN = 75f;

        private DefaultEnemy enemy;
        /// <summary>
        /// A new default enemy controller.
        /// </summary>
        public DefaultEnemyController(DefaultEnemy enemy) : base (enemy.Level)
        {
            this.enemy = enemy;

            // An Association of 0 or more starts the enemy attacking; a negative value, such as
            // -1, starts it patrolling.
            if (enemy.Association >= 0)
            {
                state = Enemy.ATTACK;
                enemy.State = Enemy.ATTACK;
            }
            else
            {
                state = Enemy.PATROL;
                enemy.State = Enemy.PATROL;
            }
        }

        public override Enemy Enemy
        {
            get { return this.enemy; }
        }

        // Speed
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

        // Sight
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
