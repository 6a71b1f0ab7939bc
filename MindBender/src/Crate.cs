/*
 * Shared behaviour for crates. Subclasses supply the texture, drawn size and collision damage. The
 * base class damages destructable objects hit above their own damaging speed, presses buttons, and
 * sends idle or patrolling enemies into search mode. It draws the sprite centred and rotated with
 * the body. It registers the crate in the 2×2 group of grid blocks on the side of its block
 * nearest to it, so a crate near a block edge is found from the neighbouring blocks.
 */
using System;
using System.Text;
using MindBender;
using ContentLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Box2DX.Collision;
using Box2DX.Common;

namespace MindBender
{
    /// <summary>
    /// Crates
    /// </summary>
    public abstract class Crate : DynamicObject
    {
        public Crate(Level level)
            : base(level)
        {
            //nothing
        }

        public override void Update()
        {
            //nothing
        }
        
        public override void Collide(MindBender.PhysicsObject physics_object, float speed)
        {
            // The speed threshold comes from the struck object, so each object type sets how hard
            // it must be hit to take damage.
            if (physics_object is Destructable && speed > physics_object.GetDamagingSpeed())
            {
                (physics_object as Destructable).ApplyDamage(GetCollisionDamage());
            }
            if (physics_object is Button)
            {
                (physics_object as Button).Press();
            }
            if (physics_object is Enemy)
            {
                // Only chilling or patrolling enemies are sent to search mode when struck.
                if ((physics_object as Enemy).State == EnemyController.STATE_CHILL || (physics_object as Enemy).State == EnemyController.STATE_PATROL)
                {
                    (physics_object as Enemy).EnterSearchMode();
                }
            }
        }

        public abstract float GetCollisionDamage();

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            //nothing, crates have no back layer
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            Texture2D texture = GetTexture();

            Vector2 location = Util.Convert(Body.GetPosition());
            Vector2 origin = new Vector2(texture.Width / 2f, texture.Height / 2f);

            // Only the width sets the scale, and the height follows the same factor. For example,
            // a size of 40 on an 80-pixel texture gives 0.5.
            float scaling = GetSize() / texture.Width;

            sprite_batch.Draw(texture, location, null, Color.White, Body.GetAngle(), origin, scaling, SpriteEffects.None, 0);

        }

        public abstract Texture2D GetTexture();
        public abstract float GetSize();

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            //nothing, crates have no front layer
        }
        /// <summary>
        /// Picks a 2×2 block window leaning toward the quadrant the crate is in. To the right of
        /// its block's centre the x range is 0..1, otherwise -1..0, and the same rule applies to y.
        /// </summary>
        public override void AddtoLevelGrid()
        {
            LevelGridBlock current_block = level.LevelGrid.GetBlock(Body.GetPosition());
            Vector2 obj_position = Util.Convert(Body.GetPosition());
            int block_position_x = 0;
            int block_position_y = 0;
            // If the position is outside the grid, the crate is registered in no block at all.
            if (current_block != null)
            {
                if (obj_position.X > current_block.BlockCenter.X)
                {
                    block_position_x = 0;
                }
                else
                {
                    block_position_x = -1;
                }

                if (obj_position.Y > current_block.BlockCenter.Y)
                {
                    block_position_y = 0;
                }
                else
                {
                    block_position_y = -1;
                }

                // For example, a crate above and to the left of its block centre covers offsets
                // (-1,-1), (-1,0), (0,-1) and (0,0).
                for (int i = block_position_x; i <= block_position_x + 1; i++)
                {
                    for (int j = block_position_y; j <= block_position_y + 1; j++)
                    {
                        LevelGridBlock temp = current_block.GetBlock(i, j);
                        // Neighbours past the grid edge come back null and are skipped.
                        if (temp != null)
                        {
                            temp.ContainedObjects.Add(this);


                        }
                    }
                }
            }
        }
    }
}
