using System.Collections.Generic;
using Microsoft.Xna.Framework;
using ContentLibrary;

namespace MindBender
{
    /// <summary>
    /// Objects that block level grid cells, given as cell indices.
    /// </summary>
    public interface Obstacle
    {
        List<Vector2> GetOccupiedGridPoints();
    }
}
