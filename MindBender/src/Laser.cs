/*
 * A fixed laser cannon that keeps firing beams. Each Update counts down a short delay and then
 * queues a LaserBeam into the level's insertion queue. The beam gets the cannon's position,
 * direction, angle and collision group. Each cannon takes its own negative filter group from a
 * static counter, and the same group is given to its beams. The class also draws the cannon
 * rotated by quarter turns, damages destructables that hit it fast enough, and registers it in the
 * level grid. It also reports its type, position, association and direction through GetSource and
 * the info strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;
using Box2DX.Collision;
using MindBender;
using Box2DX.Dynamics;
using ContentLibrary;

namespace MindBender
{
    /// <summary>
    /// A laser cannon.
    /// </summary>
    public class Laser : PhysicsObject, Obstacle
    {
        /// <summary>
        /// Static counter for handing out groups. It starts at -3 and drops by 2 per cannon, so the
        /// first three cannons get -3, -5 and -7.
        /// </summary>
        public static int GROUP_INDEX = -3;
        public const float LASER_SIZE = 40;
        public const float LASER_COLLISION_DAMAGE = 10;
        /// <summary>
        /// With a delay of 1, firing alternates with a wait step. On the first update the delay is
        /// 0, so it fires and sets 1. On the second it counts down to 0, and on the third it fires
        /// again. That gives one beam every two updates.
        /// </summary>
        public const int LASER_FIRE_DELAY = 1;

        int direction;
        int association;
        int group_index;
        /// <summary>
        /// Starts at 0, so the cannon fires on its first update.
        /// </summary>
        int laser_fire_delay;
        float direction_theta;

        public Laser(Level level, float location_x, float location_y, int association, int direction)
            : base(level)
        {
            this.association = association;
            this.direction = direction;

            group_index = GROUP_INDEX;
            GROUP_INDEX -= 2;

            BodyInstructions body_instructions = Data.cannon_body_instructions;
            // The group must be set before SetBody so the body is created with this cannon's
            // group.
            body_instructions.SetFilterGroup(group_index);
            SetBody(body_instructions, location_x, location_y);
            // The beam angle is worked out once, because the direction never changes after
            // construction.
            direction_theta = Util.GetTheta(this.direction);
        }
        
        public override void Update()
        {
            if (laser_fire_delay == 0)
            {
                Fire();
                laser_fire_delay = LASER_FIRE_DELAY;
            }
            else
            {
                laser_fire_delay--;
            }
            
        }

        private void Fire()
        {
            level.InsertionQueue.Enqueue(new LaserBeam(level, Body.GetPosition().X, Body.GetPosition().Y, direction, group_index, direction_theta));
        }

        public override void Collide(MindBender.PhysicsObject physics_object, float speed)
        {
            // This uses the global damaging speed, not the struck object's own GetDamagingSpeed as
            // Crate does.
            if (physics_object is Destructable && speed > Constants.DAMAGING_SPEED)
            {
                (physics_object as Destructable).ApplyDamage(LASER_COLLISION_DAMAGE);
            }
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            //nothing, lasers have no back layer
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            
            Texture2D texture = Data.laser_texture;
            
            Vector2 location = Util.Convert(Body.GetPosition());
            Vector2 origin = new Vector2(texture.Width / 2f, texture.Height / 2f);

            float scaling = LASER_SIZE / texture.Width;

            // The rotation is direction times a quarter turn. For example, direction 2 rotates by
            // π.
            sprite_batch.Draw(texture, location, null, Color.White, direction * MathHelper.Pi / 2, origin, scaling, SpriteEffects.None, 0);

        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            //nothing, lasers have no front layer
        }

        /// <summary>
        /// Registers the cannon in its own block and in the block 20 units up when it faces right or
        /// left, or 20 units left otherwise, so the grid covers its whole 40-unit size.
        /// </summary>
        public override void AddtoLevelGrid()
        {
            LevelGridBlock temp = level.LevelGrid.GetBlock(Body.GetPosition());
            // A position outside the grid only skips this block, and the second registration is
            // still tried.
            if (temp != null)
            {
                temp.ContainedObjects.Add(this);
            }
            if (direction == Constants.RIGHT || direction == Constants.LEFT)
            {
                temp = level.LevelGrid.GetBlock(Body.GetPosition() - new Vec2(0, Constants.GRID_SIZE));
                if (temp != null)
                {
                    temp.ContainedObjects.Add(this);

                }
            }
            else {
                temp = level.LevelGrid.GetBlock(Body.GetPosition() - new Vec2(Constants.GRID_SIZE, 0));
                if (temp != null)
                {
                    temp.ContainedObjects.Add(this);
                }
            }
        }

        /// <summary>
        /// Converts the body position to cell coordinates and returns that cell and the three cells
        /// up and to the left of it. For example, cell (4,6) gives (4,6), (4,5), (3,6) and (3,5).
        /// Unlike AddtoLevelGrid, the direction plays no part.
        /// </summary>
        public List<Vector2> GetOccupiedGridPoints()
        {
            List<Vector2> occupied_grid_points = new List<Vector2>();
            float body_x = (float)Math.Floor(Body.GetPosition().X / Constants.GRID_SIZE);
            float body_y = (float)Math.Floor(Body.GetPosition().Y / Constants.GRID_SIZE);

            occupied_grid_points.Add(new Vector2(body_x, body_y));
            occupied_grid_points.Add(new Vector2(body_x, body_y - 1));
            occupied_grid_points.Add(new Vector2(body_x - 1, body_y));
            occupied_grid_points.Add(new Vector2(body_x - 1, body_y - 1));
            return occupied_grid_points;


        }
        public override GameObjectSource GetSource()
        {
            // Records the type index, position, association and direction, so a cannon rebuilt
            // from this source fires the same way.
            return new GameObjectSource(Constants.LASER_INDEX, Body.GetPosition(), association, direction);
        }

        public override string GetTypeInfo()
        {
            return "Laser";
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
