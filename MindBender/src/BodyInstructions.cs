using System;
using System.Collections.Generic;
using System.Linq;
using Box2DX;
using Box2DX.Common;
using Box2DX.Collision;
using Box2DX.Dynamics;
using ContentLibrary;

namespace MindBender
{
    /// <summary>
    /// Container class so we can store the instructions for a body's fixture, then either serialize to disk
    /// or spawn a new one with the same properties.
    /// </summary>
    public class BodyInstructions
    {
        /// <summary>
        /// We store the various circle definition in the order they were originally added to the body.
        /// </summary>
        List<CircleDef> circle_defs;
        List<PolygonDef> polygon_defs;
        float linear_damping;
        float angular_damping;
        bool fixed_rotation;
        
        /// <summary>
        /// This constructor is used when the body in question is intended to be serialized
        /// </summary>
        public BodyInstructions(float linear_damping, float angular_damping, bool fixed_rotation)
        {
            circle_defs = new List<CircleDef>();
            polygon_defs = new List<PolygonDef>();
            this.linear_damping = linear_damping;
            this.angular_damping = angular_damping;
            this.fixed_rotation = fixed_rotation;
        }

        /// <summary>
        /// This constructor is used when the body in question has already been created, and we just need
        /// to store its properties for some future replication
        /// </summary>
        public BodyInstructions()
        {
            circle_defs = new List<CircleDef>();
            polygon_defs = new List<PolygonDef>();
        }

        public void AddCircleDef(CircleDef circle_def)
        {
            circle_defs.Add(circle_def);
        }

        public void AddPolygonDef(PolygonDef polygon_def)
        {
            polygon_defs.Add(polygon_def);
        }

        /// <summary>
        /// Sets the group index of every stored shape's filter to group_index. Note: this group index is different
        /// from the filter's category.
        /// </summary>
        /// <param name="group_index"></param>
        public void SetFilterGroup(int group_index)
        {
            // This changes the stored defs in place, so it affects every body later spawned from
            // these instructions.
            foreach (CircleDef cd in circle_defs)
            {
                // The int is cast to short, so values outside the short range wrap rather than
                // failing.
                cd.Filter.GroupIndex = (short)group_index;
            }
            foreach (PolygonDef pd in polygon_defs)
            {
                pd.Filter.GroupIndex = (short)group_index;
            }
        }

        public void SetAsSensor()
        {
            foreach (CircleDef cd in circle_defs)
            {
                cd.IsSensor = true;
            }
            foreach (PolygonDef pd in polygon_defs)
            {
                pd.IsSensor = true;
            }

        }

        public void PrintProperties()
        {
            foreach (CircleDef cd in circle_defs)
            {
                Console.WriteLine("Density=" + cd.Density + " Friction=" + cd.Friction + " Restitution=" + cd.Restitution);
            }
        }

        /// <summary>
        /// The layout is circle count, circle defs, polygon count, polygon defs, then linear
        /// damping, angular damping and fixed rotation; a loader must read in exactly this order.
        /// </summary>
        public void WriteBinary(string file_path)
        {
            GameDataWriter writer = new GameDataWriter(file_path);
            //write out all the circle defs
            int num_circs = circle_defs.Count;
            // The count goes first so a reader knows how many circle defs to read back before the
            // polygon count.
            writer.Write(num_circs);
            for (int i = 0; i < num_circs; i++)
            {
                writer.Write(circle_defs[i]);
            }

            //write out all the polygon defs
            int num_polys = polygon_defs.Count;
            writer.Write(num_polys);
            for (int i = 0; i < num_polys; i++)
            {
                writer.Write(polygon_defs[i]);
            }

            writer.Write(linear_damping);
            writer.Write(angular_damping);
            writer.Write(fixed_rotation);
            writer.Close();
        }

        /// <summary>
        /// Takes the class's instructions and adds a new body to the level's world at the given location.
        /// </summary>
        public Body AddToWorld(Level level, float location_x, float location_y)
        {
            BodyDef body_def = new BodyDef();
            body_def.AngularDamping = angular_damping;
            body_def.LinearDamping = linear_damping;
            body_def.Position = new Vec2(location_x, location_y);
            body_def.FixedRotation = fixed_rotation;
            // Damping and rotation lock are set on the body def before the body is created, since
            // they come from the def.
            Body body = level.World.CreateBody(body_def);

            foreach (CircleDef cd in circle_defs)
            {
                body.CreateShape(cd);
            }
            foreach (PolygonDef pd in polygon_defs)
            {
                body.CreateShape(pd);
            }
            // Mass is derived from the shapes, so this must run after every shape is created; with
            // no shapes the body gets no mass from them.
            body.SetMassFromShapes();
            // Each spawned body points back to this instance, so bodies spawned from it share one
            // set of instructions.
            body.SetUserData(this);
            return body;
        }

        public float LinearDamping
        {
            get { return linear_damping; }
            set { linear_damping = value; }
        }

        public float AngularDamping
        {
            get { return angular_damping; }
            set { angular_damping = value; }
        }

        public bool FixedRotation
        {
            get { return fixed_rotation; }
            set { fixed_rotation = value; }
        }
    }
}
