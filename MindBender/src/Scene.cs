/*
 * Abstract base requiring every scene to supply a per-frame Update and a Draw given a SpriteBatch.
 */
using Microsoft.Xna.Framework;

namespace MindBender
{
    public abstract class Scene
    {
        public abstract void Update();
        public abstract void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch);

        public Scene()
        {
        }
    }
}
