using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Box2DX;
using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;

using ContentLibrary;

namespace MindBender
{
	public class MetalBlock : Block
	{

        // metal block definition (chasis block) constants

        public const float METAL_BLOCK_SIZE = 20.0f;

        /// <summary>
        /// Applied to a Destructable that hits this block faster than its own damaging speed.
        /// </summary>
        public const float METAL_BLOCK_COLLISION_DAMAGE = 10.0f;

        // a metal block is a small, passive block that can cause damage
        // when run into by large, fast objects
        public MetalBlock(Level level, float location_x, float location_y)
            : base(level)
        {
            // Uses the shared metal block body instructions from Data.
            SetBody(Data.metal_block_body_instructions, location_x, location_y);
        }

        // property methods
        public override float GetCollisionDamage() { return METAL_BLOCK_COLLISION_DAMAGE; }

        // sets the texture, size, and collision damage properties
        public override float GetSize() { return METAL_BLOCK_SIZE; }

        public override Texture2D GetTexture() { return Data.metal_block_texture; }

        public override GameObjectSource GetSource()
        {
            return new GameObjectSource(Constants.METAL_BLOCK_INDEX, Body.GetPosition());
        }

        public override string GetTypeInfo()
        {
            return "Metal Block";
        }

    }

}
