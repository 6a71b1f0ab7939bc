using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Collision;
using Box2DX.Common;

namespace MindBender
{
    /// <summary>
    /// The level grid is a quantized version of the level.
    /// </summary>
    public class LevelGrid
    {
        /// <summary>
        /// Default RAY count.
        /// </summary>
        public const int DEFAULT_NUM_RAYS = 20;
        /// <summary>
        /// Super super constant, float angle for making ray fans
        /// </summary>
        public const float SUPA_SCAN_THETA = 8;
		/// <summary>
		/// Angle step between the 'supa' rays.
		/// </summary>
        public const float SUPA_SCAN_DELTA_THETA = 1.5f;

        /// <summary>
        /// The grid is fixed at 40 by 30 blocks of 20 units, which covers exactly the 800 by 600
        /// area that IsInLevel accepts.
        /// </summary>
        private Level level;
        private int columns;
        private int rows;
        private LevelGridBlock[,] grid_blocks;
        private int num_rays;

        /// <summary>
        /// Constructs a new level grid.
        /// </summary>
        public LevelGrid(Level level)
        {
            // Every block must exist before ConnectBlocks runs, since it looks up all eight
            // neighbours of each block.
            this.level = level;
            columns = Constants.DWIDTH;
            rows = Constants.DHEIGHT;
            grid_blocks = new LevelGridBlock[columns, rows];
            for (int x = 0; x < columns; x++)
                for (int y = 0; y < rows; y++)
                {
                    grid_blocks[x, y] = new LevelGridBlock(this, x, y);
                }
            // Connection happens once here; calling ConnectBlocks again would add every neighbour
            // a second time, because the lists are only appended to.
            ConnectBlocks();
            num_rays = DEFAULT_NUM_RAYS;
        }

        /// <summary>
        /// Connects all the blocks.
        /// </summary>
        public void ConnectBlocks()
        {
            for (int x = 0; x < columns; x++)
                for (int y = 0; y < rows; y++)
                {
                    // Each block links to up to eight neighbours, including diagonals. Corner
                    // blocks get 3 and edge blocks get 5 because IsInGrid drops the cells outside
                    // the grid.
                    for (int i = x - 1; i <= x + 1; i++)
                        for (int j = y - 1; j <= y + 1; j++)
                            if (IsInGrid(i, j))
                            {
                                // This skips the block itself so it never becomes its own
                                // neighbour.
                                if (i != x || j != y)
                                {
                                    grid_blocks[x, y].ConnectedBlocks.Add(new LevelGridPath(grid_blocks[i, j], grid_blocks[x, y].Distance(grid_blocks[i, j])));
                                    grid_blocks[x, y].AddNeighbor(grid_blocks[i, j]);
                                }
                            }

                }
        }

        /// <summary>
        /// Clears all blocks.
        /// </summary>
        public void ClearAll()
        {
            for (int x = 0; x < columns; x++)
                for (int y = 0; y < rows; y++)
                {
                    // Blocks are reset before objects re-register themselves, so no object is left
                    // in a block it has moved out of.
                    grid_blocks[x, y].Reset();
                }
        }

        /// <summary>
        /// Updates all the blocks.
        /// </summary>
        public void Update()
        {
            // Clears all blocks.
            ClearAll();

            // Updates the blocks to see which physics objects are inside.
            foreach (GameObject obj in level.GameObjects)
            {
                // Only physics objects take up grid blocks; other game objects are never seen by
                // Scan.
                if (obj is PhysicsObject)
                    ((PhysicsObject)obj).AddtoLevelGrid();
            }
        }

        /// <summary>
        /// Check where the (x,y) index is within the list.
        /// </summary>
        public bool IsInGrid(int x, int y)
        {
            return (x >= 0 && x < columns) && (y >= 0 && y < rows);
        }

        /// <summary>
        /// Check where the x, y are within the level.
        /// </summary>
        public bool IsInLevel(float x, float y)
        {
            // The 800 by 600 bound matches 40 columns and 30 rows at 20 units per block. The upper
            // edge is exclusive, so 800 or 600 counts as outside.
            return (x >= 0f && x < Constants.LEVEL_WIDTH) && (y >= 0f && y < Constants.LEVEL_HEIGHT);
        }

        /// <summary>
        /// Check where the position is within the level.
        /// </summary>
        public bool IsInLevel(Vec2 position)
        {
            return IsInLevel(position.X, position.Y);
        }

        /// <summary>
        /// Gets a particular block of index (x,y)
        /// </summary>
        public LevelGridBlock GetBlockFromIndex(int x, int y)
        {
            if (IsInGrid(x, y))
                return grid_blocks[x, y];
            return null;
        }

        /// <summary>
        /// Gets the particular block indexed by x and y positions.
        /// </summary>
        public LevelGridBlock GetBlock(float x, float y)
        {
            // Floor keeps negative positions out of block 0. For example, x = -5 gives -1, which
            // IsInGrid rejects, while (int) truncation alone would give 0. A position of (45, 130)
            // maps to block (2, 6).
            return GetBlockFromIndex((int)System.Math.Floor(x / Constants.GRID_SIZE), (int)System.Math.Floor(y / Constants.GRID_SIZE));
        }

        /// <summary>
        /// Gets the particular block indexed by a position.
        /// </summary>
        public LevelGridBlock GetBlock(Box2DX.Common.Vec2 location)
        {
            return GetBlock(location.X, location.Y);
        }

        /// <summary>
        /// Gets all the physics objects within the radius of a particular GameObject.
        /// </summary>
        public List<PhysicsObject> Scan(Vec2 location, float direction, float radius, float theta_span)
        {
            // An empty list comes back when the location is off the grid.
            List<PhysicsObject> scanned_objects = new List<PhysicsObject>();

            LevelGridBlock scan_block = GetBlock(location);
            if (scan_block != null)
            {
                // Every Seen flag is cleared at the start of each scan, so a block seen by an
                // earlier scan can still be collected here.
                for (int i = 0; i < columns; i++)
                    for (int j = 0; j < rows; j++)
                    {
                        grid_blocks[i, j].Seen = false;
                    }

                // The outer rays are spaced every 10 degrees, while the 'supa' rays near the
                // facing direction are spaced every 1.5 degrees.
                float delta_theta = 10;
                // This is the number of 20-unit steps a ray may take. For example, the enemy sight
                // radius of 800 allows 40 steps; the loop runs while dist <= max_blocks, so up to
                // 41 blocks are visited.
                int max_blocks = (int)System.Math.Ceiling(radius / Constants.GRID_SIZE);

                // Add the objects in the block into the list.
                scan_block.Seen = true;
                // The block the scanner stands in is always collected and never tests for vision
                // blocking.
                foreach (PhysicsObject obj in scan_block.ContainedObjects)
                {
                    scanned_objects.Add(obj);
                }

                // Scans outwards in rays for blocks.
		        float theta;
		        Vec2 scanned_location;
		        int dist;
		        LevelGridBlock scanned_block;
		        bool is_blocked;

		        // Scans the 'supa' rays first
		        for (theta = direction; theta <= direction + SUPA_SCAN_THETA; theta += SUPA_SCAN_DELTA_THETA)
		        {
			        // Gets the vector and location to scan.
			        Vec2 delta = Util.GetVec(Constants.GRID_SIZE, theta);
			        // The first sample lies one block length (20 units) along the ray, so the ray
			        // starts just past the scanner.
			        scanned_location = location + delta;
			
			        // Traverses outwards from the scanned_object.
			        dist = 0;
                    scanned_block = GetBlock(scanned_location);
			        is_blocked = false;
			        // A ray stops at the first blocking block, after its objects have already been
			        // added. This means an object sharing the blocking block is still seen.
			        while (!is_blocked && dist <= max_blocks && scanned_block != null)
			        {
				        // Adds all the objects in the block into the list.
				        if (!scanned_block.Seen)
				        {
					        foreach (PhysicsObject obj in scanned_block.ContainedObjects)
					        {
						        scanned_objects.Add(obj);
					        }
					        scanned_block.Seen = true;
					        // Only the clockwise rays mark blocks as Searched. The
					        // counter-clockwise loops below set only Seen.
					        scanned_block.Searched = true;
				        }
			
				        // Checks if the block blocks vision
				        // (Doesn't block if block is of the monster).
				        if (scan_block != scanned_block)
				        {
					        is_blocked = scanned_block.BlocksVision();
				        }

				        // Goes to next block.
				        scanned_location += delta;
				        scanned_block = GetBlock(scanned_location);
				
				        dist++;
			        }
		        }

		        // Scans the other rays clockwise.
		        for (theta = direction + SUPA_SCAN_THETA; theta <= direction + theta_span; theta += delta_theta)
		        {
			        // Gets the vector and location to scan.
			        Vec2 delta = Util.GetVec(Constants.GRID_SIZE, theta);
			        scanned_location = location + delta;
			
			        // Traverses outwards from the scanned_object.
			        dist = 0;
                    scanned_block = GetBlock(scanned_location);
			        is_blocked = false;
			        while (!is_blocked && dist <= max_blocks && scanned_block != null)
			        {
				        // Adds all the objects in the block into the list.
				        if (!scanned_block.Seen)
				        {
					        foreach (PhysicsObject obj in scanned_block.ContainedObjects)
					        {
						        scanned_objects.Add(obj);
					        }
					        scanned_block.Seen = true;
					        scanned_block.Searched = true;
				        }
			
				        // Checks if the block blocks vision.
				        // (Doesn't block if block is of the monster).
				        if (scan_block != scanned_block)
				        {
					        is_blocked = scanned_block.BlocksVision();
				        }

				        // Goes to next block.
				        scanned_location += delta;
				        scanned_block = GetBlock(scanned_location);
				
				        dist++;
			        }
		        }

		        // Scans the 'supa' rays now counter clockwise.
		        for (theta = direction; theta >= direction - SUPA_SCAN_THETA; theta -= SUPA_SCAN_DELTA_THETA)
		        {
			        // Gets the vector and location to scan.
			        Vec2 delta = Util.GetVec(Constants.GRID_SIZE, theta);
			        scanned_location = location + delta;
			
			        // Traverses outwards from the scanned_object.
			        dist = 0;
                    scanned_block = GetBlock(scanned_location);
			        is_blocked = false;
			        while (!is_blocked && dist <= max_blocks && scanned_block != null)
			        {
				        // Adds all the objects in the block into the list.
				        if (!scanned_block.Seen)
				        {
					        foreach (PhysicsObject obj in scanned_block.ContainedObjects)
					        {
						        scanned_objects.Add(obj);
					        }
					        scanned_block.Seen = true;
				        }
			
				        // Checks if the block blocks vision.
				        // (Doesn't block if block is of the monster).
				        if (scan_block != scanned_block)
				        {
					        is_blocked = scanned_block.BlocksVision();
				        }

				        // Goes to next block.
				        scanned_location += delta;
                        scanned_block = GetBlock(scanned_location);
				
				        dist++;
			        }
		        }

		        // Scans the other rays counter clockwise.
		        for (theta = direction - SUPA_SCAN_THETA; theta >= direction - theta_span; theta -= delta_theta)
		        {
			        // Gets the vector and location to scan.
			        Vec2 delta = Util.GetVec(Constants.GRID_SIZE, theta);
			        scanned_location = location + delta;
			
			        // Traverses outwards from the scanned_object.
			        dist = 0;
                    scanned_block = GetBlock(scanned_location);
			        is_blocked = false;
			        while (!is_blocked && dist <= max_blocks && scanned_block != null)
			        {
				        // Adds all the objects in the block into the list.
				        if (!scanned_block.Seen)
				        {
					        foreach (PhysicsObject obj in scanned_block.ContainedObjects)
					        {
						        scanned_objects.Add(obj);
					        }
					        scanned_block.Seen = true;
				        }
			
				        // Checks if the block blocks vision
				        // (Doesn't block if block is of the monster).
				        if (scan_block != scanned_block)
				        {
					        is_blocked = scanned_block.BlocksVision();
				        }

				        // Goes to next block.
				        scanned_location += delta;
                        scanned_block = GetBlock(scanned_location);
				
				        dist++;
			        }
		        }
            }

            return scanned_objects;
        }

        /// <summary>
        /// Draws the center of all blocks for Debug.
        /// </summary>
        public void DebugDraw(SpriteBatch sprite_batch)
        {
            for (int x = 0; x < columns; x++)
                for (int y = 0; y < rows; y++)
                {
                    grid_blocks[x, y].DebugDraw(sprite_batch);
                }
        }

        /// <summary>
        /// Resets all pathfinding attributes.
        /// </summary>
        public void ResetPathfinding()
        {
            // This runs over every block of the 2D array in storage order.
            foreach (LevelGridBlock path in grid_blocks)
            {
                path.ResetPathfinding();
            }
        }

        public void ResetSearching()
        {
            foreach (LevelGridBlock block in grid_blocks)
            {
                block.Searched = false;
            }
        }

        /////////////////////////////////////////////////////////////////////////
        // ACCESSORS                                                           //
        /////////////////////////////////////////////////////////////////////////
        
        public int Columns
        {
            get { return columns; }
        }

        public int Rows
        {
            get { return rows; }
        }

        public LevelGridBlock[,] GridBlocks
        {
            get { return grid_blocks; }
        }

        public int NumRays
        {
            get { return num_rays; }
            set { num_rays = value; }
        }
    }
}
