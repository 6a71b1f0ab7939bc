/*
 * Stores the settings for a particle effect: a sequence of colours with float markers, and four
 * scalar values for size change, velocity damping and the range of angle change. ReadBinary and
 * WriteBinary move these values through GameDataReader and GameDataWriter in one fixed order. The
 * accessors let other code fill the arrays directly before writing, or read them after loading.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ContentLibrary
{
    public class ParticleInstructionsSource : Source
    {
        /// <summary>
        /// Holds one fewer entry than color_instructions, and the file layout depends on that
        /// pairing.
        /// </summary>
        private float[] color_markers;
        private Color[] color_instructions;
        private float delta_size;
        private float velocity_damp_rate;
        private float min_delta_theta;
        private float max_delta_theta;

        /// <summary>
        /// Leaves both arrays null, so they must be set or loaded from a file before WriteBinary is
        /// called.
        /// </summary>
        public ParticleInstructionsSource()
        {
        }

        #region Binary Manipulations

        public void ReadBinary(string file_path)
        {
            GameDataReader reader = new GameDataReader(file_path);
            try
            {
                // count is the number of markers, and there are count + 1 colours. For count 2,
                // three colours of 4 bytes each are read, then two floats.
                int count = reader.ReadInt32();
                color_instructions = new Color[count + 1];
                color_markers = new float[count];

                // The loop uses <= so that it reads the extra colour.
                for (int i = 0; i <= count; i++)
                {
                    color_instructions[i] = reader.ReadColor();
                }
                for (int i = 0; i < count; i++)
                {
                    color_markers[i] = reader.ReadSingle();
                }

                delta_size = reader.ReadSingle();
                velocity_damp_rate = reader.ReadSingle();
                min_delta_theta = reader.ReadSingle();
                max_delta_theta = reader.ReadSingle();
            }
            finally
            {
                reader.Close();
            }
        }

        public void WriteBinary(string file_path)
        {
            GameDataWriter writer = new GameDataWriter(file_path);
            try
            {
                // The marker array sets the count, so ColorInstructions must hold at least
                // ColorMarkers.Length + 1 entries or the loop throws. Any entries beyond that are
                // not written.
                int instruction_upper_limit = ColorMarkers.Length;
                writer.Write(instruction_upper_limit);
                for (int i = 0; i <= instruction_upper_limit; i++)
                {
                    writer.Write(ColorInstructions[i]);
                }
                for (int i = 0; i < instruction_upper_limit; i++)
                {
                    writer.Write(ColorMarkers[i]);
                }
                // These four floats close the record, in the order ReadBinary reads them.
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

        #endregion

        #region Accessors

        public float[] ColorMarkers
        {
            get
            {
                return color_markers;
            }
            set
            {
                color_markers = value;
            }
        }

        public Color[] ColorInstructions
        {
            get
            {
                return color_instructions;
            }
            set
            {
                color_instructions = value;
            }
        }

        public float DeltaSize
        {
            get
            {
                return delta_size;
            }
            set
            {
                delta_size = value;
            }
        }

        public float VelocityDampRate
        {
            get
            {
                return velocity_damp_rate;
            }
            set
            {
                velocity_damp_rate = value;
            }
        }
        public float MinDeltaTheta
        {
            get
            {
                return min_delta_theta;
            }
            set
            {
                min_delta_theta = value;
            }
        }
        public float MaxDeltaTheta
        {
            get
            {
                return max_delta_theta;
            }
            set
            {
                max_delta_theta = value;
            }
        }
        #endregion
    }
}
