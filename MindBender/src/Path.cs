/*
 * Searches the level grid for routes and target blocks. AStar runs a best-first search whose state
 * (H, Cost, Visited, In_frontier, Prev) is stored on the LevelGridBlocks themselves, and it calls
 * level.ResetPathfinding before each return. Step costs come from what a block contains, through
 * GetCost, plus a share of the cost of corner blocks cut past on diagonal moves.
 * ClosestUnsearchedBlock and FarthestReachableBlock flood outward over passable neighbours in
 * breadth-first order, using the same Visited marks. The resulting Path is a stack whose top is
 * the next step and whose bottom is the goal.
 */
using System; 
using System.Collections.Generic;
using System.Linq;



namespace MindBender
{

  public class Path
  {
    public const float IMPASSIBLE_COST = 1000;
    public const float GATE_COST = 400;
    /// <summary>
    /// GetCost multiplies these values by Constants.GRID_SIZE. A negative value lowers a block's
    /// cost.
    /// </summary>
    public const float METALCRATE_COST = 3;
    public const float WOODCRATE_COST = 2;
    public const float EXPLOSIVE_BARREL_COST = 2;
    public const float ENEMY_COST = 0.2f;
    public const float HEALTHPACK_COST = -3;
    public const float POISONPACK_COST = 3;
    /// <summary>
    /// Fraction of a corner block's content cost that is added when a diagonal move cuts past it.
    /// </summary>
    public const float BETWEEN_DIAGONAL_WEIGHT = 0.5f;
    
    /// <summary>
    /// The top is the first block after the start, and the bottom is the goal. The start block is
    /// never pushed.
    /// </summary>
    private Stack<LevelGridBlock> block_sequence = new Stack<LevelGridBlock>();
   

    public LevelGridBlock PullFromStart()
    {
        // Stack.Pop throws on an empty stack, so callers need IsEmpty first.
        return block_sequence.Pop();
    }

    public LevelGridBlock PeekNextBlock()
    {
        return block_sequence.Peek();
    }

    public LevelGridBlock PeekTargetBlock()
    {
        // A Stack enumerates from top to bottom, so the last element is the goal pushed first.
        // Unlike Peek and Pop, this returns null when the path is empty.
        if (block_sequence.Count() == 0)
            return null;
        else
            return block_sequence.ElementAt(block_sequence.Count() - 1);
    }


    public bool IsEmpty()
    {
        return block_sequence.Count == 0;
    }

    public int Count()
    {
        return block_sequence.Count;
    }



    /// <summary>
    /// Contains the logic and weighted values for costs of each PhysicsObject. Calling this method 
    /// will initiate a best-first search for the provided input, and return the resulting path as 
    /// a Path object.
    /// </summary>
    /// <param name="level">The level where the path operates</param>
    /// <param name="start">The starting node of the path</param>
    /// <param name="goal">The end node of the path</param>
    /// <returns>A "Path" object containing a sequence of level_grid blocks to traverse,</returns>
    public static Path AStar(Level level, LevelGridBlock start, LevelGridBlock goal)
    {
      // Checked before any block state is written.
      if (goal == null || start == null)
      {
        throw new System.ArgumentException("input to A* is null!");
      }

      List<LevelGridBlock> frontier = new List<LevelGridBlock>();


      LevelGridBlock[,] blocks = level.LevelGrid.GridBlocks;
      // GetUpperBound returns the last index rather than the length, which is why both loops use
      // <=.
      int width = blocks.GetUpperBound(0);
      int height = blocks.GetUpperBound(1);

      //Calculate heuristics 
      for (int i = blocks.GetLowerBound(0); i <= width; i++)
      {
        for (int j = blocks.GetLowerBound(1); j <= height; j++)
        {
          LevelGridBlock block = blocks[i, j];
          // Every block's H is recomputed as its distance to this goal on every call.
          block.H = block.Distance(goal);
        }
      }


      //Initialize conditions
      frontier.Add(start);
      start.Cost = 0;
      start.In_frontier = true;

      // If start is the goal the loop never runs, and the Prev check below returns null unless
      // start has a Prev.
      LevelGridBlock current = start;
      //Iterate until goal found
      while (current != goal && frontier.Count > 0)
      {
        // The block with the lowest F is expanded next; F is read from LevelGridBlock.
        current = removeMinF(frontier);
        current.Visited = true;
       
        foreach (LevelGridBlock n in current.Neighbors)
        {
          // Impassible neighbours are never costed or queued, so no path enters them.
          if (!(n.Impassible()))
          {

            // A step costs the destination's contents, plus the distance moved, plus half of each
            // cut corner's contents. Passing a metal-crate corner diagonally adds 0.5 × 60 = 30,
            // and an impassible corner adds at least 10000.
            float new_cost = GetCost(n) + current.Cost + current.Distance(n);
            List<LevelGridBlock> diag = GetBetweenDiagonals(current, n, level.LevelGrid);
            foreach (LevelGridBlock d in diag)
                new_cost += BETWEEN_DIAGONAL_WEIGHT * GetCost(d);

            // In_frontier stays true after a block is removed, so an expanded block is never
            // queued again.
            if (!(n.In_frontier))
            {
              n.In_frontier = true;
              frontier.Add(n);
              n.Cost = new_cost;
              n.Prev = current;
            }
            else if (!(n.Visited) && n.Cost > new_cost)
            {
              n.Cost = new_cost;
              n.Prev = current;
            }
          }
        }
      }
      //No path was found
      if (current != goal || current.Prev == null)
      {
        level.ResetPathfinding();
        return null;
      }


      //Path construction
      Path path = new Path();
      // Following Prev back from the goal pushes earlier blocks on top, so the top ends as the
      // first step. The loop stops at the block with no Prev.
      while (current.Prev != null)
      {
        path.block_sequence.Push(current);
        current = current.Prev;
      }
      level.ResetPathfinding();
      return path;
    }


    public static LevelGridBlock ClosestUnsearchedBlock(Level level, LevelGridBlock start)
    {
        // Marking start as Searched means the start itself can never be returned.
        start.Searched = true;
        start.Visited = true;

        LevelGridBlock lgb = start;
        List<LevelGridBlock> neighbors = new List<LevelGridBlock>();
       
        LevelGridBlock[] tmp = start.Neighbors.ToArray();
        foreach(LevelGridBlock n in tmp)
        {
            if(!n.Impassible())
                neighbors.Add(n);
        }

        // The list acts as a FIFO queue. The walk stops at the first dequeued block that is
        // neither searched nor vision-blocking, or when the queue empties.
        while ((lgb.Searched || lgb.BlocksVision()) && neighbors.Count > 0)
        {
            tmp = lgb.Neighbors.ToArray();
            foreach (LevelGridBlock n in tmp)
            {
                if (!n.Visited && !n.Impassible())
                {
                    n.Visited = true;
                    neighbors.Add(n);
                }
            }
            // The front element is taken and removed, which gives breadth-first order.
            lgb = neighbors.ElementAtOrDefault(0);
            neighbors.Remove(lgb);
        }
        level.ResetPathfinding();
        // If the queue emptied first, the last block taken may still fail the test, and then null
        // is returned. This also happens when start has no passable neighbours.
        if (lgb.Searched || lgb.BlocksVision())
            return null;
        return lgb;
    }

    /// <summary>
    /// Floods every passable block reachable from start and returns the last one dequeued, which is
    /// one of the most steps away.
    /// </summary>
    public static LevelGridBlock FarthestReachableBlock(Level level, LevelGridBlock start)
    {
        start.Visited = true;
        LevelGridBlock lgb = start;
        List<LevelGridBlock> neighbors = new List<LevelGridBlock>();

        LevelGridBlock[] tmp = start.Neighbors.ToArray();
        foreach (LevelGridBlock n in tmp)
        {
            if (!n.Impassible())
                neighbors.Add(n);
        }

        while (neighbors.Count > 0)
        {
            tmp = lgb.Neighbors.ToArray();
            foreach (LevelGridBlock n in tmp)
            {
                if (!n.Visited && !n.Impassible())
                {
                    n.Visited = true;
                    neighbors.Add(n);
                }
            }
            lgb = neighbors.ElementAtOrDefault(0);
            neighbors.Remove(lgb);
        }
        level.ResetPathfinding();
        // lgb is still start only when start had no passable neighbour.
        if (lgb.Equals(start))
            return null;
        return lgb;
    }

    /// <summary>
    /// Linear scan. Because of &lt;=, ties go to the block later in the list. An empty list returns
    /// null.
    /// </summary>
    private static LevelGridBlock removeMinF(List<LevelGridBlock> blocks)
    {
      LevelGridBlock min = null;
      float min_i = float.PositiveInfinity;

      foreach (LevelGridBlock lgb in blocks)
      {
        if (lgb.F <= min_i)
        {
          min = lgb;
          min_i = lgb.F;
        }
      }
      blocks.Remove(min);
      return min;
    }

    /// <summary>
    /// Sums a cost for each contained object, so an empty block costs 0 and two crates cost twice
    /// as much.
    /// </summary>
    private static float GetCost(LevelGridBlock block)
    {
      float cost = 0;
      foreach (PhysicsObject obj in block.ContainedObjects)
      {
        // Added once for each object in an impassible block; AStar reaches this only for diagonal
        // corner blocks.
        if (block.Impassible())
          cost += 2 * 10000;
        // Every type uses its cost times the grid size. For example, a metal crate gives 60 and a
        // health pack gives -60, which makes blocks with health packs attractive.
        if (obj is MetalCrate)
          cost += METALCRATE_COST * Constants.GRID_SIZE;
        if (obj is WoodCrate)
          cost += WOODCRATE_COST * Constants.GRID_SIZE;
        if (obj is ExplosiveBarrel)
          cost += EXPLOSIVE_BARREL_COST * Constants.GRID_SIZE;
        if (obj is DefaultEnemy)
          cost += ENEMY_COST * Constants.GRID_SIZE;
        if (obj is HealthPack)
          cost += HEALTHPACK_COST * Constants.GRID_SIZE;
        if (obj is PoisonPack)
          cost += POISONPACK_COST * Constants.GRID_SIZE;
      }
      return cost;
    }


    public static bool isImpassible(PhysicsObject obj)
    {
      return (obj is Cannon) || (obj is CannonBall) || (obj is Laser) || (obj is LaserBeam)
           || (obj is Gate) || (obj is Block) || (obj is Button);
    }


    /// <summary>
    /// SteerSource uses this to classify crates and barrels as obstructions.
    /// </summary>
    public static bool isObstruction(PhysicsObject obj)
    {
      return (obj is MetalCrate) || (obj is WoodCrate) || (obj is ExplosiveBarrel);
    }

    /// <summary>
    /// Returns the blocks beside a diagonal move, skipping any outside the grid. For straight moves
    /// it returns an empty list. For example, moving from (2,3) to (3,4) gives delta (1,1) and
    /// returns (3,3) and (2,4).
    /// </summary>
    public static List<LevelGridBlock> GetBetweenDiagonals(LevelGridBlock b1, LevelGridBlock b2, LevelGrid level_grid)
    {
        List<LevelGridBlock> ret = new List<LevelGridBlock>();
        int b1_x = b1.GridX;
        int b1_y = b1.GridY;
        int b2_x = b2.GridX;
        int b2_y = b2.GridY;

        // This is b2 minus b1, so the two blocks cut past are b1 moved toward b2 along one axis.
        int delta_x = b2_x - b1_x;
        int delta_y = b2_y - b1_y;

        if (delta_x != 0 && delta_y != 0)
        {
            //movement was diagonal, add betweens
            if (level_grid.IsInGrid(b1_x + delta_x, b1_y))
            {
                ret.Add(level_grid.GridBlocks[b1_x + delta_x, b1_y]);
            }
            if (level_grid.IsInGrid(b1_x, b1_y + delta_y))
            {
                ret.Add(level_grid.GridBlocks[b1_x, b1_y + delta_y]);
            }
        }
        return ret;
    }
  }

}
