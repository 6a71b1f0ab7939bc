/*
 * A boss enemy that, on its first Update, places an EnemyVortex at the centre of the level. From
 * then on it turns its sprite by an angle that grows each frame, at a rate tied to the vortex's
 * PeriodicProgress. ApplyDamage lets through only hits of at least ENEMY_COLLISION_HURT, so the
 * cursor's touch never hurts it. Ramming any other Destructable costs the boss exactly that
 * amount. Removal takes the vortex with it and queues a Soul at the boss's last position.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Collision;
using Box2DX.Common;
using ContentLibrary;
using Microsoft.Xna.Framework.Input;

namespace MindBender
{
    public class Boss1 : Enemy
    {
        #region Declarations
        // Enemy size.
        public const float ENEMY_SIZE = 50;

        // Attack damage
        public const float ENEMY_ATTACK_DAMAGE = 5;

        // Collision damage.
        public const float ENEMY_COLLISION_DAMAGE = 0.5f;

        // Collision damage needed to hurt the enemy.
        public const float ENEMY_COLLISION_HURT = 10;

        // Enemy invincibility. 
        public const int ENEMY_INVINCIBILITY = 10;

        //Enemy hp.
        public const float ENEMY_HP = 30;

        //Enemy max turn. 
        public const float MAX_TURN = 5;

        //The hurt texture's size.
        public const float BOSS1_HURT_TEXTURE_SIZE = 60;

        // Frames the boss must wait before level ends.
        public const int LEVEL_DONE_AFTER_BOSS_DEATH = 60;

        // Maximum spin speed of the boss.
        public const float MAX_SPIN_SPEED = 0.5f;

        // Minimum spin speed of the boss.
        public const float MIN_SPIN_SPEED = 0.0f;

        //The current spin angle.
        private float delta_theta;

        //Boss's eye.
        private EnemyVortex enemy_vortex;
        #endregion
        /// <summary>
        /// In Box2D, shapes that share a negative group index never collide with one another; that
        /// is how group -3 keeps the boss out of contact with the objects named below.
        /// </summary>
        public Boss1(Level level, float location_x, float location_y, int association, int direction)
            : base(level, location_x, location_y, association, direction, ENEMY_HP)
        {

            // Initialize body instructions. 
            BodyInstructions bi = Data.first_boss_body_instructions;

            //Don't collide with the enemies/attractors/beams.
            bi.SetFilterGroup(-3);

            // Initialize body.
            SetBody(bi, location_x, location_y);

            // Initialize sprite. 
            CircularArray<Texture2D> textures = new CircularArray<Texture2D>(1); 
            textures.Insert(Data.Boss1_texure);

            sprite = new Sprite(textures, 5); 

            //Initliaze spin. 
            enemy_vortex = null;
            // The vortex is created on the first Update instead. The Dequeue below drops the
            // oldest pending insertion, so it removes the default attractor only while that item
            // is at the front of the queue.
            delta_theta = 0;

            //Remove the default enemy attractor.
            this.level.InsertionQueue.Dequeue(); 
        }

        #region GameObject Methods
        /// <summary>
        /// After base.Update, adds a step from Util.Interpolate over the vortex's PeriodicProgress,
        /// bounded by MIN_SPIN_SPEED and MAX_SPIN_SPEED, to delta_theta. The angle only grows, and
        /// it changes drawing alone, never the physics body.
        /// </summary>
        public override void Update()
        {
            base.Update();

            //Create enemy.
            if (enemy_vortex == null)
            {
                // This is the grid centre in world units, since the level spans DWIDTH * GRID_SIZE
                // by DHEIGHT * GRID_SIZE. The vortex joins GameObjects at the next
                // ProcessInsertions.
                enemy_vortex = new EnemyVortex(level, Constants.DWIDTH * (Constants.GRID_SIZE / 2), Constants.DHEIGHT * (Constants.GRID_SIZE / 2));
                level.InsertionQueue.Enqueue(enemy_vortex); 
            }

            //Update spin progress. 
            delta_theta += Util.Interpolate(enemy_vortex.PeriodicProgress, 0, EnemyVortex.VORTEX_HALF_MAX_LIFE, MIN_SPIN_SPEED, MAX_SPIN_SPEED);
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            sprite.Draw(sprite_batch, Util.Convert(Body.GetPosition()), ENEMY_SIZE, sprite_rotation + delta_theta);
        }
      
        public override GameObjectSource GetSource()
        {
            return new GameObjectSource(Constants.BOSS1_INDEX, Body.GetPosition(), association, start_direction);
        }

        /// <summary>
        /// The else-if keeps a cursor out of the 100-damage branch. Any other Destructable takes
        /// 100, and the boss takes ENEMY_COLLISION_HURT, which is exactly enough to pass its own
        /// ApplyDamage filter.
        /// </summary>
        public override void Collide(PhysicsObject physics_object, float speed)
        {
            if (physics_object is Cursor) // Cursor.
           {
               // Wake em up.
               ((Destructable)physics_object).ApplyDamage(ENEMY_COLLISION_DAMAGE);
            }
            else if(physics_object is Destructable)
            { 
               
                    // Break through.
                    ((Destructable)physics_object).ApplyDamage(100);
               
                    // Took damage.
                    ApplyDamage(ENEMY_COLLISION_HURT);

            }
           
        }

        public override void ApplyDamage(float damage)
        {
            // The cursor's 0.5 never lands but a 10-point ram does, so from ENEMY_HP 30, three
            // rams accepted by the base reach zero.
            if (damage >= ENEMY_COLLISION_HURT)
            {
                base.ApplyDamage(damage);
            }
        }

        public override void RemoveFromLevel()
        {
            base.RemoveFromLevel(); 

            // The vortex only exists once Update has run. The Soul goes through the insertion
            // queue like other spawned objects.
            if (enemy_vortex != null)
            {
                enemy_vortex.RemoveFromLevel();
            }

            //Add soul.
            Vec2 location = Body.GetPosition();
            level.InsertionQueue.Enqueue(new Soul(level, location.X, location.Y));
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            //Flash when hurt.
            if (hurt_progress > 0)
            {
                // Tints the explosion texture by Util.GetBlend between the hurt colours. The scale
                // draws a DEFAULT_TEXTURE_WIDTH-wide texture BOSS1_HURT_TEXTURE_SIZE units across.
                sprite_batch.Draw(Data.explosion_textures, Util.Convert(Body.GetPosition()), null,
                    Util.GetBlend(hurt_progress, 20, 0, Constants.HURT_START_COLOR, Constants.HURT_END_COLOR), 0,
                    Constants.DEFAULT_ORIGIN, BOSS1_HURT_TEXTURE_SIZE / Constants.DEFAULT_TEXTURE_WIDTH, SpriteEffects.None, 0); 
            }
        }
        #endregion

        #region Getters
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
                return ENEMY_COLLISION_DAMAGE;
            }
        }

        public override int EnemyInvincibility
        {
            get
            {
                return ENEMY_INVINCIBILITY;
            }
        }

        public override bool Fearless
        {
            get
            {
                return true;
            }
        }

        public override string GetTypeInfo()
        {
            return "Boss 1"; 
        }
        #endregion
    }
}
