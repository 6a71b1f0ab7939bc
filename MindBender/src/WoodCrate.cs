/*
 * A crate that can be destroyed. ApplyDamage subtracts HP and then ignores further hits for a
 * short window. Once HP reaches zero, Update removes the crate, queues an explosion, queues the
 * item given by item_index, and plays a smash sound. Drawing, collision effects and grid
 * registration come from Crate.
 */
using System;
using System.Text;
using MindBender;

namespace MindBender
{
    /// <summary>
    /// A wood crate that can be destroyed.
    /// </summary>
    public class WoodCrate : Crate, Destructable
    {
        public float hp;
        public const float WOOD_CRATE_SIZE = 40;
        public const float WOOD_CRATE_COLLISION_DAMAGE = 10;
        /// <summary>
        /// With 10 HP and a collision damage of 10, one accepted hit of 10 destroys the crate.
        /// </summary>
        public const float WOOD_CRATE_HP = 10;
        /// <summary>
        /// Number of updates after a hit during which further damage is ignored.
        /// </summary>
        public const int WOOD_CRATE_INVINCIBILITY = 10;
        public const float WOOD_EXPLOSION_POWER = 2;

        /// <summary>
        /// Counts down every update and is allowed to go negative, since only a value at or below 0
        /// is checked.
        /// </summary>
        public float invincibility;
        public int item_index;

        public WoodCrate(Level level, float location_x, float location_y, int item_index)
            : base(level)
        {
            hp = WOOD_CRATE_HP;
            invincibility = 0;
            this.item_index = item_index;
            SetBody(Data.wood_crate_body_instructions, location_x, location_y);
            AddController(new PsychicController(this));
        }

        public override void Update()
        {
            // Ticks down before the HP check. For example, a hit at update t is blocked until 10
            // updates have passed.
            invincibility--;
            if (hp <= 0)
            {
                RemoveFromLevel();
                // The explosion is placed at the crate's position, converted to a screen vector.
                level.InsertionQueue.Enqueue(new WoodExplosion(level, Util.Convert(Body.GetPosition()), WOOD_EXPLOSION_POWER));
                SpawnItem();
                Data.sound_bank.PlayCue("Wood Crate Smash");
            }
        }

        private void SpawnItem()
        {
            // An item_index that matches none of these three drops nothing.
            if (item_index == Constants.HEALTH_PACK_INDEX)
            {
                level.InsertionQueue.Enqueue(new HealthPack(level, Body.GetPosition().X, Body.GetPosition().Y));
            }
            else if (item_index == Constants.POISON_PACK_INDEX)
            {
                level.InsertionQueue.Enqueue(new PoisonPack(level, Body.GetPosition().X, Body.GetPosition().Y));
            }
            else if (item_index == Constants.VORTEX_INDEX)
            {
                level.InsertionQueue.Enqueue(new Vortex(level, Body.GetPosition().X, Body.GetPosition().Y));
            }
        }

        public void ApplyDamage(float damage)
        {
            if (invincibility <= 0)
            {
                hp -= damage;
                // Only an accepted hit restarts the window, so blocked hits do not extend it.
                invincibility = WOOD_CRATE_INVINCIBILITY;
            }
        }

        public override float GetCollisionDamage()
        {
            return WOOD_CRATE_COLLISION_DAMAGE;
        }

        public override float GetSize()
        {
            return WOOD_CRATE_SIZE;
        }

        public override Microsoft.Xna.Framework.Graphics.Texture2D GetTexture()
        {
            return Data.wood_crate_texture;
        }

        public override ContentLibrary.GameObjectSource GetSource()
        {
            // item_index is stored so the drop is kept.
            return new ContentLibrary.GameObjectSource(Constants.WOOD_CRATE_INDEX, Body.GetPosition(), item_index);
        }

        public override string GetTypeInfo()
        {
            return "Wood Crate";
        }

        public override string GetAssociationInfo()
        {
            // The association slot reports the item index, the value GetSource also stores.
            return item_index.ToString();
        }

    }
}
