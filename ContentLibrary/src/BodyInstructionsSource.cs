/*
 * Holds the shape and motion settings for one physics body and moves them to and from a binary
 * file. Callers fill it with the Add methods, which each build a Box2DX CircleDef or PolygonDef
 * and append it, or load it with ReadBinary. WriteBinary stores the circles, then the polygons,
 * then the three body settings, and ReadBinary reads them back through GameDataReader in that same
 * order. The two lists and the three settings are the state every method shares, and the accessors
 * hand out the same list objects rather than copies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Box2DX.Collision;
using Box2DX.Common;
using ContentLibrary;

namespace ContentLibrary
{
    public class BodyInstructionsSource : Source
    {
        /// <summary>
        /// Each entry becomes one circle shape, and the list order is the order in which the shapes
        /// are written to the file.
        /// </summary>
        private List<CircleDef> circle_defs;
        private List<PolygonDef> polygon_defs;
        private float linear_damping;
        private float angular_damping;
        private bool fixed_rotation;

        /// <summary>
        /// Starts with empty lists; the damping values stay 0 and fixed_rotation stays false, which
        /// are the field defaults.
        /// </summary>
        public BodyInstructionsSource()
        {
            circle_defs = new List<CircleDef>();
            polygon_defs = new List<PolygonDef>();
        }

        /// <summary>
        /// Sets the body settings up front; shapes are still added afterwards with the Add methods.
        /// </summary>
        public BodyInstructionsSource(float linear_damping, float angular_damping, bool fixed_rotation)
        {
            circle_defs = new List<CircleDef>();
            polygon_defs = new List<PolygonDef>();
            this.linear_damping = linear_damping;
            this.angular_damping = angular_damping;
            this.fixed_rotation = fixed_rotation;
        }

        #region Binary Manipulations
        /// <summary>
        /// Appends what it reads to the current lists rather than replacing them, so reading into
        /// an instance that already has shapes, or reading twice, accumulates entries. The damping
        /// values and fixed_rotation are overwritten.
        /// </summary>
        public void ReadBinary(string file_path)
        {
            GameDataReader reader = new GameDataReader(file_path);
            try
            {
                // Layout: circle count, circles, polygon count, polygons, linear damping, angular
                // damping, fixed rotation. Nothing in the file marks where one section ends, so
                // this order must match WriteBinary exactly.
                int circle_count = reader.ReadInt32();
                for (int i = 0; i < circle_count; i++)
                {
                    AddCircleDef(reader.ReadCircleDef());
                }
                int polygon_count = reader.ReadInt32();
                for (int i = 0; i < polygon_count; i++)
                {
                    AddPolygonDef(reader.ReadPolygonDef());
                }

                linear_damping = reader.ReadSingle();
                angular_damping = reader.ReadSingle();
                fixed_rotation = reader.ReadBoolean();
            }
            finally
            {
                // The file is closed whether or not the reads succeed.
                reader.Close();
            }
        }

        /// <summary>
        /// Writes the layout that ReadBinary expects, replacing any existing file.
        /// </summary>
        public void WriteBinary(string file_path)
        {
            GameDataWriter writer = new GameDataWriter(file_path);
            // ReadBinary uses the counts written here to know how many records follow. For
            // example, 2 circles and 1 polygon write 2, two circle records, 1, then one polygon
            // record.
            int circle_size = circle_defs.Count;
            writer.Write(circle_size);
            for (int i = 0; i < circle_size; i++)
            {
                writer.Write(circle_defs[i]);
            }

            int polygon_size = polygon_defs.Count;
            writer.Write(polygon_size);
            for (int i = 0; i < polygon_size; i++)
            {
                writer.Write(polygon_defs[i]);
            }

            writer.Write(linear_damping);
            writer.Write(angular_damping);
            writer.Write(fixed_rotation);

            writer.Close();
        }
       #endregion

        #region Methods

        public void AddCircleDef(CircleDef circle_def)
        {
            circle_defs.Add(circle_def);
        }

        public void AddPolygonDef(PolygonDef polygon_def)
        {
            polygon_defs.Add(polygon_def);
        }

        /// <summary>
        /// The circle is centred at (location_x, location_y), relative to the body origin.
        /// </summary>
        public void AddCircleDef(float location_x, float location_y, float radius, float density, float friction, float restitution)
        {
            CircleDef circle_def = new CircleDef();
            circle_def.LocalPosition.X = location_x;
            circle_def.LocalPosition.Y = location_y;
            circle_def.Radius = radius;
            circle_def.Density = density;
            circle_def.Friction = friction;
            circle_def.Restitution = restitution;
            circle_defs.Add(circle_def);
        }

        /// <summary>
        /// LocalPosition is left at its default, so the circle sits on the body origin.
        /// </summary>
        public void AddCircleDef(float radius, float density, float friction, float restitution)
        {
            CircleDef circle_def = new CircleDef();
            circle_def.Radius = radius;
            circle_def.Density = density;
            circle_def.Friction = friction;
            circle_def.Restitution = restitution;
            circle_defs.Add(circle_def);
        }

        /// <summary>
        /// SetAsBox builds a rectangle twice the half sizes, centred at (location_x, location_y)
        /// and rotated by turn. For example, half_width 1 and half_height 0.5 give a 2 by 1 box.
        /// turn is passed to Box2DX unchanged, with no degree conversion from Util.
        /// </summary>
        public void AddBoxDef(float location_x, float location_y, float turn, float half_width, float half_height, float density, float friction, float restitution)
        {
            PolygonDef polygon_def = new PolygonDef();
            polygon_def.SetAsBox(half_width, half_height, new Vec2(location_x, location_y), turn);
            polygon_def.Density = density;
            polygon_def.Friction = friction;
            polygon_def.Restitution = restitution;
            polygon_defs.Add(polygon_def);

        }

        /// <summary>
        /// Builds a box centred on the body origin with no rotation.
        /// </summary>
        public void AddBoxDef(float half_width, float half_height, float density, float friction, float restitution)
        {
            PolygonDef polygon_def = new PolygonDef();
            polygon_def.SetAsBox(half_width, half_height);
            polygon_def.Density = density;
            polygon_def.Friction = friction;
            polygon_def.Restitution = restitution;
            polygon_defs.Add(polygon_def);

        }

        /// <summary>
        /// Works like the centred AddBoxDef but flags the shape as a sensor. IsSensor is not among
        /// the values GameDataWriter stores for a polygon.
        /// </summary>
        public void AddSensorBoxDef(float half_width, float half_height, float density, float friction, float restitution)
        {
            PolygonDef polygon_def = new PolygonDef();
            polygon_def.SetAsBox(half_width, half_height);
            polygon_def.Density = density;
            polygon_def.Friction = friction;
            polygon_def.Restitution = restitution;
            polygon_def.IsSensor = true;
            polygon_defs.Add(polygon_def);

        }

        /// <summary>
        /// Shifts every vertex by the location and converts it from an XNA Vector2 to a Box2DX
        /// Vec2. For example, vertex (1, 0) with location (2, 3) is stored as (3, 3).
        /// vertices.Length must fit the PolygonDef.Vertices array, or the loop throws.
        /// </summary>
        public void AddPolygonDef(float location_x, float location_y, Vector2[] vertices, float density, float friction, float restitution)
        {
            PolygonDef polygon_def = new PolygonDef();
            polygon_def.VertexCount = vertices.Length;
            for (int i = 0; i < vertices.Length; i++)
            {
                polygon_def.Vertices[i] = Util.Convert(vertices[i] + new Vector2(location_x, location_y));
            }
            polygon_def.Density = density;
            polygon_def.Friction = friction;
            polygon_def.Restitution = restitution;
            polygon_defs.Add(polygon_def);

        }
        #endregion

        #region Accessors
        /// <summary>
        /// Returns the live list, so items added through it are written by WriteBinary. The setter
        /// replaces the list outright, and a null list makes the Add methods and WriteBinary throw.
        /// </summary>
        public List<CircleDef> CircleDefs
        {
            get
            {
                return circle_defs;
            }
            set
            {
                circle_defs = value;
            }
        }

        public List<PolygonDef> PolygonDefs
        {
            get
            {
                return polygon_defs;
            }
            set
            {
                polygon_defs = value;
            }
        }

        public float LinearDamping
        {
            get
            {
                return linear_damping;
            }
            set
            {
                linear_damping = value;
            }
        }

        public float AngularDamping
        {
            get
            {
                return angular_damping;
            }
            set
            {
                angular_damping = value;
            }
        }

        public bool FixedRotation
        {
            get
            {
                return fixed_rotation;
            }
            set
            {
                fixed_rotation = value;
            }
        }
        #endregion
    }
}
