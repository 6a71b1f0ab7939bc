/*
 * Runs the final boss on the shared enemy state machine, starting in search mode, and adds a timed
 * laser cycle. Each physics step runs the base sensing, thinking and moving first. Then, every
 * CYCLE_TIME frames, it flips the boss's laser flag and turns both its facing and its laser angle
 * toward the cursor. While the lasers are on, the search and attack speeds read as zero, so Move
 * combines steering with a zero maximum speed in those states. Patrol and flee speeds are
 * unaffected.
 */
using System;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Box2DX;
using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;
using Box2DX.Dynamics.Controllers;

namespace MindBender
{
    public class FinalBossController : EnemyController
    {

        // set enemy constants

        public const float PATROL_SPEED = 3.0f;
        public const float SEARCH_SPEED = 3.0f;
        public const float ATTACK_SPEED = 6.0f;
        public const float FLEE_SPEED = 6.0f;
        public const float SIGHT_RADIUS = 400;
        public const float ENEMY_SIGHT_SPAN = 90.0f;

        public const float BALL_FIRE_FORCE = 100.0f;
        public const int BALL_FIRE_RATE = 10;
        public const int BALL_FIRE_ROUNDS = 5;
        public const int BALL_FIRE_COOL_DOWN = 30;

        public const int CYCLE_TIME = 500;

        // the enemy
        private FinalBoss enemy;

        private int ball_fired;
        private int cool_down;

        // creates the enemy controller
        public FinalBossController(FinalBoss enemy)
            : base(enemy.Level)
        {
            this.enemy = enemy;
            this.cool_down = 0;
            this.ball_fired = 0;
            // The controller's state and the boss, through EnterSearchMode, both begin in search.
            state = STATE_SEARCH;
            enemy.EnterSearchMode();
        }

        // periodically toggles the lasers and aims them at the cursor
        public override void Step(TimeStep step)
        {
            base.Step(step);
            // Runs on frames that are multiples of 500, so lasers stay on for 500 frames, then off
            // for 500. This still runs when the base step returned early because the boss is
            // outside the level grid.
            if ((level.FrameCount % CYCLE_TIME) == 0)
            {
                // The aim below is applied on every toggle, whether the lasers turn on or off.
                enemy.ShootsLasers = !enemy.ShootsLasers;
                Vec2 diff = level.Cursor.Body.GetPosition() - enemy.Body.GetPosition();
                float direction = Util.ATan(Util.Convert(diff));
                enemy.Direction = direction;
                enemy.LaserAngle = direction;
            }
        }

        // property methods
        public override Enemy Enemy
        {
            get { return enemy; }
        }
        public override float PatrolSpeed { get { return PATROL_SPEED; } }

        public override float SearchSpeed
        {
            get {
                // Zero here makes Move's search steering use a maximum speed of zero while firing.
                if (enemy.ShootsLasers)
                    return 0;
                return SEARCH_SPEED;
            }
        }

        public override float AttackSpeed
        {
            get {
                if (enemy.ShootsLasers)
                    return 0;
                return ATTACK_SPEED;
            }
        }
        public override float FleeSpeed { get { return FLEE_SPEED; } }

        public override float EnemySightRadius { get { return SIGHT_RADIUS; } }

        public override float EnemySightSpan { get { return ENEMY_SIGHT_SPAN; } }
    }
}
