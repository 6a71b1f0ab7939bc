/*
 * A gate obstacle that blocks movement until Open removes it from the level. Its direction picks
 * either the vertical or the horizontal block body, and also sets the drawing rotation. Collisions
 * damage Destructable objects only when the impact speed exceeds that object's damaging speed. For
 * the level grid, the gate registers in the block that holds its center and in one neighbour on
 * the side its center leans toward. GetOccupiedGridPoints likewise reports two cells. Association
 * and direction are exposed for editing and saved in GetSource.
 */
using System;
using System.Collections.Generic;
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
    /// <summary>
    /// A completely indestructible obstacle. Similar to a WallBlock.
    /// </summary>
    public class Gate : PhysicsObject, Obstacle
    {

        public const float GATE_WIDTH = 20, GATE_HEIGHT = 40, GATE_COLLISION_DAMAGE = 10;
        private int direction;
        private int association;

        /// <summary>
        /// The constructor checks Constants.RIGHT and LEFT, while the grid code below checks
        /// Direction.UP and DOWN.
        /// </summary>
        public Gate(Level level, float location_x, float location_y, int association, int direction)
            : base(level)
        {
            this.association = association;
            this.direction = direction;
            // Right and left facing gates use the vertical body; the others use the horizontal one.
            if (direction == Constants.RIGHT || direction == Constants.LEFT)
            {
                SetBody(Data.vertical_block_body_instructions, location_x, location_y);
            }
            else
            {
                SetBody(Data.horizontal_block_body_instructions, location_x, location_y);
            }
        }

        public override void Update()
        {
        }

        public void Open()
        {
            // Opening only removes the gate from the level; no open state is kept, so an opened
            // gate cannot be closed again.
            RemoveFromLevel();
        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
            if (physics_object is Destructable)
            {
                // At or below the object's own damaging speed, a hit does nothing.
                if (speed > physics_object.GetDamagingSpeed())
                {
                    ((Destructable)physics_object).ApplyDamage(GATE_COLLISION_DAMAGE);
                }
            }
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            Texture2D drawing_entity = Data.gate_texture;
            Vector2 position = Util.Convert(Body.GetPosition());
            Vector2 origin = new Vector2(drawing_entity.Width / 2f, drawing_entity.Height / 2f);
            // The scale comes from the width alone and is uniform, so the texture's height is
            // scaled by the same factor.
            float scale = GATE_WIDTH / drawing_entity.Width;
            // The rotation is (direction − 1) quarter turns. Direction 1 draws unrotated and
            // direction 3 draws rotated by π.
            sprite_batch.Draw(drawing_entity, position, null, Color.Gray, (direction - 1) * MathHelper.PiOver2, origin, scale, SpriteEffects.None, 0.0f);
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
        }

        public override void AddtoLevelGrid()
        {
            Vec2 my_position = Body.GetPosition();
            LevelGridBlock start_block = level.LevelGrid.GetBlock(my_position);
            // A position outside the grid gives a null block, and then the gate is registered
            // nowhere.
            if (start_block != null)
            {
                start_block.ContainedObjects.Add(this);
                if (direction == Direction.UP || direction == Direction.DOWN)
                {
                    // A center past the block's center adds the neighbour on the +1 side. A center
                    // exactly on or before it adds the −1 side.
                    if (my_position.Y > start_block.BlockCenter.Y)
                    {
                        start_block.GetBlock(0, 1).ContainedObjects.Add(this);
                    }
                    else
                    {
                        start_block.GetBlock(0, -1).ContainedObjects.Add(this);
                    }
                }
                else
                {
                    if (my_position.X > start_block.BlockCenter.X)
                    {
                        start_block.GetBlock(1, 0).ContainedObjects.Add(this);
                    }
                    else
                    {
                        start_block.GetBlock(-1, 0).ContainedObjects.Add(this);
                    }
                }
            }
        }
        public List<Vector2> GetOccupiedGridPoints()
        {
            List<Vector2> grid_square_centers = new List<Vector2>();
            // Both axes divide by GATE_WIDTH (20) and floor, so the results are cell indices. A
            // position of (45, 70) gives (2, 3). The second entry is then (2, 2) for UP or DOWN
            // and (1, 3) otherwise.
            float x = (float)Math.Floor(Body.GetPosition().X / GATE_WIDTH);
            float y = (float)Math.Floor(Body.GetPosition().Y / GATE_WIDTH);
            grid_square_centers.Add(new Vector2(x, y));
            if (direction == Direction.UP || direction == Direction.DOWN)
            {
                grid_square_centers.Add(new Vector2(x, y - 1));
            }
            else
            {
                grid_square_centers.Add(new Vector2(x - 1, y));
            }
            return grid_square_centers;
        }

        public int Association
        {
            get { return association; }
        }
        #region Editing

        public override GameObjectSource GetSource()
        {
            return new GameObjectSource((int)GameObjectNames.GATEWAY, Body.GetPosition(), association, direction);
        }
        public override string GetTypeInfo()
        {
            return "Gate";
        }

        public override string GetAssociationInfo()
        {
            return association.ToString();
        }
        
        public override string GetDirectionInfo()
        {
            return Util.GetDirection(direction);
        }

        #endregion

    }
}
