/*
 * Four drawing passes for an object: back layer, main, front layer, additive.
 */
namespace MindBender
{
    using Microsoft.Xna.Framework.Graphics;

    public interface Drawable
    {
        void DrawBackLayer(SpriteBatch spriteBatch);
        void Draw(SpriteBatch spriteBatch);
        void DrawFrontLayer(SpriteBatch spriteBatch);
        void DrawAdditive(SpriteBatch spriteBatch);
    }
}
