/*
 * Exposes the four direction values of Constants under the name Direction.
 */
namespace MindBender
{
    public class Direction
    {
        public const int RIGHT = Constants.RIGHT;
        public const int DOWN = Constants.DOWN;
        public const int LEFT = Constants.LEFT;
        public const int UP = Constants.UP;
    }
}
