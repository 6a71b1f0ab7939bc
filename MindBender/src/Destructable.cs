/*
 * Lets collision code damage any object through one call.
 */
using Microsoft.Xna.Framework;
using ContentLibrary;

namespace MindBender
{
    public interface Destructable
    {
        void ApplyDamage(float damage);
    }
}
