using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;
using Box2DX.Collision;

namespace MindBender
{
    /// <summary>
    /// Controller for the Scientist, which never attacks; every alarm makes it flee.
    /// </summary>
    public class ScientistController : EnemyController
    {

        // Movement speed
        public const float PATROL_SPEED = 1f;
        public const float SEARCH_SPEED = 1.5f;
        public const float ATTACK_SPEED = 2f;
        public const float FLEE_SPEED = 2f;

        public const float SIGHT_RADIUS = 800;
        public const float ENEMY_SIGHT_SPAN = 75;

        Scientist enemy;

        public ScientistController(Scientist enemy) : base (enemy.Level) {
            this.enemy = enemy;

            // A non-negative association starts the scientist chilling and a negative one starts it
            // patrolling; the controller and the enemy are set to the same value.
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

        public override int Think(int old_state)
        {
            // Fear takes priority over all sightings.
            if (this.Enemy.Scared)
            {
                return STATE_FLEE;
            }

            // Takes the Elly sighting from a nearby ally only when it is newer than its own, so
            // stale information never overwrites fresher information.
            if (sees_attacking_enemy && attacking_enemy.LastSeenTime > this.Enemy.LastSeenTime)
            {
                this.Enemy.LastSeenBlock = attacking_enemy.LastSeenBlock;
                this.Enemy.LastSeenTime = attacking_enemy.LastSeenTime;
                return STATE_FLEE;
            }

            if (sees_searching_enemy && searching_enemy.LastSeenTime > this.Enemy.LastSeenTime)
            {
                this.Enemy.LastSeenBlock = searching_enemy.LastSeenBlock;
                this.Enemy.LastSeenTime = searching_enemy.LastSeenTime;
                return STATE_FLEE;
            }

            if (sees_fleeing_enemy && fleeing_enemy.LastSeenTime > this.Enemy.LastSeenTime)
            {
                this.Enemy.LastSeenBlock = fleeing_enemy.LastSeenBlock;
                this.Enemy.LastSeenTime = fleeing_enemy.LastSeenTime;
                return STATE_FLEE;
            }

            switch (old_state)
            {
                case STATE_PATROL:
                case STATE_CHILL:
                    if (sees_elly) { return STATE_FLEE; }
                    if (this.Enemy.Alerted) { return STATE_FLEE; }
                    return old_state;
                // Once fleeing the scientist keeps fleeing; reaching the last seen block only
                // refreshes the timestamp.
                case STATE_FLEE:
                    if (!sees_elly && enemy_block.Equals(this.Enemy.LastSeenBlock))
                    {
                        this.Enemy.LastSeenTime = System.Diagnostics.Stopwatch.GetTimestamp();
                        return STATE_FLEE;
                    }
                    return STATE_FLEE;
                // Any other state, such as the search set by EnterSearchMode, falls back to chill.
                default:
                    return STATE_CHILL;
            }
        }

        public override void Step(Box2DX.Dynamics.TimeStep step)
        {
            UpdateEnemyBlock();
            UpdateEllyBlock();
            // Looks only within its view cone and removes itself from the scan results before
            // sensing.
            List<PhysicsObject> perceived_physics_objects = level.LevelGrid.Scan(this.Enemy.Body.GetPosition(), this.Enemy.Direction, EnemySightRadius, EnemySightSpan);
            perceived_physics_objects.Remove(this.Enemy);

            Sense(perceived_physics_objects);
            state = Think(this.Enemy.State);

            List<SteerSource> steer_sources = DetermineSources(state, perceived_physics_objects);

            Move(steer_sources);

            // The state is written back last, so Think always receives the state from the previous
            // step.
            this.Enemy.State = state;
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
