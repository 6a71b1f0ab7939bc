/*
 * The base for all enemies. It holds health, invincibility frames, facing, patrol and perception
 * data, and an EnemyStatus marker that it keeps in step with the body on every Update. Controllers
 * drive an enemy through Act, which steers and pushes the body, and through the State, LastSeen
 * and Search properties. When hp drops to zero, Update scares one nearby non-fearless enemy,
 * removes this one and leaves a blood splatter. Damage is gated by invincibility frames and sets
 * off a red flash that DrawBackLayer fades out over MAX_HURT_PROGRESS updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;
using Box2DX.Collision;

namespace MindBender
{
    public abstract class Enemy : DynamicObject, Destructable
    {
        /// <summary>
        /// The same state codes as EnemyController, so State values can be compared with either
        /// set.
        /// </summary>
        public const int ATTACK = EnemyController.STATE_ATTACK;
        public const int PATROL = EnemyController.STATE_PATROL;

        /// <summary>
        /// Scan radius for scaring others on death: GAME_WIDTH, 800 pixels.
        /// </summary>
        public const float FLEE_RADIUS = Constants.GAME_WIDTH;

        public const int MAX_HURT_PROGRESS = 20;
        public const float HURT_TEXTURE_SIZE = 40;
        /// <summary>
        /// Three degrees in radians, about 0.0524. This is the most ChangeSpriteRotation turns the
        /// sprite per call.
        /// </summary>
        public const float ENEMY_MAX_TURN = 3 * Constants.PI / 180;

        // Health
        protected float hp;

        // Invincibility frames from recently taken damage
        protected int invincibility;

        protected int association;

        // Enemies start pointing in direction, given by intitialization
        // Note: direction is a float, start_direction is a int.
        protected int start_direction;
        /// <summary>
        /// Facing in degrees. Act turns it a limited amount per call.
        /// </summary>
        protected float direction;

        // Allow enemy to attack regardless of perception if true
        protected bool alerted;

        // Fields to store patrol information for when an
        // enemy needs to return to patrol state
        protected int patrol_direction;
        protected int patrol_endpoint_a;
        protected int patrol_endpoint_b;

        // Enemy sprite rotation in radians.
        // The direction of the unrotated texture is UP
        protected float sprite_rotation;
        protected int sprite_state;
        protected Sprite sprite;

        protected EnemyStatus enemy_status;

        // Perception related fields
        protected LevelGridBlock last_seen_block;
        protected LevelGridBlock search_block;

        protected long last_seen_time;

        // Current state.
        protected int state;

        // True when enemy is scared by a dying enemy nearby
        protected bool scared;

        // Is true when enemy has been killed.
        protected bool dead;

        /// <summary>
        /// Frames of hurt flash left. It is set to MAX_HURT_PROGRESS by ApplyDamage, decremented on
        /// each Update, and the flash is drawn only while it is above zero.
        /// </summary>
        protected int hurt_progress;

        public abstract bool Fearless {
            get;
        }

        public abstract float TurnRadius {
            get;
        }

        public abstract float EnemyAttackDamage
        {
            get;
        }

        public abstract float EnemyCollisionDamage
        {
            get;
        }

        public abstract int EnemyInvincibility
        {
            get;
        }

        public Enemy(Level level, float location_x, float location_y, int association, int direction, float hp) : base(level)
        {
            this.hp = hp;
            this.invincibility = 0;
            this.association = association;

            // A missing direction (NONE, 0) defaults to UP before it is stored and converted to
            // degrees.
            if (direction == Constants.NONE)
            {
                direction = Constants.UP;
            }
            this.start_direction = direction;
            this.direction = Util.DirectionToDegrees(direction);

            // sprite_rotation still holds its default 0 here, because it is assigned only at the
            // end of the constructor. The status gets the real angle on the first Update.
            this.enemy_status = new EnemyStatus(level, new Microsoft.Xna.Framework.Vector2(location_x, location_y), Util.RadianToDegree(sprite_rotation));

            this.level.InsertionQueue.Enqueue(this.enemy_status);

            this.alerted = false;

            this.hurt_progress = 0;
            // This uses the int direction parameter, not the float field, and adds 90 degrees
            // because the unrotated texture points UP.
            sprite_rotation = Util.DegreeToRadian(Util.GetTheta(direction) + 90);
        }

        public override void Update()
        {
            invincibility--;
            
            // The death path runs on any Update where hp is at or below zero, and the frame's
            // sprite and status updates below still run afterwards.
            if (hp <= 0)
            {
                this.dead = true;
                List<PhysicsObject> perceived_physics_objects =
                    level.LevelGrid.Scan(this.Body.GetPosition(), 0, FLEE_RADIUS, 360);

                // The scan can return this enemy, so it is removed to keep it from scaring itself.
                perceived_physics_objects.Remove(this);
                foreach (PhysicsObject physics_object in perceived_physics_objects)
                {
                    if ((physics_object is Enemy) && !(((Enemy)physics_object).Fearless))
                    {
                        ((Enemy)physics_object).scared = true;
                        // Only the first non-fearless enemy found is scared, because of the break.
                        // Any others in range are left alone.
                        break;
                    }
                }

                RemoveFromLevel();

                //create blood on the walls
                level.InsertionQueue.Enqueue(new BloodSplatter(level, Util.Convert(Body.GetPosition())));
            }
            sprite.Update(sprite_state);
            // Keeps the status marker in step with this enemy's position, facing in degrees, and
            // state.
            enemy_status.Location = Util.Convert(Body.GetPosition());
            enemy_status.Theta = Util.RadianToDegree(sprite_rotation);
            enemy_status.Status = this.state;
            hurt_progress--;
        }

        // Takes in a rotation in RADIANS, not DEGREES.
        public void ChangeSpriteRotation(float target_rotation)
        {
            // Range will be between -PI and PI
            target_rotation = Util.RestrictRange(target_rotation - sprite_rotation);

            // Rotates towards the target by at most ENEMY_MAX_TURN
            if (target_rotation > ENEMY_MAX_TURN)
            {
                sprite_rotation += ENEMY_MAX_TURN;
            }
            else if (target_rotation < -ENEMY_MAX_TURN)
            {
                sprite_rotation -= ENEMY_MAX_TURN;
            }
            else
            {
                sprite_rotation += target_rotation;
            }
        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
            // A Cursor that hits faster than DAMAGING_SPEED takes both the attack damage and, in
            // the check below, the collision damage.
            if (physics_object is Cursor)
            {
                ((Destructable)physics_object).ApplyDamage(EnemyAttackDamage);
            }
            if (physics_object is Destructable)
            {
                if (speed > Constants.DAMAGING_SPEED)
                {
                   ((Destructable)physics_object).ApplyDamage(EnemyCollisionDamage);
                }
            }
        }

        public override void RemoveFromLevel()
        {
            base.RemoveFromLevel();
            // The status marker was queued for insertion by the constructor, so it is queued for
            // deletion here along with the enemy.
            level.DeletionQueue.Enqueue(enemy_status);
        }

        // Shows a flash while the enemy is hurt
        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            if (hurt_progress > 0)
            {
                // The blend colour follows hurt_progress from MAX_HURT_PROGRESS down to 0, and the
                // texture is scaled to HURT_TEXTURE_SIZE, which is 40 / 256.
                sprite_batch.Draw(Data.explosion_textures, Util.Convert(Body.GetPosition()), null, Util.GetBlend(hurt_progress, MAX_HURT_PROGRESS, 0,
                    Constants.HURT_START_COLOR, Constants.HURT_END_COLOR), 0f, Constants.DEFAULT_ORIGIN, HURT_TEXTURE_SIZE / Constants.DEFAULT_TEXTURE_WIDTH, SpriteEffects.None, 0);
            }
        }

        // Base does nothing
        public override void DrawFrontLayer(SpriteBatch sprite_batch) { }

        public virtual void ApplyDamage(float damage)
        {
            // While invincibility is above zero, the hit is dropped entirely: no hp loss, no flash
            // and no sound.
            if (invincibility <= 0)
            {
                this.hp -= damage;
                // Restarts the invincibility frames from the subclass value. Boss3, for example,
                // is immune for the next 10 updates.
                invincibility = EnemyInvincibility;
                hurt_progress = MAX_HURT_PROGRESS;
                Data.sound_bank.PlayCue("Guard Hit");
            }
        }

        public override string GetTypeInfo()
        {
            return "Enemy";
        }

        public override string GetAssociationInfo()
        {
            return association.ToString();
        }

        public override string GetDirectionInfo()
        {
            return Util.GetDirection(start_direction);
        }

        public void EnterSearchMode()
        {
            // The timestamp comes from Stopwatch ticks, the same units LastSeenTime is compared in
            // elsewhere.
            this.LastSeenTime = System.Diagnostics.Stopwatch.GetTimestamp();
            state = EnemyController.STATE_SEARCH;
            // search_block is cleared so that no earlier search target carries over.
            search_block = null;
        }

        // Steers the direction of the enemy, and applies
        // a force to the enemy's body
        public void Act(float movement_force, float direction, float max_turn_radius)
        {
            // The turn is wrapped and then clamped to plus or minus max_turn_radius in degrees.
            // For example, a facing of 0 with a target of 90 and a limit of 5 becomes 5 this call.
            float turn_difference = Util.RestrictRange(direction - this.direction);
            if (turn_difference > max_turn_radius)
            {
                turn_difference = max_turn_radius;
            }
            else if (turn_difference < -max_turn_radius)
            {
                turn_difference = -max_turn_radius;
            }

            this.direction += turn_difference;
            // The force is applied along the new, clamped facing and not along the requested
            // direction.
            Body.ApplyForce(Util.GetVec(movement_force, this.direction), Body.GetWorldCenter());

            // Because it is drawn pointing up, the enemy needs to be rotated 90 degrees
            // NOTE: RIGHT == 1, DOWN == 2, LEFT = 3, UP = 4.
            //  On the unit circle, this translates to counterclockwise rotations.
            sprite_rotation = Util.DegreeToRadian(this.Direction + 90f);
        }

        public int State
        {
            get { return state; }
            set { state = value; }
        }

        public LevelGridBlock SearchBlock
        {
            get { return search_block; }
            set 
            {
                search_block = value; 
            }
        }

        public float Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        public LevelGridBlock LastSeenBlock
        {
            get { return last_seen_block; }
            set { last_seen_block = value; }
        }

        public long LastSeenTime
        {
            get { return last_seen_time; }
            set { last_seen_time = value; }
        }

        public float Hp
        {
            get { return hp; }
            set { hp = value; }
        }

        public int Association
        {
            get { return this.association; }
        }

        public bool Alerted
        {
            get { return alerted; }
            set { alerted = value; }
        }

        public int StartDirection
        {
            get { return start_direction; }
        }

        public int PatrolDirection
        {
            get { return this.patrol_direction; }
            set { this.patrol_direction = value; }
        }

        public int PatrolEndpointA
        {
            get { return this.patrol_endpoint_a; }
            set { this.patrol_endpoint_a = value; }
        }

        public int PatrolEndpointB
        {
            get { return this.patrol_endpoint_b; }
            set { this.patrol_endpoint_b = value; }
        }

        public int SpriteState
        {
            get { return sprite_state; }
            set { sprite_state = value; }
        }

        public float SpriteRotation
        {
            get { return sprite_rotation; }
            set { sprite_rotation = value; }
        }

        public bool Scared
        {
            get { return scared; }
            set { scared = value; }
        }

        public bool Dead
        {
            get { return dead; }
        }
    }
}
