// Stand-in for Box2DX (no registry serves it): the world, contacts and controllers of
// Box2DX.Dynamics, a plain rigid-body step with only the members the game calls.
using System;
using System.Collections.Generic;
using Box2DX.Common;
using Box2DX.Collision;
using Box2DX.Dynamics.Contacts;
using Box2DX.Dynamics.Controllers;

namespace Box2DX.Dynamics
{
    /// <summary>
    /// Handed to the controllers at each step; they read nothing from it.
    /// </summary>
    public struct TimeStep
    {
    }

    /// <summary>
    /// One contact as the listener sees it: Normal points from Shape1 to Shape2, Velocity is the
    /// velocity of Shape2's body less Shape1's at Position.
    /// </summary>
    public class ContactPoint
    {
        public Shape Shape1;
        public Shape Shape2;
        public Vec2 Position;
        public Vec2 Velocity;
        public Vec2 Normal;
    }

    /// <summary>
    /// Told when two shapes start touching (Add), go on touching (Persist) and part (Remove).
    /// </summary>
    public class ContactListener
    {
        public virtual void Add(ContactPoint point)
        {
        }

        public virtual void Persist(ContactPoint point)
        {
        }

        public virtual void Remove(ContactPoint point)
        {
        }
    }

    /// <summary>
    /// Holds the bodies and steps them with zero or given gravity; sleeping is not modelled.
    /// </summary>
    public class World
    {
        /// <summary>
        /// No body moves faster than this, so fast bodies can't pass through 20-unit walls in one step.
        /// </summary>
        private const float MAX_SPEED = 200f;
        private const float LINEAR_SLOP = 0.5f;

        private Vec2 gravity;
        private List<Body> bodies = new List<Body>();
        private List<Controller> controllers = new List<Controller>();
        private ContactListener listener = new ContactListener();
        private Dictionary<Tuple<Shape, Shape>, Contact> contacts = new Dictionary<Tuple<Shape, Shape>, Contact>();

        /// <summary>
        /// Bodies are stepped wherever they go, and never sleep: the bounds and do_sleep are taken
        /// and not used.
        /// </summary>
        public World(AABB world_aabb, Vec2 gravity, bool do_sleep)
        {
            this.gravity = gravity;
        }

        public Body CreateBody(BodyDef def)
        {
            Body body = new Body(this, def);
            bodies.Add(body);
            return body;
        }

        /// <summary>
        /// Takes the body out at once; it stays readable, ignores forces and touches nothing.
        /// </summary>
        public void DestroyBody(Body body)
        {
            if (body == null || body.destroyed)
                return;
            body.destroyed = true;
            bodies.Remove(body);
            List<Tuple<Shape, Shape>> gone = new List<Tuple<Shape, Shape>>();
            foreach (Tuple<Shape, Shape> key in contacts.Keys)
                if (key.Item1.body == body || key.Item2.body == body)
                    gone.Add(key);
            foreach (Tuple<Shape, Shape> key in gone)
                contacts.Remove(key);
        }

        public void SetContactListener(ContactListener listener)
        {
            this.listener = listener;
        }

        public void AddController(Controller controller)
        {
            controllers.Add(controller);
        }

        public void RemoveController(Controller controller)
        {
            controllers.Remove(controller);
        }

        /// <summary>
        /// Runs the controllers, turns the forces gathered since the last step into velocity,
        /// damps it, reports and resolves contacts, then moves the bodies.
        /// </summary>
        public void Step(float dt, int velocity_iterations, int position_iterations)
        {
            TimeStep step = new TimeStep();
            foreach (Controller controller in controllers.ToArray())
                controller.Step(step);

            foreach (Body body in bodies)
            {
                body.step_start_velocity = body.linear_velocity;
                if (!body.IsStatic())
                {
                    body.linear_velocity = body.linear_velocity + dt * (gravity + body.force * body.inv_mass);
                    body.angular_velocity += dt * body.inv_inertia * body.torque;
                    body.linear_velocity = body.linear_velocity * System.Math.Clamp(1f - dt * body.linear_damping, 0f, 1f);
                    body.angular_velocity *= System.Math.Clamp(1f - dt * body.angular_damping, 0f, 1f);
                    CapSpeed(body);
                }
                body.force = new Vec2(0, 0);
                body.torque = 0;
            }

            Dictionary<Tuple<Shape, Shape>, Contact> touching = FindContacts();
            foreach (KeyValuePair<Tuple<Shape, Shape>, Contact> pair in touching)
            {
                bool known = contacts.ContainsKey(pair.Key);
                ContactPoint point = pair.Value.GetPoint();
                if (known)
                    listener.Persist(point);
                else
                    listener.Add(point);
            }
            foreach (KeyValuePair<Tuple<Shape, Shape>, Contact> pair in contacts)
                if (!touching.ContainsKey(pair.Key) && !pair.Key.Item1.body.destroyed && !pair.Key.Item2.body.destroyed)
                    listener.Remove(pair.Value.GetPoint());
            contacts = touching;

            List<Contact> solid = new List<Contact>();
            foreach (Contact contact in contacts.Values)
                if (!contact.shape1.is_sensor && !contact.shape2.is_sensor && !contact.shape1.body.destroyed && !contact.shape2.body.destroyed)
                    solid.Add(contact);
            foreach (Contact contact in solid)
                contact.PrepareVelocity();
            for (int i = 0; i < velocity_iterations; i++)
                foreach (Contact contact in solid)
                    contact.SolveVelocity();

            foreach (Body body in bodies)
            {
                if (body.IsStatic())
                    continue;
                CapSpeed(body);
                Vec2 center = body.GetWorldCenter() + body.linear_velocity * dt;
                body.angle += body.angular_velocity * dt;
                body.position = center - Vec2.Rotate(body.local_center, body.angle);
            }

            for (int i = 0; i < position_iterations; i++)
                foreach (Contact contact in solid)
                    contact.SolvePosition(LINEAR_SLOP);
        }

        private static void CapSpeed(Body body)
        {
            float speed = body.linear_velocity.Length();
            if (speed > MAX_SPEED)
                body.linear_velocity = body.linear_velocity * (MAX_SPEED / speed);
        }

        /// <summary>
        /// Every pair of shapes that overlap now, at least one on a moving body, that their filters
        /// let touch.
        /// </summary>
        private Dictionary<Tuple<Shape, Shape>, Contact> FindContacts()
        {
            List<Shape> shapes = new List<Shape>();
            List<Vec2> centers = new List<Vec2>();
            List<float> radii = new List<float>();
            foreach (Body body in bodies)
            {
                foreach (Shape shape in body.shapes)
                {
                    Vec2 local_center;
                    radii.Add(shape.BoundingRadius(out local_center));
                    centers.Add(body.GetWorldPoint(local_center));
                    shapes.Add(shape);
                }
            }

            Dictionary<Tuple<Shape, Shape>, Contact> touching = new Dictionary<Tuple<Shape, Shape>, Contact>();
            for (int i = 0; i < shapes.Count; i++)
            {
                Shape a = shapes[i];
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape b = shapes[j];
                    if (a.body == b.body || (a.body.IsStatic() && b.body.IsStatic()))
                        continue;
                    float reach = radii[i] + radii[j];
                    if ((centers[i] - centers[j]).LengthSquared() > reach * reach)
                        continue;
                    if (!FilterData.ShouldCollide(a.filter, b.filter))
                        continue;
                    Vec2 normal, point;
                    float depth;
                    if (Shape.Collide(a, b, out normal, out depth, out point))
                        touching[Tuple.Create(a, b)] = new Contact(a, b, normal, point);
                }
            }
            return touching;
        }
    }
}

namespace Box2DX.Dynamics.Contacts
{
    /// <summary>
    /// Two touching shapes with the normal from shape 1 to shape 2, resolved by sequential impulses.
    /// </summary>
    internal class Contact
    {
        internal Shape shape1, shape2;
        private Vec2 normal, point;
        private float normal_mass, tangent_mass, velocity_bias, normal_impulse, tangent_impulse;

        internal Contact(Shape shape1, Shape shape2, Vec2 normal, Vec2 point)
        {
            this.shape1 = shape1;
            this.shape2 = shape2;
            this.normal = normal;
            this.point = point;
        }

        internal ContactPoint GetPoint()
        {
            return new ContactPoint
            {
                Shape1 = shape1,
                Shape2 = shape2,
                Position = point,
                Normal = normal,
                Velocity = shape2.body.GetVelocityAt(point) - shape1.body.GetVelocityAt(point)
            };
        }

        private float EffectiveMass(Vec2 direction)
        {
            Body b1 = shape1.body, b2 = shape2.body;
            float rn1 = Vec2.Cross(point - b1.GetWorldCenter(), direction);
            float rn2 = Vec2.Cross(point - b2.GetWorldCenter(), direction);
            float k = b1.inv_mass + b2.inv_mass + b1.inv_inertia * rn1 * rn1 + b2.inv_inertia * rn2 * rn2;
            return k > 0 ? 1f / k : 0;
        }

        internal void PrepareVelocity()
        {
            normal_mass = EffectiveMass(normal);
            tangent_mass = EffectiveMass(new Vec2(-normal.Y, normal.X));
            float restitution = System.Math.Max(shape1.restitution, shape2.restitution);
            // A body that rested before the step's forces pressed it in does not bounce.
            float closing = Vec2.Dot(shape2.body.step_start_velocity - shape1.body.step_start_velocity, normal);
            velocity_bias = closing < -1f ? -restitution * closing : 0;
            normal_impulse = 0;
            tangent_impulse = 0;
        }

        internal void SolveVelocity()
        {
            Body b1 = shape1.body, b2 = shape2.body;
            Vec2 r1 = point - b1.GetWorldCenter(), r2 = point - b2.GetWorldCenter();
            Vec2 tangent = new Vec2(-normal.Y, normal.X);

            Vec2 dv = b2.GetVelocityAt(point) - b1.GetVelocityAt(point);
            float lambda = -normal_mass * (Vec2.Dot(dv, normal) - velocity_bias);
            float total = System.Math.Max(normal_impulse + lambda, 0);
            lambda = total - normal_impulse;
            normal_impulse = total;
            b1.ApplyImpulse(-lambda * normal, r1);
            b2.ApplyImpulse(lambda * normal, r2);

            dv = b2.GetVelocityAt(point) - b1.GetVelocityAt(point);
            float friction = (float)System.Math.Sqrt(shape1.friction * shape2.friction);
            float limit = friction * normal_impulse;
            float lambda_t = -tangent_mass * Vec2.Dot(dv, tangent);
            float total_t = System.Math.Clamp(tangent_impulse + lambda_t, -limit, limit);
            lambda_t = total_t - tangent_impulse;
            tangent_impulse = total_t;
            b1.ApplyImpulse(-lambda_t * tangent, r1);
            b2.ApplyImpulse(lambda_t * tangent, r2);
        }

        /// <summary>
        /// Pushes the shapes apart along the normal where they still overlap, the lighter more.
        /// </summary>
        internal void SolvePosition(float slop)
        {
            Vec2 n, p;
            float overlap;
            if (!Shape.Collide(shape1, shape2, out n, out overlap, out p) || overlap <= slop)
                return;
            Body b1 = shape1.body, b2 = shape2.body;
            float total = b1.inv_mass + b2.inv_mass;
            if (total <= 0)
                return;
            Vec2 correction = n * (0.8f * (overlap - slop) / total);
            b1.position = b1.position - correction * b1.inv_mass;
            b2.position = b2.position + correction * b2.inv_mass;
        }
    }
}

namespace Box2DX.Dynamics.Controllers
{
    /// <summary>
    /// Acts on its bodies once at the start of every world step.
    /// </summary>
    public abstract class Controller
    {
        protected List<Body> bodies = new List<Body>();

        public abstract void Step(TimeStep step);

        public void AddBody(Body body)
        {
            bodies.Add(body);
        }
    }
}
