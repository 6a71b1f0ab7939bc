/*
 * A stationary cannon that launches a CannonBall in one of four quarter-turn directions whenever
 * it is loaded. After firing it waits until Reload is called before it fires again. Fire queues
 * the ball in the level's insertion queue, passing this cannon and its filter group, and clears
 * the loaded flag. The cannon also damages fast Destructable objects that hit it and registers
 * itself in four neighbouring level grid blocks.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;

using ContentLibrary;

namespace MindBender
{
    public class Cannon : PhysicsObject, Obstacle
    {
        public const float CANNON_SIZE = 40f;
        public const float CANNON_COLLISION_DAMAGE = 10f;

        /// <summary>
        /// Shared counter for the next cannon's filter group: each constructor takes the current
        /// value and lowers it by 2, so cannons get -2, -4, -6 and so on.
        /// </summary>
        public static int GROUP_INDEX = -2;


        private int direction, association, group_index;

        /// <summary>
        /// True when a shot is ready. Fire clears it and only Reload sets it again.
        /// </summary>
        private bool reloaded;

        public Cannon(Level level, float location_x, float location_y, int association, int direction) :
            base(level)
        {
            this.association = association;
            this.direction = direction;
            reloaded = true;

            group_index = GROUP_INDEX;
            GROUP_INDEX -= 2;

            BodyInstructions bodyInstructions = Data.cannon_body_instructions;
            bodyInstructions.SetFilterGroup(group_index);
            SetBody(bodyInstructions, location_x, location_y);
        }

        public override void Update()
        {
            if (reloaded)
                Fire();
        }

        public void Reload()
        {
            reloaded = true;
        }

        private void Fire()
        {
            // The ball starts at the cannon's current centre and gets this cannon and its filter
            // group.
            level.InsertionQueue.Enqueue(new CannonBall(level, Body.GetPosition().X, Body.GetPosition().Y, direction, this, group_index));
            Data.sound_bank.PlayCue("Cannon Fire");

            reloaded = false;
        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
            // Only Destructable objects arriving faster than DAMAGING_SPEED lose 10 per collision.
            if (physics_object is Destructable && speed > Constants.DAMAGING_SPEED)
            {
                ((Destructable)physics_object).ApplyDamage(CANNON_COLLISION_DAMAGE);
            }
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            Texture2D texture = Data.cannon_texture;
            Vector2 temp_position = Util.Convert(Body.GetPosition());
            
            Vector2 origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            // Draws the texture CANNON_SIZE wide: an 80-pixel texture gives 40 / 80 = 0.5.
            float scale = CANNON_SIZE / texture.Width;
            
            // Direction counts quarter turns about the texture centre: 1 rotates by PI / 2 and 2
            // by PI.
            sprite_batch.Draw(texture,temp_position, null, Color.White, direction * Constants.PI / 2, origin, scale, SpriteEffects.None, 0.0f);
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            
        }

        /// <summary>
        /// Joins the block under the centre and the blocks one GRID_SIZE up, left and up-left,
        /// matching GetOccupiedGridPoints. Null blocks lie outside the grid and are skipped.
        /// </summary>
        public override void AddtoLevelGrid()
        {
            LevelGridBlock grid_block = level.LevelGrid.GetBlock(this.Body.GetPosition());
            if (grid_block != null)
                grid_block.ContainedObjects.Add(this);
            grid_block = level.LevelGrid.GetBlock(this.Body.GetPosition()-new Vec2(0, Constants.GRID_SIZE));
            if (grid_block != null)
                grid_block.ContainedObjects.Add(this);
            grid_block = level.LevelGrid.GetBlock(this.Body.GetPosition()-new Vec2(Constants.GRID_SIZE, 0));
            if (grid_block != null)
                grid_block.ContainedObjects.Add(this);
            grid_block = level.LevelGrid.GetBlock(this.Body.GetPosition()-new Vec2(Constants.GRID_SIZE, Constants.GRID_SIZE));
            if (grid_block != null)
                grid_block.ContainedObjects.Add(this);

        }

        public List<Vector2> GetOccupiedGridPoints()
        {
            List<Vector2> occupied_points = new List<Vector2>();
            float x0, y0;
            // Floor keeps negative positions in the right cell (-0.5 gives -1). With a grid size
            // of 40, (130, 70) yields (3, 1), (3, 0), (2, 1), (2, 0).
            x0 = (float)System.Math.Floor((this.Body.GetPosition().X / Constants.GRID_SIZE));
            y0 = (float)System.Math.Floor((this.Body.GetPosition().Y / Constants.GRID_SIZE));
            occupied_points.Add(new Vector2(x0, y0));
            occupied_points.Add(new Vector2(x0, y0 - 1f));
            occupied_points.Add(new Vector2(x0 - 1f, y0));
            occupied_points.Add(new Vector2(x0 - 1f, y0 - 1f));
            return occupied_points;
        }

        public override GameObjectSource GetSource()
        {
            // Captures what is needed to recreate the cannon: type index, position, association
            // and direction.
            return new GameObjectSource(Constants.CANNON_INDEX, Body.GetPosition(), association, direction);
        }

        public override string GetTypeInfo()
        {
            return "Cannon";
        }

        public override string GetAssociationInfo()
        {
            return association.ToString();
        }

        public override string GetDirectionInfo()
        {
            return Util.GetDirection(direction);
        }

    }
}
