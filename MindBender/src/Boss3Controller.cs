/*
 * Drives the third boss: it starts in search mode and then, on each frame where the level's frame
 * count is a multiple of 10, either fires a ball toward Elly or advances a cool-down. Movement
 * speeds and sight limits come from the constant properties, which the base EnemyController reads.
 * The burst size and the pause are tracked by two counters kept between steps.
 */
using System;
using Box2DX.Dynamics;
using Box2DX.Collision;
using Box2DX.Common;

namespace MindBender
{
    /// <summary>
    /// A controller for the third boss. It fires bursts of balls at the
    /// cursor and then cools down.
    /// </summary>
    public class Boss3Controller : EnemyController
    { 
        public const float PATROL_SPEED = .75f;
        public const float SEARCH_SPEED = 1f;
        public const float ATTACK_SPEED = 1.5f;
        public const float FLEE_SPEED = 1.5f;
        public const float SIGHT_RADIUS = 400;
        public const float ENEMY_SIGHT_SPAN = 90;
        public const float BALL_FIRE_FORCE = 100;        
        public const int BALL_FIRE_RATE = 10;
        public const int BALL_FIRE_ROUNDS = 5;
        public const int BALL_FIRE_COOL_DOWN = 30;

        Boss3 enemy;
        /// <summary>
        /// Balls fired in the current burst. It is not reset when Elly is lost, so an interrupted
        /// burst resumes where it stopped.
        /// </summary>
        int ball_fired;
        /// <summary>
        /// Counts fire-rate ticks rather than frames, because it only increases on frames divisible
        /// by 10.
        /// </summary>
        int cool_down;

        public Boss3Controller(Boss3 enemy)
            : base(enemy.Level)
        {
            this.enemy = enemy;
            cool_down = 0;
            ball_fired = 0;
            state = STATE_SEARCH;
            enemy.EnterSearchMode();
        }

        public override void Step(TimeStep step)
        {
            base.Step(step);

            // Checked every 10 frames: up to 5 balls while Elly is seen, then a cool-down.
            if (level.FrameCount % BALL_FIRE_RATE == 0)
            {
                if (sees_elly && ball_fired < BALL_FIRE_ROUNDS)
                {
                    Vec2 direction = elly.Body.GetPosition() - enemy.Body.GetPosition();
                    direction.Normalize();
                    // Unlike Boss2, the unit direction is scaled here to a force of 100.
                    direction *= BALL_FIRE_FORCE;
                    enemy.FireBall(direction);
                    ball_fired++;
                }
                else if (ball_fired >= BALL_FIRE_ROUNDS)
                {
                    // Reached once the burst is spent, whether or not Elly is seen. If Elly is
                    // unseen mid-burst, neither branch runs and nothing changes.
                    cool_down++;
                    // This needs 31 ticks, so with a 10-frame rate the pause lasts 310 frames
                    // before both counters return to 0 together.
                    if (cool_down > BALL_FIRE_COOL_DOWN)
                    {
                        ball_fired = 0;
                        cool_down = 0;
                    }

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
