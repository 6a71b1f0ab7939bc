/*
 * Builds a BodyInstructions from compiled content. It reads a count of circle shapes and then each
 * circle's position, radius and material values. It then reads a count of polygon shapes, with
 * their vertices and material values, and finally the body-wide damping and rotation settings.
 * Every read takes the next value from the stream, so moving or dropping any read shifts every
 * value after it.
 */
using System;
using System.Text;
using Box2DX.Collision;
using Box2DX.Common;
using Microsoft.Xna.Framework.Content;

namespace MindBender
{
    public class BodyInstructionsReader : ContentTypeReader<BodyInstructions>
    {

        /// <summary>
        /// existingInstance is ignored, and a fresh object is returned on every load.
        /// </summary>
        protected override BodyInstructions Read(ContentReader input, BodyInstructions existingInstance)
        {
            BodyInstructions result = new BodyInstructions();
            int num_of_circle_defs = input.ReadInt32();

            for (int i = 0; i < num_of_circle_defs; i++)
            {
                CircleDef circle_def = new CircleDef();
                // The stored Vector2 is turned into a Box2D Vec2 before it is assigned to the
                // shape.
                circle_def.LocalPosition = Util.Convert(input.ReadVector2());
                circle_def.Radius = input.ReadSingle();
                circle_def.Density = input.ReadSingle();
                circle_def.Friction = input.ReadSingle();
                circle_def.Restitution = input.ReadSingle();
                result.AddCircleDef(circle_def);
            }

            int num_of_polygon_defs = input.ReadInt32();

            for (int i = 0; i < num_of_polygon_defs; i++)
            {
                PolygonDef polygon_def = new PolygonDef();
                // The vertex count is read before any vertex because it sets how many Vector2
                // values follow for this polygon.
                polygon_def.VertexCount = input.ReadInt32();
                for (int j = 0; j < polygon_def.VertexCount; j++)
                {
                    polygon_def.Vertices[j] = Util.Convert(input.ReadVector2());
                }
                polygon_def.Density = input.ReadSingle();
                polygon_def.Friction = input.ReadSingle();
                polygon_def.Restitution = input.ReadSingle();
                result.AddPolygonDef(polygon_def);
            }

            // These three values apply to the whole body, so they come after both shape lists.
            result.LinearDamping = input.ReadSingle();
            result.AngularDamping = input.ReadSingle();
            result.FixedRotation = input.ReadBoolean();

            return result;
        }
    }
}
