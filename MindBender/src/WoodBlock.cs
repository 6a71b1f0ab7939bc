using System;
using System.Text;
using Box2DX.Dynamics;
using Box2DX.Collision;
using Box2DX.Common;
using Microsoft.Xna.Framework.Graphics;
using ContentLibrary;

namespace MindBender
{
    /// <summary>
    /// Breaks after taking enough damage and leaves a splinter burst.
    /// </summary>
    public class WoodBlock : Block, Destructable
    {
        //Wood block size.
        public const float WOOD_BLOCK_SIZE = Constants.GRID_SIZE;

        //Wood block collsion damage.
        public const float WOOD_BLOCK_COLLISION_DAMAGE = 10;

        //Wood block hp.
        public const float WOOD_BLOCK_HP = 20;

        //Wood block invincibility. 
        public const int WOOD_BLOCK_INVINCIBILITY = 10;

        //Explosion power. 
        public const float WOOD_EXPLOSION_POWER = 1;

        //Store the hp of wood block.
        public float hp;

        //Marks the wood invincible for a few seconds. 
        public float invincibility;

        public WoodBlock(Level level, float location_x, float location_y)
            : base(level)
        {
            this.hp = WOOD_BLOCK_HP;
            this.invincibility = 0;

            this.SetBody(Data.wood_block_body_instructions,
                location_x,
                location_y);
        }

        /// <summary>
        /// Invincibility keeps counting below zero; only its sign is tested.
        /// </summary>
        public override void Update()
        {
            //Decrement invincibilty. 
            invincibility--;

            if (hp <= 0)
            {
                // Remove from the game level.
                RemoveFromLevel();
                // Removal and the splinter effect both happen through queues, so the block is
                // still in the list during this frame's loop.
                level.InsertionQueue.Enqueue(new WoodExplosion(level, Util.Convert(Body.GetPosition()), WOOD_EXPLOSION_POWER));
            }
        }

        #region Wood Methods
        public void ApplyDamage(float damage)
        {
            if (invincibility <= 0)
            {
                hp -= damage;
                // With 20 hp, two hits of 10 at least 10 frames apart break it.
                invincibility = WOOD_BLOCK_INVINCIBILITY; 
            }
        }
        #endregion


        #region Getters
        public override float GetCollisionDamage()
        {
            return WOOD_BLOCK_COLLISION_DAMAGE;
        }

        public override float GetSize()
        {
            return WOOD_BLOCK_SIZE;
        }

        public override Texture2D GetTexture()
        {
            return Data.wood_block_texture;
        }

        /// <summary>
        /// Type 4 matches the WoodBlock case used when loading.
        /// </summary>
        public override GameObjectSource GetSource()
        {
            return new GameObjectSource(Constants.WOOD_BLOCK_INDEX, Body.GetPosition());
        }

        public override string GetTypeInfo()
        {
            return "Wood Block"; 
        }
        #endregion
    }
}
