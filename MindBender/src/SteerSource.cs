/*
 * Represents one steering influence as an angle and a signed magnitude relative to a position. A
 * source can come from a raw type, a physics object or a path block. Repelling types divide a
 * negative weight by the squared distance, so they fade with distance, while path and target give
 * a constant pull. CombineForces adds all the vectors and rescales the sum to a requested speed.
 */
using System;
using System.Collections.Generic;


using Box2DX.Common;


namespace MindBender
{
  public class SteerSource
  {
    public const int IMPASSIBLE = 0;
    public const int OBSTRUCTION = 1;
    public const int PATH = 2;
    public const int TARGET = 3;
    public const int ENEMY = 4;
    public const int BOOST = 5;
    public const int HAZARD = 6;

    private const float IMPASSIBLE_WEIGHT = -1000;
    private const float OBSTRUCTION_WEIGHT = -1000;
    private const float PATH_WEIGHT = 10;
    private const float TARGET_WEIGHT = 10;
    private const float ENEMY_WEIGHT = -1000;
    private const float BOOST_WEIGHT = 0;
    private const float HAZARD_WEIGHT = 0;


    /// <summary>
    /// For example, an enemy at squared distance 100 gives -1000/100 = -10, equal and opposite to a
    /// path pull of 10. At zero distance the float division yields negative infinity.
    /// </summary>
    private static float getSpeed(int t, float sqr_dist, bool is_fleeing)
    {
      switch (t)
      {
        case IMPASSIBLE:
          return IMPASSIBLE_WEIGHT / sqr_dist;
        case OBSTRUCTION:
          return OBSTRUCTION_WEIGHT / sqr_dist;
        case PATH:
          return PATH_WEIGHT;
        case TARGET:
          // Fleeing flips only the target's sign, so fleeing turns attraction to the cursor into
          // repulsion.
          if (is_fleeing)
            return -TARGET_WEIGHT;
          else
            return TARGET_WEIGHT;
        case ENEMY:
          return ENEMY_WEIGHT / sqr_dist;
        case BOOST:
          return BOOST_WEIGHT;
        case HAZARD:
          return HAZARD_WEIGHT / sqr_dist;
      }
      // Any type outside 0 to 6 throws.
      throw new ArgumentException("Illegal type for t");
    }

    //Fields
    private int type;  
    private float direction;
    private float sqr_distance;
    private float speed;



    public SteerSource(int source_type, float dir, float sqr_dist, bool is_fleeing)
    {
      type = source_type;
      direction = dir;
      sqr_distance = sqr_dist;
      speed = getSpeed(type, sqr_dist, is_fleeing);
    }

    public SteerSource(PhysicsObject obj, Vec2 position, bool is_fleeing)
    {
      Vec2 delta = (obj.Body.GetPosition() - position);
      direction = Util.ATan(delta.X, delta.Y);
      sqr_distance = delta.LengthSquared();

      // The checks run in order and later matches overwrite earlier ones. Anything that matches
      // none of them stays impassible.
      type = IMPASSIBLE;

      //Setting the source type
      //Path.isObstruction() returns true if object is a crate or a barrel
      if (Path.isObstruction(obj))
        type = OBSTRUCTION;

      if (obj is Cursor)
        type = TARGET;

      if (obj is DefaultEnemy)
        type = ENEMY;

      if (obj is HealthPack)
          type = BOOST;

      if (obj is PoisonPack)
          type = HAZARD;

      speed = getSpeed(type, sqr_distance, is_fleeing);
    }


    public SteerSource(LevelGridBlock block, Vec2 position, bool is_fleeing)
    {
      // Path blocks are always attractive, aimed at the block centre.
      Vec2 delta = Util.Convert(block.BlockCenter) - position;
      direction = Util.ATan(delta.X, delta.Y);

      sqr_distance = delta.LengthSquared();
      type = PATH;
      speed = getSpeed(type, sqr_distance, is_fleeing);
    }


    /// <summary>
    /// Combines all SteerSources by adding their vectors
    /// </summary>
    /// <param name="sources">A list of SteerSource objects</param>
    /// <param name="speed">Resultant vector is normalized then multiplied by this value</param>
    /// <returns>A Vec2 representing the resultant vector</returns>
    public static Vec2 CombineForces(List<SteerSource> sources, float speed)
    {
      Vec2 resultant = new Vec2();

      foreach (SteerSource s in sources)
        resultant += Util.GetVec(s.speed, s.direction);

      // Normalizing keeps only the direction of the sum. The weights decide how sources compete,
      // not the final speed.
      resultant.Normalize();
      resultant *= speed;

      return resultant;
    }
  }

}
