// Stand-in for Box2DX (no registry serves it): bodies of Box2DX.Dynamics, only the members the
// game and ContentLibrary call.
using System;
using System.Collections.Generic;
using Box2DX.Common;
using Box2DX.Collision;

namespace Box2DX.Dynamics
{
    public class BodyDef
    {
        public Vec2 Position;
        public float LinearDamping;
        public float AngularDamping;
        public bool FixedRotation;
    }

    /// <summary>
    /// A rigid body. One whose shapes have no density is static: forces don't move it.
    /// </summary>
    public class Body
    {
        internal World world;
        internal List<Shape> shapes = new List<Shape>();
        internal Vec2 position;
        internal float angle;
        internal Vec2 local_center;
        internal Vec2 linear_velocity;
        // The velocity before the step's forces, which is what a contact bounces back.
        internal Vec2 step_start_velocity;
        internal float angular_velocity;
        internal Vec2 force;
        internal float torque;
        internal float mass, inv_mass, inv_inertia;
        internal float linear_damping, angular_damping;
        internal bool fixed_rotation;
        internal bool destroyed;
        private object user_data;

        internal Body(World world, BodyDef def)
        {
            this.world = world;
            position = def.Position;
            linear_damping = def.LinearDamping;
            angular_damping = def.AngularDamping;
            fixed_rotation = def.FixedRotation;
        }

        public Shape CreateShape(ShapeDef def)
        {
            Shape shape = def is CircleDef ? (Shape)new CircleShape(this, (CircleDef)def) : new PolygonShape(this, (PolygonDef)def);
            shapes.Add(shape);
            return shape;
        }

        /// <summary>
        /// Mass is density times area over the shapes; the centre of mass is their centroid.
        /// </summary>
        public void SetMassFromShapes()
        {
            mass = 0;
            float inertia = 0;
            Vec2 moment = new Vec2(0, 0);
            foreach (Shape shape in shapes)
            {
                float area, shape_inertia;
                Vec2 centroid;
                shape.ComputeMass(out area, out centroid, out shape_inertia);
                mass += shape.density * area;
                moment = moment + centroid * (shape.density * area);
                inertia += shape.density * shape_inertia;
            }
            if (mass > 0)
            {
                local_center = moment * (1f / mass);
                inertia -= mass * local_center.LengthSquared();
                inv_mass = 1f / mass;
                inv_inertia = (fixed_rotation || inertia <= 0) ? 0 : 1f / inertia;
            }
            else
            {
                local_center = new Vec2(0, 0);
                inv_mass = 0;
                inv_inertia = 0;
            }
        }

        internal bool IsStatic()
        {
            return inv_mass == 0;
        }

        public Vec2 GetPosition()
        {
            return position;
        }

        public Vec2 GetWorldCenter()
        {
            return GetWorldPoint(local_center);
        }

        internal Vec2 GetWorldPoint(Vec2 local_point)
        {
            return position + Vec2.Rotate(local_point, angle);
        }

        public float GetAngle()
        {
            return angle;
        }

        public float GetMass()
        {
            return mass;
        }

        public Vec2 GetLinearVelocity()
        {
            return linear_velocity;
        }

        public void SetLinearVelocity(Vec2 velocity)
        {
            linear_velocity = velocity;
        }

        /// <summary>
        /// The velocity of the body's material at a world point.
        /// </summary>
        internal Vec2 GetVelocityAt(Vec2 point)
        {
            Vec2 r = point - GetWorldCenter();
            return linear_velocity + new Vec2(-angular_velocity * r.Y, angular_velocity * r.X);
        }

        /// <summary>
        /// Gathers a force at a world point until the next step; one off the centre of mass turns
        /// the body.
        /// </summary>
        public void ApplyForce(Vec2 force, Vec2 point)
        {
            if (destroyed || IsStatic())
                return;
            this.force = this.force + force;
            torque += Vec2.Cross(point - GetWorldCenter(), force);
        }

        internal void ApplyImpulse(Vec2 impulse, Vec2 r)
        {
            linear_velocity = linear_velocity + impulse * inv_mass;
            angular_velocity += inv_inertia * Vec2.Cross(r, impulse);
        }

        public object GetUserData()
        {
            return user_data;
        }

        public void SetUserData(object data)
        {
            user_data = data;
        }
    }
}
