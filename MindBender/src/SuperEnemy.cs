/*
 * Defines a tougher enemy variant with 20 HP, a size of 25, a turn limit of 5, 10 attack and
 * collision damage, 10 invincibility and no fear. It uses the default enemy body, is driven by a
 * SuperEnemyController and animates through eight frames. The overrides only report these fixed
 * values to the Enemy base.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework.Graphics;
using ContentLibrary;

namespace MindBender
{
    public class SuperEnemy : Enemy
    {
        public const float ENEMY_SIZE = 25;
        public const int ENEMY_INVINCIBILITY = 10;
        
        public const float ENEMY_HP = 20;
        public const float MAX_TURN = 5.0f;
	    /// <summary>
	    /// These are static and writable rather than const, so changing either damage value affects
	    /// every SuperEnemy at once.
	    /// </summary>
	    public static float ENEMY_ATTACK_DAMAGE = 10f;
	    public static float ENEMY_COLLISION_DAMAGE = 10f;

        public SuperEnemy(Level level, float location_x, float location_y, int association, int direction )
            : base(level, location_x, location_y, association, direction, ENEMY_HP )
        {
            SetBody(Data.default_Enemy_body_instructions, location_x, location_y);
            AddController(new SuperEnemyController(this));
            CircularArray<Texture2D> textures = new CircularArray<Texture2D>(5);
            textures.Insert(Data.SuperEnemy_1_texure);
            textures.Insert(Data.SuperEnemy_2_texure);
            textures.Insert(Data.SuperEnemy_3_texure);
            textures.Insert(Data.SuperEnemy_4_texure);
            textures.Insert(Data.SuperEnemy_5_texure);
            textures.Insert(Data.SuperEnemy_6_texure);
            textures.Insert(Data.SuperEnemy_7_texure);
            textures.Insert(Data.SuperEnemy_8_texure);
            sprite = new Sprite(textures, 5);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {
            // Rotated a half turn from sprite_rotation, as Boss2 does.
            sprite.Draw(sprite_batch, Util.Convert(Body.GetPosition()), ENEMY_SIZE, sprite_rotation + Constants.PI);
        }

        public override GameObjectSource GetSource()
        {
            // Records the type index, current position, association and starting direction.
            return new GameObjectSource(Constants.SUPER_ENEMY_INDEX, Body.GetPosition(), association, start_direction);
        }

        public override string GetTypeInfo()
        {
            return "Super Enemy";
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
    }
}
