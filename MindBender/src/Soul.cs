/*
 * A pickup that draws nothing itself and relies on a SoulFlamming effect, queued on its first
 * update at the soul's position then. When the cursor touches it, the cursor gains 100 Hp and 100
 * Pp, dialog 9 spawns and the level countdown becomes 10. The soul then removes itself and its
 * flame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Box2DX.Collision;
using Box2DX.Dynamics;
using Box2DX.Common;

using ContentLibrary;

namespace MindBender
{
    //id 3
    public class Soul : PhysicsObject
    {
        private bool removed;
        private SoulFlamming soul_flamming;
        
        public Soul(Level level, float location_x, float location_y) :
            base(level)
        {
            SetBody(Data.first_boss_body_instructions, location_x, location_y);
            soul_flamming = null;
        }

        public override void Update()
        {
            // The null check creates the effect only once, and the effect stays where the soul was
            // on that update.
            if (soul_flamming == null)
            {
                soul_flamming = new SoulFlamming(level, Util.Convert(Body.GetPosition()));
                level.InsertionQueue.Enqueue(soul_flamming);
            }
        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
            if (physics_object is Cursor && !removed)
            {
                ((Cursor)physics_object).Hp += 100;
                ((Cursor)physics_object).Pp += 100;
                level.SpawnDialog(9);
                level.LevelCountDown = 10;
                this.RemoveFromLevel();
                // Stops the reward from being granted again if the cursor collides again.
                removed = true;
            }
        }

        public override void RemoveFromLevel()
        {
            base.RemoveFromLevel();
            // The flame is still null if removal happens before the first Update.
            if (soul_flamming != null)
                soul_flamming.RemoveFromLevel();
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {

        }

        public override GameObjectSource GetSource()
        {
            return new GameObjectSource(Constants.SOUL_INDEX, Body.GetPosition());
        }

        public override string GetTypeInfo()
        {
            return "Soul";
        }
    }
}
