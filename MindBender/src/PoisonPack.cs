/*
 * A pickup that takes a fixed amount of HP from the cursor or an enemy on its first contact and
 * then removes itself from the level. The removed flag lets only one contact take effect. A
 * PsychicController is attached so the pack can be moved psychically, and GetSource records only
 * its type and position.
 */
using System;
using System.Text;
using ContentLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace MindBender
{
    /// <summary>
    /// A poison pack that causes damage to the cursor or an enemy.
    /// </summary>
    public class PoisonPack : DynamicObject
    {
        public const float POISON_PACK_SIZE = 20;
        /// <summary>
        /// HP taken per pickup, subtracted directly from Hp.
        /// </summary>
        public const float POISON_PACK_AMOUNT = 10;

        /// <summary>
        /// Set on the first hit so that later Collide calls, on the same or another object, deal no
        /// more damage.
        /// </summary>
        bool removed;

        public PoisonPack(Level level, float location_x, float location_y)
            : base(level)
        {
            SetBody(Data.item_body_instructions, location_x, location_y);
            AddController(new PsychicController(this));
        }

        public override void Update()
        {
        }

        public override void Collide(MindBender.PhysicsObject physics_object, float speed)
        {
            if (physics_object is Cursor && !removed)
            {
                (physics_object as Cursor).Hp -= POISON_PACK_AMOUNT;
                RemoveFromLevel();
                removed = true;
            }

            if (physics_object is Enemy && !removed)
            {
                (physics_object as Enemy).Hp -= POISON_PACK_AMOUNT;
                RemoveFromLevel();
                removed = true;
            }
        }

        
        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            // no back layer for poison packs
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            Texture2D texture = Data.poison_pack_texture;

            Vector2 location = Util.Convert(Body.GetPosition());
            Vector2 origin = new Vector2(texture.Width / 2f, texture.Height / 2f);

            float scaling = POISON_PACK_SIZE / texture.Width;

            sprite_batch.Draw(texture, location, null, Color.White, Body.GetAngle(), origin, scaling, SpriteEffects.None, 0);
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            // no front layer for poison packs
        }

        public override GameObjectSource GetSource()
        {
            // No association is stored, because a poison pack has no settings beyond its position.
            return new GameObjectSource(Constants.POISON_PACK_INDEX, Body.GetPosition());
        }

        public override string GetTypeInfo()
        {
            return "Poison Pack";
        }

    }
}
