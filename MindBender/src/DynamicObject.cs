/*
 * A physics object whose body is moved by Box2DX controllers. Each added controller is kept in a
 * list, given this object's body and registered with the level's world. On removal, the base
 * removal queues deletion and destroys the body, then each listed controller is taken out of the
 * world. AddController reads Body, so SetBody must run first, as CannonBall does.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Box2DX;
using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;
using Box2DX.Dynamics.Controllers;

namespace MindBender
{
    public abstract class DynamicObject : PhysicsObject
    {
        // the controllers that act on this object's body
        protected List<Controller> controllers;

        // constructor initializes the controller list
        public DynamicObject(Level level)
            : base(level)
        {
            controllers = new List<Controller>();
        }

        public void AddController(Controller controller)
        {
            controllers.Add(controller);
            controller.AddBody(Body);
            level.World.AddController(controller);
        }

        // DynamicObject maintains the references to the controllers
        public override void RemoveFromLevel()
        {
            base.RemoveFromLevel();
            // The list is not cleared, so a second removal would try to remove the same
            // controllers again.
            foreach(Controller controller in controllers)
                Level.World.RemoveController(controller);
        }

        // property methods

        public List<Controller> Controllers { get { return controllers; } }
    }
}
