/*
 * Base for a level effect drawn at a Vector2 location, with a done flag that starts false for
 * subclasses to set when the effect ends.
 */
using Microsoft.Xna.Framework;
namespace MindBender
{
    // A Game Object
    public abstract class Effect : GameObject
    {
        // flag for object destruction
        protected bool is_done;

        protected Vector2 location;

        // default constructor
        public Effect(Level level, Vector2 location)
            : base(level)
        {
            this.location = location;
            is_done = false;
        }

        // property methods

        public bool IsDone { get { return is_done; } }

        /// <summary>
        /// Settable, so the effect can be moved after creation.
        /// </summary>
        public Vector2 Location { get { return location; } set { location = value; } }

    }
}
