/*
 * Builds ".particle" files: the importer reads a ParticleInstructionsSource, the pass-through
 * processor keeps it, and the writer emits the colours, markers and motion values in the order the
 * runtime reader named below expects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using ContentLibrary;

namespace ContentPipeline
{
    /// <summary>
    /// Reads a particle source written by ParticleInstructionsSource.WriteBinary.
    /// </summary>
    [ContentImporter(".particle", DisplayName = "Particle Instructions Importer", DefaultProcessor = "PassThroughProcessor")]
    public class ParticleInstructionsImporter : ContentImporter<ParticleInstructionsSource>
    {
        public override ParticleInstructionsSource Import(string filename, ContentImporterContext context)
        {
            ParticleInstructionsSource particle_instructions_source = new ParticleInstructionsSource();
            particle_instructions_source.ReadBinary(filename);
            return particle_instructions_source;
        }
    }

    /// <summary>
    /// Writes what the game's ParticleInstructionsReader reads: the marker count, the colours as
    /// bytes R, G, B, A (the order ContentReader.ReadColor takes), the markers, then the motion.
    /// </summary>
    [ContentTypeWriter]
    public class ParticleInstructionsWriter : ContentTypeWriter<ParticleInstructionsSource>
    {
        protected override void Write(ContentWriter output, ParticleInstructionsSource value)
        {
            // No colour count is written, only the marker count. Every source built by the
            // authoring program has one more colour than it has markers, for example three colours
            // with two markers, or two colours with one.
            output.Write(value.ColorMarkers.Length);
            foreach (Color color in value.ColorInstructions)
            {
                // The channels are written as four separate bytes, so the order shown here is the
                // byte order in the file.
                output.Write(color.R);
                output.Write(color.G);
                output.Write(color.B);
                output.Write(color.A);
            }
            foreach (float marker in value.ColorMarkers)
            {
                output.Write(marker);
            }
            // The four motion values follow all the markers, and the min spin is written before
            // the max spin.
            output.Write(value.DeltaSize);
            output.Write(value.VelocityDampRate);
            output.Write(value.MinDeltaTheta);
            output.Write(value.MaxDeltaTheta);
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return "MindBender.ParticleInstructionsReader, MindBender";
        }
    }
}
