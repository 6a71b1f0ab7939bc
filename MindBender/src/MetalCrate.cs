using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Dynamics;
using Box2DX.Common;
using Box2DX.Collision;

namespace MindBender
{
    /// <summary>
    /// A metal crate differs from its base only in its body, its 15 damage, its 40 size and its
    /// texture.
    /// </summary>
    public class MetalCrate : Crate
    {
        // Constants
        public const float METAL_CRATE_SIZE = 40f;
        public const float METAL_CRATE_COLLISION_DAMAGE = 15f;

        /// <summary>
        /// Constructs a metal crate at the given location.
        /// </summary>
        public MetalCrate(Level level, float location_x, float location_y)
            : base(level)
        {
            SetBody(Data.metal_crate_body_instructions, location_x, location_y);
            AddController(new PsychicController(this));
        }

        public override float GetCollisionDamage()
        {
            return METAL_CRATE_COLLISION_DAMAGE;
        }

        public override float GetSize()
        {
            return METAL_CRATE_SIZE;
        }

        public override Texture2D GetTexture()
        {
            return Data.metal_crate_texture;
        }

        /// <summary>
        /// Gets the corresponding source for this object.
        /// </summary>
        public override ContentLibrary.GameObjectSource GetSource()
        {
            return new ContentLibrary.GameObjectSource(Constants.METAL_CRATE_INDEX, Body.GetPosition());
        }

        /// <summary>
        /// Displays the contents of this object.
        /// </summary>
        public override string GetTypeInfo()
        {
            return "Metal Crate";
        }
    }
}
