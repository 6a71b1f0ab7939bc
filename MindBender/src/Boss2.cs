/*
 * Runs a boss enemy that carries a psychic force field and drops wood crates beside itself. The
 * constructor builds the body, attaches a Boss2Controller and a four-frame sprite. Update creates
 * the CursorForceField on its first call and afterwards keeps it on the body. It then spawns a
 * crate whenever FireCrate has set the pending flag, so FireCrate and Update share the offset,
 * force and flag fields and a crate only appears on the Update after FireCrate. RemoveFromLevel
 * takes the force field down with the boss and leaves a Soul where it died.
 */
using System;
using System.Text;
using ContentLibrary;
using Box2DX.Common;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace MindBender
{
    public class Boss2 : Enemy, Psychic
    {
        public const float ENEMY_SIZE = 50;
        public const float ENEMY_ATTACK_DAMAGE = 5f;
	    public const float ENEMY_COLLISION_DAMAGE = 5f;
        public const int ENEMY_INVINCIBILITY = 10;
        
        public const float ENEMY_HP = 60;
        public const float MAX_TURN = 5.0f;
        public const float FIRE_RADIUS = 40;
        public const float BOSS2_PSYCHIC_STRENGTH = 50.0f;
        public const float BOSS2_PSYCHIC_RADIUS = 200.0f;

        public const int FIRE_BARREL_FREQUENCY = 5;
        public const float METAL_CRATE_FIRE_FORCE = 0;
        public const float EXPLOSIVE_BARREL_FIRE_FORCE = 0;

        private bool fire_barrel;
        /// <summary>
        /// Force applied to the next crate; FireCrate sets it and Update reads it.
        /// </summary>
        private Vec2 ball_initial_force;
        /// <summary>
        /// Offset from the body to the next crate's spawn point: the direction given to FireCrate
        /// times FIRE_RADIUS.
        /// </summary>
        private Vec2 ball_fire_displacement;
        private int psychic_force;
        private int fire_times;
        private bool fire_crate;
        /// <summary>
        /// Update only ever sets this to true; lowering it is left to whoever uses the PutDownCrate
        /// setter.
        /// </summary>
        private bool put_down_crate;
        /// <summary>
        /// Null until the first Update creates the field; after that the same instance follows the
        /// boss.
        /// </summary>
        private CursorForceField force_field;
        
        public Boss2(Level level, float location_x, float location_y, int association, int direction)
            : base(level, location_x, location_y, association, direction, ENEMY_HP )
        {
            ball_initial_force = new Vec2(0,0);
            psychic_force = Constants.PSYCHIC_NONE;
            fire_times = 0;
            fire_barrel = false;
            fire_crate = false;

            BodyInstructions body_instructions = Data.second_boss_body_instructions;
            SetBody(body_instructions, location_x, location_y);

            AddController(new Boss2Controller(this));

            // Four frames cycled by Sprite; frame 2 is inserted twice, so the animation runs 2, 1,
            // 2, 3.
            CircularArray<Texture2D> textures = new CircularArray<Texture2D>(4);

			textures.Insert(Data.Boss2_2_texure);
			textures.Insert(Data.Boss2_1_texure);
			textures.Insert(Data.Boss2_2_texure);
            textures.Insert(Data.Boss2_3_texure);
            sprite = new Sprite(textures, 5);
            force_field = null;
        }

        /// <summary>
        /// Sets up a wood crate; ball_initial_direction is expected to be a unit vector so the crate
        /// lands 40 units out.
        /// </summary>
        public void FireCrate(Vec2 ball_initial_direction)
        {
            fire_crate = true;
			// METAL_CRATE_FIRE_FORCE is 0, so the stored force is the zero vector whatever the
			// direction.
			ball_initial_force = ball_initial_direction * METAL_CRATE_FIRE_FORCE;
            ball_fire_displacement = ball_initial_direction;
            // Example: direction (0, 1) gives an offset of (0, 40) from the body position.
            ball_fire_displacement *= FIRE_RADIUS;

        }

        public override void Update()
        {
            // The field is created on the first Update rather than in the constructor and is added
            // through the level's insertion queue; this boss is passed as its psychic source.
            if (force_field == null)
            {
                force_field = new CursorForceField(level, Util.Convert(Body.GetPosition()), this);
                level.InsertionQueue.Enqueue(force_field);
            }
            else
            {
                force_field.Location = Util.Convert(Body.GetPosition());
            }
            base.Update();

            // A crate is spawned at most once per FireCrate call, and PutDownCrate stays set
            // until someone clears it.
            if (fire_crate )
            {
                // Uses the body position at spawn time, not at FireCrate time, so the crate is
                // placed relative to where the boss is now.
                Vec2 crate_pos = Body.GetPosition() + ball_fire_displacement;
                WoodCrate crate = new WoodCrate(level, crate_pos.X, crate_pos.Y, 0);
                level.InsertionQueue.Enqueue(crate);
                // Force is applied to the crate's body right after queueing; a zero force adds no
                // motion.
                crate.Body.ApplyForce(ball_initial_force, crate.Body.GetWorldCenter());
                fire_crate = false;
                put_down_crate = true;
                
            }
        }

        public override void RemoveFromLevel()
        {
            // The boss is removed first, then its force field, so the field does not remain after
            // the boss; the Soul spawns at the last body position.
            base.RemoveFromLevel();
            if (force_field != null)
            {
                force_field.RemoveFromLevel();
            }
            Vec2 body_pos = Body.GetPosition();
            level.InsertionQueue.Enqueue(new Soul(level, body_pos.X, body_pos.Y));
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {
            // Adds PI to the rotation, drawing the sprite a half turn from sprite_rotation.
            sprite.Draw(sprite_batch, Util.Convert(Body.GetPosition()), ENEMY_SIZE, sprite_rotation + Constants.PI);
        }

        public override GameObjectSource GetSource()
        {
            // Describes this boss by BOSS2_INDEX, its current position, its association and its
            // starting direction.
            return new GameObjectSource(Constants.BOSS2_INDEX, Body.GetPosition(), association, start_direction);
        }

        public override string GetTypeInfo()
        {
            return "Boss 2";
        }

        public override float TurnRadius
        {
            get { return MAX_TURN; }
        }


        public override float EnemyAttackDamage
        {
            get { return ENEMY_ATTACK_DAMAGE; }
        }

        public override float EnemyCollisionDamage
        {
            get { return ENEMY_COLLISION_DAMAGE; }
        }

        public override int EnemyInvincibility
        {
            get { return ENEMY_INVINCIBILITY; }
        }

        public override bool Fearless
        {
            get { return true; }
        }
        public int PsychicForce
        {
            get { return psychic_force; }
            set { psychic_force = value; }
        }

        public float PsychicStrength
        {
            get { return BOSS2_PSYCHIC_STRENGTH; }
            // The setter discards the value, so the strength stays BOSS2_PSYCHIC_STRENGTH.
            set { }
        }
        public float PsychicRadius
        {
            get { return BOSS2_PSYCHIC_RADIUS; }
            // The setter discards the value, so the radius stays BOSS2_PSYCHIC_RADIUS.
            set { }
        }

        public bool PutDownCrate
        {
            get { return put_down_crate; }
            set { put_down_crate = value; }
        }
    }
}
