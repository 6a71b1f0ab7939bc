/*
 * Snapshots one Box2D contact point: the two PhysicsObjects whose bodies touched, where they
 * touched, and the part of the contact velocity that lies along the contact normal.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MindBender
{
    /// <summary>
    /// A ContactMemory is just a 2 element tuple around two physics bodies, and the positions and velocity of contacts.
    /// </summary>
    public class ContactMemory
    {
        private PhysicsObject contact_body_1;
        private PhysicsObject contact_body_2;
        private Box2DX.Common.Vec2 contact_position;
        private Box2DX.Common.Vec2 contact_velocity;

        public ContactMemory(Box2DX.Dynamics.ContactPoint point)
        {
            // The casts assume each body's user data holds its PhysicsObject; any other kind of
            // user data makes the cast throw.
            contact_body_1 = (PhysicsObject)point.Shape1.GetBody().GetUserData();
            contact_body_2 = (PhysicsObject)point.Shape2.GetBody().GetUserData();
            contact_position = point.Position;
            // Projects the velocity onto the normal: with velocity (3, 4) and a unit normal (0,
            // 1), the stored vector is (0, 4), so sideways sliding drops out.
            contact_velocity = Box2DX.Common.Vec2.Dot(point.Velocity, point.Normal) * point.Normal;
        }

        public PhysicsObject ContactBody1
        {
            get { return contact_body_1; }
        }

        public PhysicsObject ContactBody2
        {
            get { return contact_body_2; }
        }

        public Box2DX.Common.Vec2 ContactPosition
        {
            get { return contact_position; }
        }

        public Box2DX.Common.Vec2 ContactVelocity
        {
            get { return contact_velocity;  }
        }
    }
}
