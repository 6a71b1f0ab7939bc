using System;
using System.IO;
using System.Text;

namespace ContentAuthoring
{
    /// <summary>
    /// Writes silent placeholder audio in the formats MonoGame's readers take: an XACT engine
    /// (.xgs), sound bank (.xsb) and in-memory wave bank (.xwb) holding every cue the game plays,
    /// and the typewriter key as a SoundEffect .xnb. mgcb can't import audio here.
    /// </summary>
    static class Audio
    {
        private static readonly string[] ONE_SHOT_CUES = { "Elly Hit", "Elly Dies", "Guard Hit", "Button Pressed", "Wood Crate Smash", "Cannon Fire", "Explosion", "Lisa Dies" };
        private static readonly string[] MUSIC_CUES = { "Menu Screen", "Main Theme", "Boss Theme" };
        private const string WAVE_BANK_NAME = "Wave Bank";
        private const int SAMPLE_RATE = 22050;
        // 0 dB in XACT's volume byte.
        private const byte UNIT_VOLUME = 0xB4;
        // An event's loop count of 255 loops for ever.
        private const byte LOOP_FOREVER = 255;

        public static void Write(string folder)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "SoundEngine.xgs"), Engine());
            File.WriteAllBytes(Path.Combine(folder, "Sound Bank.xsb"), SoundBank());
            File.WriteAllBytes(Path.Combine(folder, "Wave Bank.xwb"), WaveBank(Silence(SAMPLE_RATE / 2)));
            File.WriteAllBytes(Path.Combine(folder, "typewriter-key.xnb"), SoundEffect(Silence(SAMPLE_RATE / 50)));
        }

        private static byte[] Silence(int samples)
        {
            return new byte[samples * 2];
        }

        /// <summary>
        /// Global settings: one category, "Default", and no variables, curves or effects.
        /// </summary>
        private static byte[] Engine()
        {
            const uint HEADER = 77;
            const uint CATEGORY_NAMES = HEADER + 9;
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            Header(writer, "XGSF", 42);
            writer.Write((ushort)1); // categories
            writer.Write((ushort)0); // variables
            writer.Write((ushort)0);
            writer.Write((ushort)0);
            writer.Write((ushort)0); // curves
            writer.Write((ushort)0); // effect presets
            writer.Write((ushort)0); // effect parameters
            writer.Write(HEADER); // categories
            writer.Write(CATEGORY_NAMES); // variables (none)
            for (int i = 0; i < 4; i++)
                writer.Write(0u);
            writer.Write(CATEGORY_NAMES); // category names
            writer.Write(CATEGORY_NAMES + 8); // variable names (none)
            for (int i = 0; i < 3; i++)
                writer.Write(0u);

            writer.Write((byte)0xFF); // no instance limit
            writer.Write((ushort)0); // fade in
            writer.Write((ushort)0); // fade out
            writer.Write((byte)0); // instance flags
            writer.Write((ushort)0);
            writer.Write(UNIT_VOLUME);
            writer.Write((byte)0); // visibility
            writer.Write(Encoding.ASCII.GetBytes("Default\0"));
            return stream.ToArray();
        }

        /// <summary>
        /// One simple cue a name, each a complex sound of one clip whose single event plays wave
        /// 0 of the wave bank, once for the effects and looping for the music.
        /// </summary>
        private static byte[] SoundBank()
        {
            string[] cues = new string[ONE_SHOT_CUES.Length + MUSIC_CUES.Length];
            ONE_SHOT_CUES.CopyTo(cues, 0);
            MUSIC_CUES.CopyTo(cues, ONE_SHOT_CUES.Length);
            byte[] names = Encoding.UTF8.GetBytes(string.Join("\0", cues) + "\0");

            const uint HEADER = 74;
            const uint WAVE_BANK_NAMES = HEADER;
            const uint CUE_NAMES = WAVE_BANK_NAMES + 64;
            uint simple_cues = CUE_NAMES + (uint)names.Length;
            uint sounds = simple_cues + 5 * (uint)cues.Length;
            // A sound is 10 bytes, its clip 9 and the clip's event list 17.
            const uint SOUND_SIZE = 10 + 9 + 17;

            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            Header(writer, "SDBK", 43);
            writer.Write((ushort)cues.Length); // simple cues
            writer.Write((ushort)0); // complex cues
            writer.Write((ushort)0);
            writer.Write((ushort)cues.Length); // all cues
            writer.Write((byte)1); // wave banks
            writer.Write((ushort)cues.Length); // sounds
            writer.Write((ushort)names.Length);
            writer.Write((ushort)0);
            writer.Write(simple_cues);
            writer.Write(0u); // complex cues
            writer.Write(CUE_NAMES);
            writer.Write(0u);
            writer.Write(0u); // variation tables
            writer.Write(0u);
            writer.Write(WAVE_BANK_NAMES);
            writer.Write(0u); // name hash table
            writer.Write(0u); // name hash values
            writer.Write(sounds);

            writer.Write(Padded(WAVE_BANK_NAME, 64));
            writer.Write(names);
            for (int i = 0; i < cues.Length; i++)
            {
                writer.Write((byte)0); // flags
                writer.Write(sounds + (uint)i * SOUND_SIZE);
            }
            for (int i = 0; i < cues.Length; i++)
            {
                uint sound = sounds + (uint)i * SOUND_SIZE;
                writer.Write((byte)1); // complex
                writer.Write((ushort)0); // category
                writer.Write(UNIT_VOLUME);
                writer.Write((short)0); // pitch
                writer.Write((byte)0); // priority
                writer.Write((ushort)0); // filter
                writer.Write((byte)1); // clips

                writer.Write(UNIT_VOLUME);
                writer.Write(sound + 19); // events
                writer.Write((ushort)0); // filter flags
                writer.Write((ushort)0); // filter frequency

                writer.Write((byte)1); // events
                writer.Write(1u); // play wave, at time 0
                writer.Write((ushort)0); // random offset
                writer.Write((byte)0);
                writer.Write((byte)0); // event flags
                writer.Write((ushort)0); // track
                writer.Write((byte)0); // wave bank
                writer.Write(i < ONE_SHOT_CUES.Length ? (byte)0 : LOOP_FOREVER);
                writer.Write((ushort)0); // pan angle
                writer.Write((ushort)0); // pan arc
            }
            return stream.ToArray();
        }

        /// <summary>
        /// An in-memory bank of one 16-bit mono PCM wave.
        /// </summary>
        private static byte[] WaveBank(byte[] wave)
        {
            const int HEADER = 52;
            const int BANK_DATA = HEADER;
            const int BANK_DATA_SIZE = 84;
            const int ENTRIES = BANK_DATA + BANK_DATA_SIZE;
            const int ENTRY_SIZE = 24;
            const int WAVES = ENTRIES + ENTRY_SIZE;
            // Codec PCM (0), channels, rate, block alignment and 16 bits, packed as 2-3-18-8-1 bits.
            int format = (1 << 2) | (SAMPLE_RATE << 5) | (2 << 23) | (1 << 31);

            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(Encoding.ASCII.GetBytes("WBND"));
            writer.Write(46); // version
            writer.Write(44); // header version
            writer.Write(BANK_DATA);
            writer.Write(BANK_DATA_SIZE);
            writer.Write(ENTRIES);
            writer.Write(ENTRY_SIZE);
            writer.Write(0L); // seek tables
            writer.Write(0L); // entry names
            writer.Write(WAVES);
            writer.Write(wave.Length);

            writer.Write(0); // flags: in memory
            writer.Write(1); // entries
            writer.Write(Padded(WAVE_BANK_NAME, 64));
            writer.Write(ENTRY_SIZE);
            writer.Write(0); // entry name size
            writer.Write(4); // alignment

            writer.Write(0); // flags and duration
            writer.Write(format);
            writer.Write(0); // offset in the wave data
            writer.Write(wave.Length);
            writer.Write(0); // loop start
            writer.Write(0); // loop length
            writer.Write(wave);
            return stream.ToArray();
        }

        /// <summary>
        /// A DesktopGL .xnb holding one SoundEffect: its WAVEFORMATEX, data, loop and duration.
        /// </summary>
        private static byte[] SoundEffect(byte[] wave)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(body);
            writer.Write((byte)1); // type readers
            writer.Write("Microsoft.Xna.Framework.Content.SoundEffectReader");
            writer.Write(0); // reader version
            writer.Write((byte)0); // shared resources
            writer.Write((byte)1); // the asset, read by reader 1
            writer.Write(18);
            writer.Write((ushort)1); // PCM
            writer.Write((ushort)1); // mono
            writer.Write(SAMPLE_RATE);
            writer.Write(SAMPLE_RATE * 2);
            writer.Write((ushort)2); // block alignment
            writer.Write((ushort)16); // bits
            writer.Write((ushort)0);
            writer.Write(wave.Length);
            writer.Write(wave);
            writer.Write(0); // loop start
            writer.Write(wave.Length / 2); // loop length
            writer.Write(wave.Length * 1000 / (SAMPLE_RATE * 2)); // milliseconds

            MemoryStream stream = new MemoryStream();
            BinaryWriter file = new BinaryWriter(stream);
            file.Write(Encoding.ASCII.GetBytes("XNBd"));
            file.Write((byte)5); // version
            file.Write((byte)0); // not compressed
            file.Write((int)(10 + body.Length));
            file.Write(body.ToArray());
            return stream.ToArray();
        }

        /// <summary>
        /// The start that the engine and sound bank files share: tag, versions, crc, date, platform.
        /// </summary>
        private static void Header(BinaryWriter writer, string tag, ushort format_version)
        {
            writer.Write(Encoding.ASCII.GetBytes(tag));
            writer.Write((ushort)0); // tool version
            writer.Write(format_version);
            writer.Write((ushort)0); // crc
            writer.Write(0L); // last modified
            writer.Write((byte)1); // platform
        }

        private static byte[] Padded(string text, int length)
        {
            byte[] bytes = new byte[length];
            Encoding.ASCII.GetBytes(text, 0, text.Length, bytes, 0);
            return bytes;
        }
    }
}
