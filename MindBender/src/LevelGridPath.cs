/*
 * Holds a destination grid block together with a distance value; the constructor fixes both, and
 * they are exposed only through getters.
 */
using Microsoft.Xna.Framework;
using Box2DX.Common;

namespace MindBender
{
    public class LevelGridPath
    {
        private LevelGridBlock destination_block;
        private float distance;

        public LevelGridPath(LevelGridBlock destination_block, float distance)
        {
            this.destination_block = destination_block;
            this.distance = distance;
        }

        public LevelGridBlock Destination { get { return destination_block; } }
        public float Distance { get { return distance; } }
    }
}
