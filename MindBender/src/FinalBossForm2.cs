/*
 * An enemy driven by FinalBossForm2Controller that carries a FlameThrower. The flame thrower is
 * queued into the level at construction, moved to the boss's position and given its direction
 * after every Update, and switched by TurnOnFlameThrower and TurnOffFlameThrower. It is queued for
 * deletion when the boss is removed, and removing the boss also opens every Gate in the level.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Collision;
using Box2DX.Common;
using ContentLibrary;

namespace MindBender
{
    public class FinalBossForm2 : Enemy
    {
        #region Declarations
        // Enemy size.
        public const float ENEMY_SIZE = 25;

        // Attack damage
        public const float ENEMY_ATTACK_DAMAGE = 5;

        // Collision damage.
        public const float ENEMY_COLLISION_DAMAGE = 10;

        // Enemy invincibility. 
        public const int ENEMY_INVINCIBILITY = 30;

        //Enemy hp.
        public const float ENEMY_HP = 90;

        //Enemy max turn. 
        public const float MAX_TURN = 5;

        // The flamethrower.
        private FlameThrower flame_thrower;
        #endregion
        /// <summary>
        /// Uses the shared default enemy body. The flame thrower starts at the spawn point with an
        /// angle from Util.GetTheta(direction) and joins GameObjects only at the next
        /// ProcessInsertions.
        /// </summary>
        public FinalBossForm2(Level level, float location_x, float location_y, int association, int direction)
            : base(level, location_x, location_y, association, direction, ENEMY_HP)
        {
            // Initialize body instructions. 
            BodyInstructions bi = Data.default_Enemy_body_instructions;

            // Initialize body.
            SetBody(bi, location_x, location_y);

            // Set enemy protocol.
            AddController(new FinalBossForm2Controller(this));

            // Add flamethrower to the level.
            flame_thrower = new FlameThrower(level, new Vector2(location_x, location_y), Util.GetTheta(direction));
            this.level.InsertionQueue.Enqueue(flame_thrower);

            // Initialize sprite. 
            CircularArray<Texture2D> textures = new CircularArray<Texture2D>(8); 
            // Eight frames in the order 0, 1, 2, 1, 0, 3, 4, 3. The loop swings out and back
            // twice, with no jump between the last and first frame.
            textures.Insert(Data.final_boss_form_2_0);
            textures.Insert(Data.final_boss_form_2_1);
            textures.Insert(Data.final_boss_form_2_2);
            textures.Insert(Data.final_boss_form_2_1);
            textures.Insert(Data.final_boss_form_2_0);
            textures.Insert(Data.final_boss_form_2_3);
            textures.Insert(Data.final_boss_form_2_4);
            textures.Insert(Data.final_boss_form_2_3);

            sprite = new Sprite(textures, 5); 
        }

        #region GameObject Methods
        public override void Update()
        {
            base.Update();

            // Runs after base.Update so the flame thrower uses this frame's position and direction
            // rather than the previous ones.
            flame_thrower.Location = Util.Convert(Body.GetPosition());
            flame_thrower.Theta = direction;
        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {

            // The two checks are independent. A Cursor is cast to Destructable here, so a cursor
            // hit faster than DAMAGING_SPEED takes 5 and then 10 more.
            if (physics_object is Cursor) // Collided with cursor.
            {
                ((Destructable)physics_object).ApplyDamage(EnemyAttackDamage);
            }

            // Collided with wall.
            if (physics_object is Destructable && speed > Constants.DAMAGING_SPEED)
            {
                // If enemy goes fast enough it will destroy any block. 
                ((Destructable)physics_object).ApplyDamage(ENEMY_COLLISION_DAMAGE);
            }
        }

        public override void RemoveFromLevel()
        {
            // Remove flame thrower from level.
            level.DeletionQueue.Enqueue(flame_thrower); 

            base.RemoveFromLevel(); 

            // Open all the gates.
            foreach(GameObject go in level.GameObjects) 
            {
                if (go is Gate)
                {
                    ((Gate)go).Open(); 
                }
            }
        }
        #endregion

        #region EnemyMethods
        /// <summary>
        /// These only toggle PowerOn. The flame thrower stays in the level and keeps following the
        /// boss either way.
        /// </summary>
        public void TurnOnFlameThrower()
        {
            flame_thrower.PowerOn = true;
        }

        public void TurnOffFlameThrower()
        {
            flame_thrower.PowerOn = false;
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            // Adds PI radians, half a turn, to sprite_rotation, so the texture is drawn facing
            // opposite to the tracked rotation.
            sprite.Draw(sprite_batch, Util.Convert(Body.GetPosition()), ENEMY_SIZE, sprite_rotation + Constants.PI);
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

        public override GameObjectSource GetSource()
        {
            return new GameObjectSource(Constants.FINAL_BOSS_INDEX, Body.GetPosition(), association, start_direction);
        }

        public override string GetTypeInfo()
        {
            return "Final Boss Form 2";
        }
        #endregion
    }
}
