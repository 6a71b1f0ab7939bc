using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;
using Box2DX.Collision;

namespace MindBender
{
    public class FinalBossForm2Controller : EnemyController
    {

        // Movement speed
        public const float PATROL_SPEED = 0.75f;
        public const float SEARCH_SPEED = 1.0f;
        public const float ATTACK_SPEED = 1.5f;
        public const float FLEE_SPEED = 1.5f;

        /// <summary>
        /// Sight reaches as far as the whole game width of 800.
        /// </summary>
        public const float SIGHT_RADIUS = 800;
        public const float ENEMY_SIGHT_SPAN = 90;

        FinalBossForm2 enemy;

        public FinalBossForm2Controller(FinalBossForm2 enemy) : base (enemy.Level) {
            this.enemy = enemy;

            // Starts in the search state, the same state EnterSearchMode sets, so the boss hunts
            // from the first step.
            state = STATE_SEARCH;

            enemy.EnterSearchMode();
        }

        public override void Step(Box2DX.Dynamics.TimeStep step)
        {
            base.Step(step);
            // The flamethrower is on only while the shared controller logic leaves it attacking,
            // and it is switched off in every other state on each step.
            if (state == STATE_ATTACK)
            {
                enemy.TurnOnFlameThrower();
            }
            else
            {
                enemy.TurnOffFlameThrower();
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
