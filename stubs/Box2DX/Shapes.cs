// Stand-in for Box2DX (no registry serves it): shape definitions and shapes of Box2DX.Collision,
// with the plain circle and convex polygon collision tests the stand-in world uses.
using System;
using Box2DX.Common;
using Box2DX.Dynamics;

namespace Box2DX.Collision
{
    /// <summary>
    /// An axis-aligned box.
    /// </summary>
    public struct AABB
    {
        public Vec2 LowerBound;
        public Vec2 UpperBound;
    }

    /// <summary>
    /// Decides which shapes may touch: a shared non-zero group collides only when it is positive,
    /// any other pair collides.
    /// </summary>
    public struct FilterData
    {
        public short GroupIndex;

        internal static bool ShouldCollide(FilterData a, FilterData b)
        {
            if (a.GroupIndex == b.GroupIndex && a.GroupIndex != 0)
                return a.GroupIndex > 0;
            return true;
        }
    }

    public abstract class ShapeDef
    {
        public float Density;
        public float Friction = 0.2f;
        public float Restitution;
        public bool IsSensor;
        public FilterData Filter;
    }

    public class CircleDef : ShapeDef
    {
        public Vec2 LocalPosition;
        public float Radius = 1;
    }

    public class PolygonDef : ShapeDef
    {
        internal const int MAX_VERTICES = 8;
        public int VertexCount;
        public Vec2[] Vertices = new Vec2[MAX_VERTICES];

        public void SetAsBox(float hx, float hy)
        {
            SetAsBox(hx, hy, new Vec2(0, 0), 0);
        }

        /// <summary>
        /// A box of half-width hx and half-height hy centred on center and turned by angle radians.
        /// </summary>
        public void SetAsBox(float hx, float hy, Vec2 center, float angle)
        {
            VertexCount = 4;
            Vertices[0] = center + Vec2.Rotate(new Vec2(-hx, -hy), angle);
            Vertices[1] = center + Vec2.Rotate(new Vec2(hx, -hy), angle);
            Vertices[2] = center + Vec2.Rotate(new Vec2(hx, hy), angle);
            Vertices[3] = center + Vec2.Rotate(new Vec2(-hx, hy), angle);
        }
    }

    /// <summary>
    /// A shape fixed to a body, copied from its definition when it is created.
    /// </summary>
    public abstract class Shape
    {
        internal Body body;
        internal float density;
        internal float friction;
        internal float restitution;
        internal bool is_sensor;
        internal FilterData filter;

        internal Shape(Body body, ShapeDef def)
        {
            this.body = body;
            density = def.Density;
            friction = def.Friction;
            restitution = def.Restitution;
            is_sensor = def.IsSensor;
            filter = def.Filter;
        }

        public Body GetBody()
        {
            return body;
        }

        /// <summary>
        /// Area, centroid (local) and second moment about the local origin, for unit density.
        /// </summary>
        internal abstract void ComputeMass(out float area, out Vec2 centroid, out float inertia);

        /// <summary>
        /// The radius of a circle about the shape's local centre that holds the whole shape.
        /// </summary>
        internal abstract float BoundingRadius(out Vec2 local_center);

        /// <summary>
        /// Tests two shapes at their bodies' current places. On a hit, normal points from a to b,
        /// depth is how far they overlap and point lies between them.
        /// </summary>
        internal static bool Collide(Shape a, Shape b, out Vec2 normal, out float depth, out Vec2 point)
        {
            if (a is CircleShape && b is CircleShape)
                return CollideCircles((CircleShape)a, (CircleShape)b, out normal, out depth, out point);
            if (a is PolygonShape && b is CircleShape)
                return CollidePolygonCircle((PolygonShape)a, (CircleShape)b, out normal, out depth, out point);
            if (a is CircleShape && b is PolygonShape)
            {
                bool hit = CollidePolygonCircle((PolygonShape)b, (CircleShape)a, out normal, out depth, out point);
                normal = -normal;
                return hit;
            }
            return CollidePolygons((PolygonShape)a, (PolygonShape)b, out normal, out depth, out point);
        }

        private static bool CollideCircles(CircleShape a, CircleShape b, out Vec2 normal, out float depth, out Vec2 point)
        {
            Vec2 ca = a.WorldCenter(), cb = b.WorldCenter();
            Vec2 d = cb - ca;
            float distance = d.Normalize();
            normal = distance > 0 ? d : new Vec2(1, 0);
            depth = a.radius + b.radius - distance;
            point = ca + normal * (a.radius - depth * 0.5f);
            return depth > 0;
        }

        private static bool CollidePolygonCircle(PolygonShape a, CircleShape b, out Vec2 normal, out float depth, out Vec2 point)
        {
            Vec2[] v = a.WorldVertices();
            Vec2 c = b.WorldCenter();
            normal = new Vec2(1, 0);
            point = c;
            depth = 0;
            // The face the centre lies farthest outside of.
            float max_separation = float.MinValue;
            int face = 0;
            for (int i = 0; i < v.Length; i++)
            {
                float s = Vec2.Dot(c - v[i], FaceNormal(v, i));
                if (s > b.radius)
                    return false;
                if (s > max_separation)
                {
                    max_separation = s;
                    face = i;
                }
            }
            if (max_separation <= 0)
            {
                normal = FaceNormal(v, face);
                depth = b.radius - max_separation;
                point = c - normal * (max_separation + depth * 0.5f);
                return true;
            }
            // The centre is outside: the nearest point of the face it lies beyond.
            Vec2 v1 = v[face], v2 = v[(face + 1) % v.Length];
            Vec2 edge = v2 - v1;
            float t = System.Math.Clamp(Vec2.Dot(c - v1, edge) / edge.LengthSquared(), 0f, 1f);
            Vec2 closest = v1 + edge * t;
            Vec2 d = c - closest;
            float distance = d.Normalize();
            if (distance > b.radius)
                return false;
            normal = distance > 0 ? d : FaceNormal(v, face);
            depth = b.radius - distance;
            point = closest;
            return true;
        }

        private static bool CollidePolygons(PolygonShape a, PolygonShape b, out Vec2 normal, out float depth, out Vec2 point)
        {
            Vec2[] va = a.WorldVertices(), vb = b.WorldVertices();
            normal = new Vec2(1, 0);
            point = new Vec2(0, 0);
            depth = 0;
            float best = float.MinValue;
            Vec2[] reference = va, incident = vb;
            int reference_face = 0;
            bool flip = false;
            for (int side = 0; side < 2; side++)
            {
                Vec2[] r = side == 0 ? va : vb, o = side == 0 ? vb : va;
                for (int i = 0; i < r.Length; i++)
                {
                    Vec2 n = FaceNormal(r, i);
                    float s = float.MaxValue;
                    foreach (Vec2 p in o)
                        s = System.Math.Min(s, Vec2.Dot(p - r[i], n));
                    if (s > 0)
                        return false;
                    // Prefer the first polygon's faces when both give the same separation.
                    if (s > best + 0.001f)
                    {
                        best = s;
                        normal = n;
                        reference = r;
                        incident = o;
                        reference_face = i;
                        flip = side == 1;
                    }
                }
            }
            depth = -best;
            // The incident edge is the face of the other polygon that most opposes the normal.
            int incident_face = 0;
            for (int i = 1; i < incident.Length; i++)
                if (Vec2.Dot(FaceNormal(incident, i), normal) < Vec2.Dot(FaceNormal(incident, incident_face), normal))
                    incident_face = i;
            // Clip it to the reference face's span; the contact point is the middle of the clipped
            // ends that reach past the face.
            Vec2 face_start = reference[reference_face];
            Vec2 tangent = reference[(reference_face + 1) % reference.Length] - face_start;
            float face_length = tangent.Normalize();
            Vec2 e1 = incident[incident_face], e2 = incident[(incident_face + 1) % incident.Length];
            float t1 = Vec2.Dot(e1 - face_start, tangent), t2 = Vec2.Dot(e2 - face_start, tangent);
            Vec2 c1 = e1, c2 = e2;
            if (t1 != t2)
            {
                c1 = e1 + (e2 - e1) * System.Math.Clamp((System.Math.Clamp(t1, 0, face_length) - t1) / (t2 - t1), 0f, 1f);
                c2 = e1 + (e2 - e1) * System.Math.Clamp((System.Math.Clamp(t2, 0, face_length) - t1) / (t2 - t1), 0f, 1f);
            }
            Vec2 sum = new Vec2(0, 0);
            int count = 0;
            foreach (Vec2 p in new Vec2[] { c1, c2 })
            {
                if (Vec2.Dot(p - face_start, normal) <= 0.01f)
                {
                    sum = sum + p;
                    count++;
                }
            }
            point = count > 0 ? sum * (1f / count) : (c1 + c2) * 0.5f;
            if (flip)
                normal = -normal;
            return true;
        }

        private static Vec2 FaceNormal(Vec2[] v, int i)
        {
            Vec2 edge = v[(i + 1) % v.Length] - v[i];
            Vec2 n = new Vec2(edge.Y, -edge.X);
            n.Normalize();
            return n;
        }
    }

    internal class CircleShape : Shape
    {
        internal Vec2 local_position;
        internal float radius;

        internal CircleShape(Body body, CircleDef def) : base(body, def)
        {
            local_position = def.LocalPosition;
            radius = def.Radius;
        }

        internal Vec2 WorldCenter()
        {
            return body.GetWorldPoint(local_position);
        }

        internal override void ComputeMass(out float area, out Vec2 centroid, out float inertia)
        {
            area = (float)System.Math.PI * radius * radius;
            centroid = local_position;
            inertia = area * (0.5f * radius * radius + local_position.LengthSquared());
        }

        internal override float BoundingRadius(out Vec2 local_center)
        {
            local_center = local_position;
            return radius;
        }
    }

    internal class PolygonShape : Shape
    {
        internal Vec2[] vertices;

        /// <summary>
        /// Vertices are kept in the winding that gives a positive area (the order SetAsBox gives),
        /// so every face normal points outward.
        /// </summary>
        internal PolygonShape(Body body, PolygonDef def) : base(body, def)
        {
            vertices = new Vec2[def.VertexCount];
            Array.Copy(def.Vertices, vertices, def.VertexCount);
            float area;
            Vec2 centroid;
            float inertia;
            ComputeMass(out area, out centroid, out inertia);
            if (area < 0)
                Array.Reverse(vertices);
        }

        internal Vec2[] WorldVertices()
        {
            Vec2[] world = new Vec2[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
                world[i] = body.GetWorldPoint(vertices[i]);
            return world;
        }

        internal override void ComputeMass(out float area, out Vec2 centroid, out float inertia)
        {
            area = 0;
            inertia = 0;
            Vec2 sum = new Vec2(0, 0);
            for (int i = 0; i < vertices.Length; i++)
            {
                Vec2 p1 = vertices[i], p2 = vertices[(i + 1) % vertices.Length];
                float cross = Vec2.Cross(p1, p2);
                area += cross * 0.5f;
                sum = sum + (p1 + p2) * (cross / 6f);
                inertia += cross * (Vec2.Dot(p1, p1) + Vec2.Dot(p1, p2) + Vec2.Dot(p2, p2)) / 12f;
            }
            centroid = area != 0 ? sum * (1f / area) : new Vec2(0, 0);
        }

        internal override float BoundingRadius(out Vec2 local_center)
        {
            float area, inertia;
            ComputeMass(out area, out local_center, out inertia);
            float radius = 0;
            foreach (Vec2 v in vertices)
                radius = System.Math.Max(radius, Vec2.Distance(v, local_center));
            return radius;
        }
    }
}
