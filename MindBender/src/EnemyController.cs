using System;
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>
    /// Box2D controller that runs an enemy's state machine every physics step: sense, think, choose
    /// steer sources, move.
    /// </summary>
    public abstract class EnemyController : Controller
    {

        // controller state constants

        public const int STATE_ATTACK = 0;

        public const int STATE_PATROL = 1;

        public const int STATE_CHILL = 2;

        public const int STATE_SEARCH = 3;

        public const int STATE_FLEE = 4;

        /// <summary>
        /// Patrolling multiplies the turn radius by 8 for wider, smoother turns.
        /// </summary>
        public const float PATROL_MAX_TURN_RADIUS_MULTIPLIER = 8;

        // the enemy's block in the level
        protected LevelGridBlock enemy_block;

        // a reference to the cursor (also available from level)
        protected Cursor elly;

        // the cursor's block in the level (also available from level)
        protected LevelGridBlock elly_block;

        // the level that the enemy belongs
        protected Level level;

        // the state that the enemy is in
        protected int state;

        // where the enemy is trying to get to
        protected LevelGridBlock target_block;

        // this enemy can see Elly
        protected bool sees_elly;

        // or this enemy can see an angry enemy
        protected bool sees_attacking_enemy;

        // the searching enemy it can see
        protected bool sees_searching_enemy;

        // the fleeing enemy it can see
        protected bool sees_fleeing_enemy;

        // the chilling enemy it can see
        protected bool sees_chilling_enemy;

        // can see either an attacking enemy
        protected Enemy attacking_enemy;

        // a searching enemy, fleeing enemy or a chilling enemy
        protected Enemy searching_enemy;
        // and those are why
        protected Enemy fleeing_enemy;
        protected Enemy chilling_enemy;

        // the constructor 

        public EnemyController(Level level)
        {
            this.level = level;
            elly = level.Cursor;
        }

        // gets the size of enemies that form a squad with this enemy

        protected int GetSquadSize()
        {
            // Counts every enemy with the same Association, this enemy included, so a squad has at
            // least one member.
            int squad_size = 0;

            foreach (GameObject go in level.GameObjects)
                if (go is Enemy && ((Enemy)go).Association == Enemy.Association)
                    squad_size++;

            return squad_size;
        }

        // gets the position of this enemy within a squad

        protected int GetSquadPosition()
        {
            int squad_pos = 0;

            // The position is the order within level.GameObjects, so it stays stable only while
            // that list order stays the same.
            foreach (GameObject go in level.GameObjects)
                if (go is Enemy && ((Enemy)go).Association == Enemy.Association)
                    if (go == Enemy)
                        return squad_pos;
                    else
                        squad_pos++;

            return 0;
        }

        protected void ConfigurePatrolEndpoints()
        {
            // Horizontal

            if (Enemy.StartDirection == Direction.LEFT || Enemy.StartDirection == Direction.RIGHT)
            {

                // walk left, and set patrol A to the first obstacle you encounter
                LevelGridBlock possible_endpoint = enemy_block;
                while (possible_endpoint != null)
                {
                    if (possible_endpoint.HasObstacle())
                    {
                        // Staggers squad members two cells apart past the wall, e.g. a wall at x=5
                        // gives position 0 an endpoint of 6 and position 1 an endpoint of 8.
                        Enemy.PatrolEndpointA = possible_endpoint.GridX + (GetSquadPosition() * 2) + 1;
                        break;
                    }
                    possible_endpoint = possible_endpoint.GetBlock(-1, 0);
                }

                // walk right, and set patrol B to the first obstacle you encounter
                possible_endpoint = enemy_block;
                while (possible_endpoint != null)
                {
                    if (possible_endpoint.HasObstacle())
                    {
                        // With a squad of 2 and a wall at x=20, position 0 gets 17 and position 1
                        // gets 19.
                        Enemy.PatrolEndpointB = possible_endpoint.GridX - ((GetSquadSize() - GetSquadPosition()) * 2) + 1;
                        break;
                    }
                    possible_endpoint = possible_endpoint.GetBlock(1, 0);
                }
               
            }

            // Vertical

            if (Enemy.StartDirection == Direction.DOWN || Enemy.StartDirection == Direction.UP)
            {
                // walk walk, and set patrol A to the first obstacle you encounter
                LevelGridBlock possible_endpoint = enemy_block;
                while (possible_endpoint != null)
                {
                    if (possible_endpoint.HasObstacle())
                    {
                        Enemy.PatrolEndpointA = possible_endpoint.GridY + (GetSquadPosition() * 2) + 1;
                        break;
                    }
                    possible_endpoint = possible_endpoint.GetBlock(0, -1);
                }

                // walk down, and set patrol B to the first obstacle you encounter
                possible_endpoint = enemy_block;
                while (possible_endpoint != null)
                {
                    if (possible_endpoint.HasObstacle())
                    {
                        Enemy.PatrolEndpointB = possible_endpoint.GridY - ((GetSquadSize() - GetSquadPosition()) * 2) + 1;
                        break;
                    }
                    possible_endpoint = possible_endpoint.GetBlock(0, 1);
                }

            }
        }

        // returns the direction in degrees based on its patrol endpoints
        protected float GetPatrolDirection()
        {
            int x_modeled = (int)Math.Floor(Enemy.Body.GetPosition().X / Constants.GRID_SIZE);
            int y_modeled = (int)Math.Floor(Enemy.Body.GetPosition().Y / Constants.GRID_SIZE);
            // A (0, 0) pair means the endpoints are not set yet, so they are worked out lazily
            // here; if no wall is found they stay 0 and this runs again.
            if (Enemy.PatrolEndpointA == 0 && Enemy.PatrolEndpointB == 0)
            {
                ConfigurePatrolEndpoints();
                Enemy.PatrolDirection = Enemy.StartDirection;
            }

            // patrol for horizontal walls
            if (Enemy.StartDirection == Direction.LEFT || Enemy.StartDirection == Direction.RIGHT)
            {
                // positive
                if (x_modeled <= Enemy.PatrolEndpointA)
                    Enemy.PatrolDirection = Direction.RIGHT;
                // This check runs after the one above, so if the endpoints cross, LEFT wins.
                if (x_modeled >= Enemy.PatrolEndpointB)
                    Enemy.PatrolDirection = Direction.LEFT;

                // determine the angle
                if (Enemy.PatrolDirection == Direction.RIGHT)
                    return Util.DirectionToDegrees(Direction.RIGHT);
                else
                    return Util.DirectionToDegrees(Direction.LEFT);
            }

            // patrol for vertical walls
            if (Enemy.StartDirection == Direction.UP || Enemy.StartDirection == Direction.DOWN)
            {
                // positive
                if (y_modeled <= Enemy.PatrolEndpointA)
                    Enemy.PatrolDirection = Direction.DOWN;
                if (y_modeled >= Enemy.PatrolEndpointB)
                    Enemy.PatrolDirection = Direction.UP;

                // determine the angle
                if (Enemy.PatrolDirection == Direction.DOWN)
                    return Util.DirectionToDegrees(Direction.DOWN);
                else
                    return Util.DirectionToDegrees(Direction.UP);
            }

            // Only enemies with a start direction along an axis can patrol.
            throw new ArgumentException("Enemy isn't patrolling.  So don't call this function!");
        }

        // Moves the enemy by trueing the enemy's orientation toward their direction
        //   and pushing the enemy as if they were a car in the desrired directions
        //   sources, with no brakes or steering wheel.
        protected void Move(List<SteerSource> sources)
        {
            float max_speed = 0;
            float turn_radius = Enemy.TurnRadius;

            // change the max speed depending on the state
            switch (state)
            {
                case STATE_ATTACK:
                    max_speed = AttackSpeed;
                    break;
                case STATE_PATROL:
                    max_speed = PatrolSpeed;
                    break;
                case STATE_FLEE:
                    max_speed = FleeSpeed;
                    break;
                case STATE_SEARCH:
                    max_speed = SearchSpeed;
                    break;
            }

            // whenever state is chill just stay true to the desired orientation 
            if (state == STATE_CHILL)
            {
                // The sprite faces 90 degrees off the enemy direction to fit the texture's
                // orientation.
                Enemy.SpriteRotation = Util.DegreeToRadian(Enemy.Direction + 90.0f);
                Enemy.SpriteState = 0;
            }
            else
            {
                Vec2 resultant;
                if (state == STATE_PATROL)
                {
                    resultant = Util.GetVec(PatrolSpeed, GetPatrolDirection());
                    turn_radius = Enemy.TurnRadius * PATROL_MAX_TURN_RADIUS_MULTIPLIER;
                }
                else
                {
                    // Outside patrol, steering blends every source, capped at the state's max
                    // speed.
                    resultant = SteerSource.CombineForces(sources, max_speed);
                }

                Enemy.SpriteState = 1;
                Enemy.Act(resultant.Length(), (Util.ATan(Util.Convert(resultant))), turn_radius);
            }
        }

        // update the blocks that the enemy and elly are in
        protected void UpdateEnemyBlock()
        {
            Vec2 enemy_center = Enemy.Body.GetPosition();
            enemy_block = level.LevelGrid.GetBlock(enemy_center.X, enemy_center.Y);
        }

        protected void UpdateEllyBlock()
        {
            // The cursor may not exist yet when the controller is built, so it is fetched again;
            // elly_block stays stale until a later step.
            if (elly == null)
                elly = level.Cursor;
            else
            {
                Vec2 elly_center = elly.Body.GetPosition();
                elly_block = level.LevelGrid.GetBlock(elly_center.X, elly_center.Y);
            }
        }
        
        // uses the enemy block and its search block to path to

        protected Path GetSearchPath()
        {
            // determine if a new search block is necessary
            if (Enemy.SearchBlock == null || Enemy.SearchBlock.Searched)
                Enemy.SearchBlock = Path.ClosestUnsearchedBlock(level, enemy_block);

            // if all blocks were searched reset the searching
            if (Enemy.SearchBlock == null)
            {
                // Once every block is searched, the search restarts; if it is still empty after
                // that, the enemy chills.
                level.ResetSearching();
                Enemy.SearchBlock = Path.ClosestUnsearchedBlock(level, enemy_block);
                // if none can ever be found go back to chilling, cause there's nothing to search!
                if (Enemy.SearchBlock == null)
                {
                    state = STATE_CHILL;
                    return null;
                }
            }

            // then paths to it as if there's not other enemy in the world
            Path search_path = Path.AStar(level, enemy_block, Enemy.SearchBlock);


            // if it got stuck (usually on other enemies) reset the
            // searching and try again
            if (search_path == null || search_path.IsEmpty())
            {
                // One retry with a fresh search; the path may still be null, with the state set to
                // chill.
                level.ResetSearching();
                Enemy.SearchBlock = Path.ClosestUnsearchedBlock(level, enemy_block);
                search_path = Path.AStar(level, enemy_block, Enemy.SearchBlock);
                if (search_path == null || search_path.IsEmpty())
                {
                    state = STATE_CHILL;
                }
            }

            return search_path;
        }

        
        // calculates a path directed unanimously away from the enemies
        // it sees

        protected Path GetFleePath()
        {
            // if it doesn't see elly and has no last seen block,
            // there's nothing to flee from, so it goes into search mode
            if (!sees_elly && Enemy.LastSeenBlock == null)
            {
                Enemy.Scared = false;
                state = STATE_SEARCH;
                Enemy.SearchBlock = null;
                return null;
            }

            // if Elly is seen, thats the new target block
            // otherwise it flees from the block elly was last seen in
            LevelGridBlock target_block;
            // A seen cursor takes precedence over the stored last sighting.
            if (sees_elly)
                target_block = elly_block;
            else
                target_block = Enemy.LastSeenBlock;

            // determine the farthest point from the target block
            LevelGridBlock farthest_block = Path.FarthestReachableBlock(level, target_block);

            // if there is no reachable block get the enemy ready to chill out
            if (farthest_block == null)
            {
                state = STATE_CHILL;
                return null;
            }

            // path to the farthest block
            Path flee_path = Path.AStar(level, enemy_block, farthest_block);

            // determine if the path is valid
            if (flee_path == null || flee_path.IsEmpty())
            {
                state = STATE_CHILL;
                return null;
            }

            return flee_path;
        }

        // the enemy stores the objects it see in a frame

        protected void Sense(List<PhysicsObject> in_sight)
        {
            // reset flags and pointers
            sees_elly = false;
            sees_attacking_enemy = false;
            attacking_enemy = null;
            sees_searching_enemy = false;
            searching_enemy = null;
            sees_fleeing_enemy = false;
            fleeing_enemy = null;
            sees_chilling_enemy = false;
            chilling_enemy = null;

            // and reset them based on the passed list of in_sight objs
            foreach (PhysicsObject curr in in_sight)
            {
                // Once set, sees_elly stays true for the rest of the scan.
                sees_elly = sees_elly || curr.Equals(elly);
                // Dead enemies and the enemy itself are ignored; when several enemies share a
                // state, the last one scanned is kept.
                if (curr is Enemy && !curr.Equals(Enemy) && !((Enemy)curr).Dead)
                {
                    if (((Enemy)curr).State == STATE_ATTACK)
                    {
                        sees_attacking_enemy = true;
                        attacking_enemy = (Enemy)curr;
                    }
                    else if (((Enemy)curr).State == STATE_SEARCH)
                    {
                        sees_searching_enemy = true;
                        searching_enemy = (Enemy)curr;
                    }
                    else if (((Enemy)curr).State == STATE_FLEE)
                    {
                        sees_fleeing_enemy = true;
                        fleeing_enemy = (Enemy)curr;
                    }
                    else if (((Enemy)curr).State == STATE_CHILL)
                    {
                        sees_chilling_enemy = true;
                        chilling_enemy = (Enemy)curr;
                    }
                }
            }

            if (sees_elly)
            {
                Enemy.LastSeenBlock = elly_block;
                // Stopwatch timestamps let enemies compare which sighting is newer when they pass
                // information on.
                Enemy.LastSeenTime = System.Diagnostics.Stopwatch.GetTimestamp();
            }
            
        }

        // calculates a new state based on the old state
        // and what the enemy senses

        public virtual int Think(int old_state)
        {

            // seeing an attacking, searching or chilling enemy
            // calms a scared enemy down
            if (sees_attacking_enemy || sees_searching_enemy || sees_chilling_enemy)
                Enemy.Scared = false;
            // if it is still scared, it flees
            if (Enemy.Scared)
                return STATE_FLEE;

            // take over the most recent sighting of elly from the enemies
            // it sees, as long as it is newer than its own
            if (sees_attacking_enemy && attacking_enemy.LastSeenTime > Enemy.LastSeenTime)
            {
                // Passing on a sighting needs a strictly newer timestamp, which stops two enemies
                // swapping the same data back and forth.
                Enemy.LastSeenBlock = attacking_enemy.LastSeenBlock;
                Enemy.LastSeenTime = attacking_enemy.LastSeenTime;
                return STATE_ATTACK;
            }
            else if (sees_searching_enemy && searching_enemy.LastSeenTime > Enemy.LastSeenTime)
            {
                Enemy.LastSeenBlock = searching_enemy.LastSeenBlock;
                Enemy.LastSeenTime = searching_enemy.LastSeenTime;
                Enemy.SearchBlock = null;
                return STATE_SEARCH;
            }
            else if (sees_fleeing_enemy && fleeing_enemy.LastSeenTime > Enemy.LastSeenTime)
            {
                Enemy.LastSeenBlock = fleeing_enemy.LastSeenBlock;
                Enemy.LastSeenTime = fleeing_enemy.LastSeenTime;
                // Fresh information from a fleeing enemy sends this one to attack, not flee.
                return STATE_ATTACK;
            }

            // act normal to the state and alerts
            switch (old_state)
            {
                // i.e. all other enemy types
                case STATE_PATROL:
                // Patrol and chill behave alike; alerted enemies attack even without seeing the
                // cursor.
                case STATE_CHILL:
                    // can see elly
                    if (sees_elly)
                        return STATE_ATTACK;
                    // is therefore (not above) alerted
                    if (Enemy.Alerted)
                        return STATE_ATTACK;

                    // or old_state
                    return old_state;

                // i.e. all enemy types
                case STATE_ATTACK:
                    // when you no longer see elly, and you're
                    // at the last place you saw her go into searching mode
                    if (!sees_elly && enemy_block.Equals(Enemy.LastSeenBlock))
                    {
                        // The timestamp is refreshed so this search start counts as the newest
                        // sighting for other enemies.
                        Enemy.LastSeenTime = System.Diagnostics.Stopwatch.GetTimestamp();
                        Enemy.SearchBlock = null;
                        return STATE_SEARCH;
                    }

                    // or keep your mojo going
                    return STATE_ATTACK;

                // i.e. flee enemies
                case STATE_FLEE:

                    // Scared was already handled at the top, so this branch in practice returns
                    // attack.
                    if (Enemy.Scared) // enemy is still scared
                        return STATE_FLEE;
                    else // the enemy went after the attack or search enemy
                        return STATE_ATTACK;

                // i.e. search enemies
                case STATE_SEARCH:
                    // when you see elly, go back into attack mode
                    if (sees_elly)
                        return STATE_ATTACK;
                    // otherwise, carry on
                    return STATE_SEARCH;
                default:
                    // Any state outside the five constants is an error.
                    throw new ArgumentException("invalid old_state");
            }
        }

        // chooses the path obstacles goals and repellings
        // based on the state machine

        protected List<SteerSource> DetermineSources(int state, List<PhysicsObject> in_sight)
        {
            // sources list
            List<SteerSource> sources = new List<SteerSource>();

            // path that will lead the enemy to target
            Path path = null;

            // create steer sources for all the things the enemy can see
            // (elly only while patrolling)
            foreach (PhysicsObject curr in in_sight)
                if (!curr.Equals(elly) || state == STATE_PATROL)
                    sources.Add(new SteerSource(curr, this.Enemy.Body.GetPosition(), state == STATE_FLEE));

            // if the enemy can see elly, path to her
            if (state == STATE_ATTACK && sees_elly)
                path = Path.AStar(level, enemy_block, elly_block);

            // or if your lost the target in a chase, path to it's last known point
            if (state == STATE_ATTACK && !sees_elly)
                path = Path.AStar(level, enemy_block, this.Enemy.LastSeenBlock);

            // when fleeing, path away from the threat
            if (state == STATE_FLEE)
            {
                // GetFleePath may change state to search or chill; the caller's local state still
                // drives this step.
                path = GetFleePath();
            }

            // when searching, path to the next unsearched block
            if (state == STATE_SEARCH)
            {
                path = GetSearchPath();
            }


            // if the path is valid, there's an entry in it, grab that emtry (PullFromStart())
            // and use that as an attraction vector, and assign the current target_block to the 
            // state machine, and show that its the target block

            if (path != null && !path.IsEmpty())
            {
                // The first path block is an attraction; SteerSource gives a path block the same
                // pull when fleeing, so a fleeing enemy follows its flee path.
                LevelGridBlock next_block = path.PullFromStart();
                sources.Add(new SteerSource(next_block, this.Enemy.Body.GetPosition(), state == STATE_FLEE));

                // Only one block at a time is flagged as the target.
                if (target_block != null)
                    target_block.Target = false;
                target_block = path.PeekTargetBlock();

                if (target_block != null)
                    target_block.Target = true;
            }

            return sources;
        }

        // erforms the AI magicks proscribed in the movement algorithm, save
        //   for determining the max speed its allowed to travel at, which
        //   is determined the the max speed variable of the state machine

        public override void Step(TimeStep step)
        {
            // Enemies outside the grid are skipped completely, so they neither sense nor move.
            if (!level.LevelGrid.IsInLevel(Enemy.Body.GetPosition()))
                return;

            // update the blocks the enemies are in
            UpdateEnemyBlock();
            // Blocks must be updated before Sense, which records elly_block as the last-seen
            // block.
            UpdateEllyBlock();

            // check with the LevelGrid to determine everything in the enemy's sight
            List<PhysicsObject> in_sight = level.LevelGrid.Scan(this.Enemy.Body.GetPosition(), Enemy.Direction, EnemySightRadius, EnemySightSpan);

            // remove yourself from what you can see from the scoop
            in_sight.Remove(Enemy);

            // evaluate the percepts
            Sense(in_sight);

            // compute the next state
            state = Think(Enemy.State);

            // determine the sources that need to be calculated
            List<SteerSource> sources = DetermineSources(state, in_sight);

            // calculate the vector that determines the result of all the sources
            Move(sources);

            // update the state
            Enemy.State = state;
        }

        // returns a string of the current state
        public string StateString()
        {
            switch (state)
            {
                case STATE_ATTACK:
                    return "attack";
                case STATE_CHILL:
                    return "chill";
                case STATE_FLEE:
                    return "flee";
                case STATE_PATROL:
                    return "patrol";
                case STATE_SEARCH:
                    return "search";
                default:
                    return "invalid state";
            }
        }

        // Subclass must define stats
        public abstract Enemy Enemy { get; }

        public abstract float PatrolSpeed { get; }

        public abstract float SearchSpeed { get; }

        public abstract float AttackSpeed { get; }

        public abstract float FleeSpeed { get; }

        public abstract float EnemySightRadius { get; }

        public abstract float EnemySightSpan { get; }
    }
}
