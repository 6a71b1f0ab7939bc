/*
 * Turns a ".body" file into the compiled asset the game loads. The importer reads the file into a
 * BodyInstructionsSource, PassThroughProcessor hands that object on unchanged, and the writer
 * serialises it. The reader named by GetRuntimeReader must consume the fields in exactly the order
 * the writer emits them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Box2DX.Collision;
using ContentLibrary;

namespace ContentPipeline
{
    /// <summary>
    /// Reads a body source written by BodyInstructionsSource.WriteBinary.
    /// </summary>
    [ContentImporter(".body", DisplayName = "Body Instructions Importer", DefaultProcessor = "PassThroughProcessor")]
    public class BodyInstructionsImporter : ContentImporter<BodyInstructionsSource>
    {
        public override BodyInstructionsSource Import(string filename, ContentImporterContext context)
        {
            BodyInstructionsSource body_instructions_source = new BodyInstructionsSource();
            body_instructions_source.ReadBinary(filename);
            return body_instructions_source;
        }
    }

    /// <summary>
    /// Writes what the game's BodyInstructionsReader reads, in the source's own layout.
    /// </summary>
    [ContentTypeWriter]
    public class BodyInstructionsWriter : ContentTypeWriter<BodyInstructionsSource>
    {
        protected override void Write(ContentWriter output, BodyInstructionsSource value)
        {
            // Each list is preceded by its count so the reader knows how many entries follow: the
            // circles first, then the polygons, then the damping and rotation that apply to the
            // whole body.
            output.Write(value.CircleDefs.Count);
            foreach (CircleDef circle_def in value.CircleDefs)
            {
                // The Box2DX position is copied into an XNA Vector2 so that ContentWriter's
                // Vector2 overload writes it as two floats.
                output.Write(new Vector2(circle_def.LocalPosition.X, circle_def.LocalPosition.Y));
                output.Write(circle_def.Radius);
                output.Write(circle_def.Density);
                output.Write(circle_def.Friction);
                output.Write(circle_def.Restitution);
            }
            output.Write(value.PolygonDefs.Count);
            foreach (PolygonDef polygon_def in value.PolygonDefs)
            {
                // Only the first VertexCount entries of Vertices are written, and that count comes
                // first so the reader can size the vertex loop.
                output.Write(polygon_def.VertexCount);
                for (int i = 0; i < polygon_def.VertexCount; i++)
                {
                    output.Write(new Vector2(polygon_def.Vertices[i].X, polygon_def.Vertices[i].Y));
                }
                output.Write(polygon_def.Density);
                output.Write(polygon_def.Friction);
                output.Write(polygon_def.Restitution);
            }
            output.Write(value.LinearDamping);
            output.Write(value.AngularDamping);
            output.Write(value.FixedRotation);
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            // The string is an assembly-qualified "Type, Assembly" name; renaming the reader class
            // or the game assembly stops these assets from loading.
            return "MindBender.BodyInstructionsReader, MindBender";
        }
    }
}
