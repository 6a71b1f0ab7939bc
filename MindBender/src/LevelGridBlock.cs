/*
 * Represents one block of the level grid. It holds the block's grid coordinates, a center point in
 * world units, the physics objects overlapping it, and lists of neighbor blocks and connecting
 * paths. Its queries decide vision blocking, passability and obstacles from the contained objects.
 * It also carries per-search pathfinding state (cost, h, prev, visited, in_frontier) that a search
 * reads and writes through properties, with F = cost + h. Reset and ResetPathfinding clear
 * separate groups of this state, and neither touches Searched.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;
using Box2DX.Collision;

namespace MindBender
{
    public class LevelGridBlock
    {
        private LevelGrid level_grid;

        /// <summary>
        /// Block indices, not world positions; GetBlock adds offsets to them and looks the result
        /// up in level_grid.
        /// </summary>
        private int grid_x, grid_y;

        List<PhysicsObject> contained_objects;
        List<LevelGridPath> connected_blocks;

        List<LevelGridBlock> neighbors;

        bool target;
        bool seen;
        bool searched;

        public bool Searched { get { return searched; } set { searched = value; } }

        public List<PhysicsObject> ContainedObjects { get { return contained_objects; } }
        public List<LevelGridPath> ConnectedBlocks { get { return connected_blocks; } }

        public List<LevelGridBlock> Neighbors { get { return neighbors; } }

        #region Variable for Pathfinding

        private Vector2 block_center;
        
        private bool visited;
        private bool in_frontier;
        private LevelGridBlock prev;
        /// <summary>
        /// Positive infinity marks a block that no search has reached yet, which also makes its F
        /// infinite.
        /// </summary>
        private float cost = float.PositiveInfinity;
        private float h;

        #endregion

        public LevelGridBlock(LevelGrid level_grid, int x, int y)
        {
            this.level_grid = level_grid;

            this.grid_x = x;
            this.grid_y = y;
            contained_objects = new List<PhysicsObject>();
            connected_blocks = new List<LevelGridPath>();

            // The center is index * GRID_SIZE + GRID_SIZE / 2; for example, with a GRID_SIZE of
            // 40, block (2,3) is centered at (100,140).
            this.block_center = new Vector2(x * Constants.GRID_SIZE +
                Constants.GRID_SIZE / 2, y * Constants.GRID_SIZE +
                Constants.GRID_SIZE / 2);

            this.neighbors = new List<LevelGridBlock>();
        }

        public void AddNeighbor(LevelGridBlock nbor)
        {
            this.neighbors.Add(nbor);
        }

        public void Reset()
        {
            // A new list is assigned rather than clearing the old one, so a list fetched earlier
            // through ContainedObjects keeps its old contents. cost, h, prev and in_frontier are
            // left as they are.
            contained_objects = new List<PhysicsObject>();

            visited = false;
            target = false;
            seen = false;
        }

        public void ResetPathfinding()
        {
            cost = float.PositiveInfinity;
            h = 0;

            visited = false;
            in_frontier = false;
            prev = null;
        }

        public bool BlocksVision()
        {
            // Any contained object that is neither a DynamicObject nor a LaserBeam blocks vision;
            // an empty block never does.
            foreach(PhysicsObject physics_object in this.ContainedObjects)
            {
                if (!(physics_object is DynamicObject)
                    && !(physics_object is LaserBeam))
                {
                    return true;
                }
            }
            return false;
        }

        public bool Impassible()
        {
            bool impassible = false;
            foreach(PhysicsObject p_object in this.ContainedObjects)
            {
                // Once one object makes the block impassible, || short-circuits and
                // Path.isImpassible is not called for the rest. An empty block is passable.
                impassible = impassible || Path.isImpassible(p_object);
            }
            return impassible;
        }

        public float Distance(LevelGridBlock level_grid_block)
        {
            // Straight-line distance between the two block centers.
            return (this.BlockCenter - level_grid_block.BlockCenter).Length();
        }

        

        public float DirectionFromThisTo(LevelGridBlock target_block)
        {
            // Uses differences in block indices, not world positions; for example, from (2,2) to
            // (3,2) this calls Util.ATan(1, 0).
            int target_x = target_block.grid_x - this.grid_x;
            int target_y = target_block.grid_y - this.grid_y;

            return Util.ATan(target_x, target_y);
        }

        public float DirectionToThisFrom(float x, float y)
        {
            // Unlike DirectionFromThisTo, this works from a world point toward this block's
            // center.
            float target_x = this.block_center.X - x;
            float target_y = this.block_center.Y - y;
            return Util.ATan(target_x, target_y);
        }

        public LevelGridBlock GetBlock(int dx, int dy)
        {
            int target_x = this.grid_x + dx;
            int target_y = this.grid_y + dy;

            // ExplosiveBarrel.AddtoLevelGrid treats a null result as lying off the grid.
            return level_grid.GetBlockFromIndex(target_x, target_y);
        }

        public bool HasObstacle()
        {
            foreach (PhysicsObject physics_object in this.ContainedObjects)
            {
                // A narrower test than BlocksVision: only Obstacle and Crate objects count.
                if (physics_object is Obstacle || physics_object is Crate)
                {
                    return true;
                }
            }

            return false;
        }

        #region Path Finding Properties

        /// <summary>
        /// For example, a cost of 3 and an h of 5 give an F of 8.
        /// </summary>
        public float F { get { return this.h + this.cost; } }

        public float Cost { get { return cost; } set { this.cost = value; } }

        public bool In_frontier { get { return this.in_frontier; } set { this.in_frontier = value; } }

        public LevelGridBlock Prev { get { return prev; } set { this.prev = value; } }

        public float H { get { return h; } set { h = value; } }

        public bool Visited { get { return visited; } set { visited = value; } }

        public bool Target { get { return target; } set { target = value; } }

        public bool Seen { get { return seen; } set { seen = value; } }

        public Vector2 BlockCenter { get { return this.block_center; } }

        public int GridX { get { return this.grid_x; } }
        public int GridY { get { return this.grid_y; } }

        #endregion

        #region Debug

        public void DebugDraw(SpriteBatch sprite_batch)
        {
            // Each flag draws a 20x20 square on the block center in the order seen, visited,
            // target, has objects, so later squares cover earlier ones.
            if (this.seen)
            {
                sprite_batch.Draw(Data.seen_texture,
                    new Rectangle((int)this.BlockCenter.X - 10, (int)this.BlockCenter.Y - 10, 20, 20), Color.White);
            }
            if (this.visited)
            {
                sprite_batch.Draw(Data.visited_texture,
                    new Rectangle((int)this.BlockCenter.X - 10, (int)this.BlockCenter.Y - 10, 20, 20), Color.White);
            }
            if (this.target)
            {
                sprite_batch.Draw(Data.target_texture,
                    new Rectangle((int)this.BlockCenter.X - 10, (int)this.BlockCenter.Y - 10, 20, 20), Color.White);
            }
            if (this.ContainedObjects.Count > 0)
            {
                sprite_batch.Draw(Data.has_object_texture,
                    new Rectangle((int)this.BlockCenter.X - 10, (int)this.BlockCenter.Y - 10, 20, 20), Color.White);
            }

        }

        #endregion
    }
}
