using System;
using System.Collections.Generic;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Box2DX;
using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;

namespace MindBender
{
	/// <summary>
	/// Blocks are static obstacles; they never move on their own, and only the object that hits
	/// them can take damage.
	/// </summary>
	public abstract class Block : PhysicsObject, Obstacle
	{

        // creates the block and sets its properties
        public Block(Level level)
            : base(level)
        {
        }

        // a block can only collide with another object <==>
        //    its a destructable block, and the object is strong enough
		public override void Collide(PhysicsObject physics_object, float speed)
		{
            // Damage depends on the other object's own threshold: with the default of 80, a
            // Destructable hitting a block at 81 takes GetCollisionDamage, at 80 it takes none.
            if (physics_object is Destructable && speed > physics_object.GetDamagingSpeed())
                ((Destructable)physics_object).ApplyDamage(GetCollisionDamage());
		}

        // nothing special done on update
        public override void Update()
        {
        }

        // draws the solid block
        public override void Draw(SpriteBatch sprite_batch)
        {
            Texture2D texture = GetTexture();
            Vector2 location = Util.Convert(Body.GetPosition());
            // Origin at the texture centre makes the body position the sprite centre and lets
            // rotation spin about it.
            Vector2 origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);
            // Scale maps texture pixels to world size, e.g. a 40-pixel-wide texture with size 20
            // draws at 0.5.
            float scale = GetSize() / texture.Width;
            sprite_batch.Draw
            (
                texture, //
                location, // xy-position
                null, // source rectangle
                Color.White, // color multiplier
                Body.GetAngle(),
                origin, // rotational origin
                scale, // scale
                SpriteEffects.None,
                0.0f // not important
            );
        }

        // draws nothing in the front layer
        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
        }

        // draws nothing drawn in the back layer
        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
        }

        // block is square and according to LevelGenerator
        // occupies one space in the LevelGrid
        public List<Vector2> GetOccupiedGridPoints()
        {
            List<Vector2> result = new List<Vector2>();
            // Grid cells are 20 units square, so a block centred at (45, 10) occupies cell (2, 0);
            // Floor keeps negative positions in the correct cell.
            float x = (float)Math.Floor(Body.GetPosition().X / Constants.GRID_SIZE);
            float y = (float)Math.Floor(Body.GetPosition().Y / Constants.GRID_SIZE);
            result.Add(new Vector2(x, y));
            return result;
        }

        // a block is a physicsobject that deals with an extended
        // definition of collision

        public abstract float GetCollisionDamage();

        public abstract Texture2D GetTexture();

        public abstract float GetSize();

    }

}
