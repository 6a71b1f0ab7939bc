/*
 * Describes how a particle's color, speed and size change over its life, and writes these settings
 * to a binary file. ColorMarkers split the life into stages, each a fraction of the particle's
 * MaxLife. Stage k blends ColorInstructions[k] into ColorInstructions[k + 1], so there must be one
 * more color than there are markers. Both arrays must be set through the properties before the
 * first Update. Update returns false while stages remain and true once the particle is past the
 * last marker.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ContentLibrary;

namespace MindBender
{
    public class ParticleInstructions
    {
        private float[] color_markers;
        private Color[] color_instructions;
        private float delta_size;
        private float velocity_damp_rate;
        private float min_delta_theta;
        private float max_delta_theta;

        public ParticleInstructions() { }

        public bool Update(Particle particle)
        {
            // Example with markers {0.5, 0.5}, MaxLife 40 and colors A, B, C: progress 0 to 20
            // blends A to B. Progress 21 exceeds 20, so it resets and stage 1 blends B to C. After
            // that stage the marker number equals 2, and Update returns true.
            if (particle.ParticleMarkerNum < color_markers.Length)
            {
                particle.Color = (Util.GetBlend(particle.ParticleProgress, 0,
                                        color_markers[particle.ParticleMarkerNum] * particle.MaxLife,
                                        color_instructions[particle.ParticleMarkerNum],
                                        color_instructions[particle.ParticleMarkerNum + 1]));

                // Damping compounds: a rate of 0.9 leaves about 35 percent of the speed after 10
                // updates.
                particle.Velocity *= velocity_damp_rate;

                particle.ParticleProgress++;
                if (particle.ParticleProgress > color_markers[particle.ParticleMarkerNum] * particle.MaxLife)
                {
                    particle.ParticleProgress = 0;
                    particle.ParticleMarkerNum++;
                }

                // Size changes linearly, by the same amount on each update.
                particle.Size += delta_size;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Layout: the marker count N as an int, then N + 1 colors, N marker floats, and then delta
        /// size, damp rate, and min and max delta theta; a reader must use the same order. The
        /// writer is closed in finally even if a write throws.
        /// </summary>
        public void WriteBinary(String file_path)
        {
            GameDataWriter writer = new GameDataWriter(file_path);
            try
            {
                int num_markers = ColorMarkers.Length;
                writer.Write(num_markers);

                for (int i = 0; i <= num_markers; i++) 
                {
                    writer.Write(ColorInstructions[i]);
                }

                for (int i = 0; i < num_markers; i++)
                {
                    writer.Write(ColorMarkers[i]);
                }

                writer.Write(DeltaSize);
                writer.Write(VelocityDampRate);
                writer.Write(min_delta_theta);
                writer.Write(max_delta_theta);
            }
            finally
            {
                writer.Close();
            }
        }

        public float[] ColorMarkers
        {
            get { return color_markers; }
            set { color_markers = value; }
        }

        public Color[] ColorInstructions
        {
            get { return color_instructions; }
            set { color_instructions = value; }
        }

        public float DeltaSize
        {
            get { return delta_size; }
            set { delta_size = value; }
        }

        public float VelocityDampRate
        {
            get { return velocity_damp_rate; }
            set { velocity_damp_rate = value; }
        }

        public float MinDeltaTheta
        {
            get { return min_delta_theta; }
            set { min_delta_theta = value; }
        }

        public float MaxDeltaTheta
        {
            get { return max_delta_theta; }
            set { max_delta_theta = value; }
        }
    }
}
