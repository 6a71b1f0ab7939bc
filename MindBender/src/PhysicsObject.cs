using System;
using System.Linq;
using System.Text;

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

using ContentLibrary;

namespace MindBender
{
    public abstract class PhysicsObject : GameObject
    {

        // the body that is associated with this object

        private Body body;

        // creates the physics object in the level
        public PhysicsObject(Level level) : base(level)
        {
        }

        // sets the body from the body instructions and initializes its userdata
        public void SetBody(BodyInstructions body_instructions, float location_x, float location_y)
        {
            // The body must exist before anything reads Body; until SetBody runs, Body,
            // GetLocationInfo and AddtoLevelGrid would dereference null.
            body = body_instructions.AddToWorld(level, location_x, location_y);
            // User data points back at this object so contact handling can map a Box2D body to its
            // PhysicsObject.
            body.SetUserData(this);
        }

        // PhsyicsObject doesn't add itself to the world in the
        // constructor since it would be added and removed every time
        // a template is created
        public override void RemoveFromLevel()
        {
            // The body is destroyed at once while the object itself leaves through the deletion
            // queue, so its Body must not be touched again after this call.
            base.RemoveFromLevel();
            level.World.DestroyBody(body);
        }

        // since this game uses physics, collisions occur
        // not all objects are destructable upon collision
        // alternatively, if they are destructable, they don't
        // want to be destructed for every object (ironically,
        // obstacles are an acceptable collidee)
        public abstract void Collide(PhysicsObject physics_object, float speed);

        // property methods
        public Body Body { get { return body; } }

        // minimum speed for an object to be destructed upon collision
        public virtual float GetDamagingSpeed() { return Constants.DAMAGING_SPEED; }

        // adds the objec to a LevelGrid Space
        public virtual void AddtoLevelGrid()
        {
            // Positions outside the grid give a null block, and the object is then left out of the
            // grid.
            LevelGridBlock block = level.LevelGrid.GetBlock(Body.GetPosition());
            if (block != null)
                block.ContainedObjects.Add(this);
        }

        // returns the object's location as a string
        public override string GetLocationInfo()
        {
            // Converted from physics coordinates to a screen vector before formatting.
            return Util.Convert(Body.GetPosition()) + "";
        }

        // Gets the source of the object for the save game state
        public virtual GameObjectSource GetSource()
        { return null; }
    }
}
