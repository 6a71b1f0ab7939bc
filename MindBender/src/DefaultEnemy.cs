/*
 * A basic enemy whose tuning values (size, damages, invincibility, hit points, turn limit) are
 * constants returned through the Enemy base class's overridable properties. The constructor sets a
 * filter group on the body instructions, builds the body at the given point and attaches a
 * DefaultEnemyController. It then sets up an eight-frame looping animation and faces the sprite by
 * direction. GetSource records type, position, association and starting direction so the enemy can
 * be saved and rebuilt.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Box2DX.Dynamics;
using Box2DX.Common;
using Box2DX.Collision;
using ContentLibrary;

namespace MindBender
{
    public class DefaultEnemy : Enemy
    {
        public const float ENEMY_SIZE = 25f;
        /// <summary>
        /// These two damage values are static rather than const, so they can be reassigned at run
        /// time, and the property overrides below return whatever value they hold at the time.
        /// </summary>
        public static float ENEMY_ATTACK_DAMAGE = 5f;
        public static float ENEMY_COLLISION_DAMAGE = 5f;
        public const int ENEMY_INVINCIBILITY = 10;
        public const float ENEMY_HP = 10f;
        public const float MAX_TURN = 5f;

        public DefaultEnemy(Level level, float location_x, float location_y, int association, int direction)
            : base(level, location_x, location_y, association, direction, ENEMY_HP)
        {
            // The filter group is set before SetBody so that the body is built with it.
            Data.default_Enemy_body_instructions.SetFilterGroup(50);
            SetBody(Data.default_Enemy_body_instructions, location_x, location_y);
            AddController(new DefaultEnemyController(this));

            // The frame order 0, 1, 2, 1, 0, 3, 4, 3 swings out to frame 2 one way and frames 3–4
            // the other, passing back through frame 0 between them. The capacity of 8 matches the
            // eight inserts.
            CircularArray<Texture2D> tx_array = new CircularArray<Texture2D>(8);
            tx_array.Insert(Data.Enemy_normal_0_texure);
            tx_array.Insert(Data.Enemy_normal_1_texure);
            tx_array.Insert(Data.Enemy_normal_2_texure);
            tx_array.Insert(Data.Enemy_normal_1_texure);
            tx_array.Insert(Data.Enemy_normal_0_texure);
            tx_array.Insert(Data.Enemy_normal_3_texure);
            tx_array.Insert(Data.Enemy_normal_4_texure);
            tx_array.Insert(Data.Enemy_normal_3_texure);

            sprite = new Sprite(tx_array, 5);
            // Direction counts quarter turns, so direction 2 gives a rotation of π, a half turn.
            sprite_rotation = direction * MathHelper.PiOver2;
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            sprite.Draw(sprite_batch, Util.Convert(Body.GetPosition()), ENEMY_SIZE, sprite_rotation);
        }

        public override ContentLibrary.GameObjectSource GetSource()
        {
            return new GameObjectSource((int)GameObjectNames.ENEMY, Body.GetPosition(), association, start_direction);
        }

        public override string GetTypeInfo()
        {
            return "Default Enemy";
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
        get { return false; }
    }

    }
}
