/*
 * Reads particle instructions: a count n, then n+1 colors and n float markers, then four floats
 * for size change, velocity damping and the minimum and maximum rotation change. For example, n =
 * 2 reads 3 colors and 2 markers, so there is always one more color than markers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using ContentLibrary;

namespace MindBender
{
    public class ParticleInstructionsReader : ContentTypeReader<ParticleInstructions>
    {

        protected override ParticleInstructions Read(ContentReader input, ParticleInstructions existingInstance)
        {
            ParticleInstructions particle_instructions = new ParticleInstructions();

            int color_array_length = input.ReadInt32();

            // With n = 0 this reads a single color and leaves the marker array empty.
            particle_instructions.ColorInstructions = new Color[color_array_length + 1];
            particle_instructions.ColorMarkers = new float[color_array_length];

            for (int i = 0; i <= color_array_length; i++)
            {
                particle_instructions.ColorInstructions[i] = input.ReadColor();
            }
            for (int i = 0; i < color_array_length; i++)
            {
                particle_instructions.ColorMarkers[i] = input.ReadSingle();
            }

            // These four values are read in a fixed order that must match how the content was
            // written.
            particle_instructions.DeltaSize = input.ReadSingle();
            particle_instructions.VelocityDampRate = input.ReadSingle();
            particle_instructions.MinDeltaTheta = input.ReadSingle();
            particle_instructions.MaxDeltaTheta = input.ReadSingle();

            return particle_instructions;
        }
    }
}
