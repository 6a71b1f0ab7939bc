using System;
using System.Text;
using Box2DX.Common;
using Box2DX.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ContentLibrary;

namespace MindBender
{
    /// <summary>
    /// A pickup the cursor collects to regain hp.
    /// </summary>
    public class HealthPack : DynamicObject
    {

        //Item size.
        public const float HEALTH_PACK_SIZE = 20f;

        //Health recovered by picking teh health pack.
        public const float HEALTH_PACK_AMOUNT = 20;

        //Record if the health pack is removed from the game.
        private bool removed;

        public HealthPack(Level level, float location_x, float location_y)
            : base(level)
        {
            //Set the item body shape. 
            SetBody(Data.item_body_instructions, location_x, location_y);

            //Initialize item controller. 
            AddController(new PsychicController(this)); 
        }
        #region GameObject Methods
        public override void Update()
        {

        }

        /// <summary>
        /// The removed flag stops a second contact in the same frame from healing twice or removing
        /// twice, since removal is only queued.
        /// </summary>
        public override void Collide(PhysicsObject physics_object, float speed)
        {
            //Collide with cursor.
            if (physics_object is Cursor && !removed)
            {
                ((Cursor)physics_object).Hp += HEALTH_PACK_AMOUNT; 

                //Remove from level.
                RemoveFromLevel();
                removed = true;
            }

            // Visual bug fix.
            if (physics_object is Enemy && !removed)
            {
                // Remove from level.
                RemoveFromLevel();
                removed = true;
            }
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            //Retrieve texture.
            Texture2D texture = Data.health_pack_texture;

            //Calculate screen coords.
            Vector2 screen_coords = Util.Convert(Body.GetPosition());

            //Get the center of the object. 
            Vector2 center = new Vector2(texture.Width / 2f, texture.Height / 2f);

            //Draw object.
            float scale = HEALTH_PACK_SIZE / texture.Width;
            // Scale maps the texture width to 20 units, drawn centred and turned with the body.
            sprite_batch.Draw(texture, screen_coords, null, Color.White, Body.GetAngle(), center, scale, SpriteEffects.None, 0); 
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            
        }

        public override GameObjectSource GetSource()
        {
            // Saved as type 1, which the loader builds as a Ball, not a health pack.
            return new GameObjectSource(Constants.HEALTH_PACK_INDEX, Body.GetPosition());
        }

        public override string GetTypeInfo()
        {
            return "Health Pack";
        }
        #endregion
    }
}
