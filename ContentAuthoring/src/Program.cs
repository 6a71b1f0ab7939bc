/*
 * Writes the source files the content pipeline builds from. Main takes the Content root from the
 * first argument or falls back to "MindBender/Content" under the working directory, then fills one
 * subfolder each for bodies, particles, levels and audio. The body and particle helpers each build
 * a ContentLibrary source object and write it through NewFile, which creates the folder first, so
 * no folder needs to exist beforehand. The pipeline importers read these files back with
 * ReadBinary, keyed on the ".body" and ".particle" extensions given here.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using ContentLibrary;

namespace ContentAuthoring
{
    /// <summary>
    /// Writes every body, particle and level source the game loads, and its placeholder audio,
    /// under the Content folder given as the only argument.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string content = args.Length > 0 ? args[0] : "MindBender/Content";
            // Each subfolder name is also the asset prefix the game loads by, as in "Body
            // Instructions\\CursorBodyInstructions", so renaming one breaks every load under it.
            WriteBodies(Path.Combine(content, "Body Instructions"));
            WriteParticles(Path.Combine(content, "Particle Instructions"));
            Levels.Write(Path.Combine(content, "Levels"));
            Audio.Write(Path.Combine(content, "Audio"));
        }

        /// <summary>
        /// Makes the folder and gives the path of the named file in it.
        /// </summary>
        public static string NewFile(string folder, string name)
        {
            // CreateDirectory does nothing when the folder already exists, so calling it once per
            // file costs little and keeps every writer independent of the others.
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        #region Bodies

        // Densities are per square unit: a 20-unit circle of 1e-4 weighs about 0.03, so the small
        // forces of the game (1 to 5) move it at tens of units a second.
        private const float LIGHT = 1e-5f;
        private const float MEDIUM = 2e-5f;
        private const float HEAVY = 1e-4f;

        /// <summary>
        /// Every call passes, in order: half extents or radius, density, friction, restitution,
        /// linear damping, angular damping, and whether rotation is fixed.
        /// </summary>
        private static void WriteBodies(string folder)
        {
            // The blocks, cannon and trigger have density 0, so their shapes add no mass to their
            // bodies.
            Box(folder, "DefaultBlockBodyInstructions", 10, 10, 0, 0.75f, 0, 0, 0, false);
            Box(folder, "VerticalBlock", 10, 20, 0, 0.75f, 0, 0, 0, false);
            Box(folder, "HorizontalBlock", 20, 10, 0, 0.75f, 0, 0, 0, false);
            Box(folder, "Cannon", 20, 20, 0, 0.75f, 0, 0, 0, false);
            Box(folder, "DialogueTrigger", 20, 20, 0, 0, 0, 0, 0, false);
            Circle(folder, "Vortex", 10, 0, 0, 0, 0, 0, false);
            Circle(folder, "CannonBall", 10, LIGHT, 0.2f, 0.1f, 0, 0, false);
            // Elly's body gets linear damping 2 and fixed rotation; the tests load this file and
            // check both values.
            Circle(folder, "CursorBodyInstructions", 10, HEAVY, 0.3f, 0, 2, 0, true);
            Circle(folder, "DefaultEnemyNF", 10, HEAVY, 0.3f, 0, 1, 0, true);
            Circle(folder, "Ball", 10, LIGHT, 0.2f, 0.5f, 0.5f, 0.5f, false);
            Circle(folder, "Item", 10, LIGHT, 0.3f, 0.2f, 1, 1, false);
            Box(folder, "WoodCrateFRS", 20, 20, LIGHT, 0.4f, 0.1f, 0.5f, 2, false);
            // 5 * MEDIUM is 1e-4, the same as HEAVY. A 20 by 20 half-extent box has area 40 * 40 =
            // 1600, so its mass is 0.16, which is the figure the level tests assert.
            Box(folder, "MetalCrateFRS", 20, 20, 5 * MEDIUM, 0.4f, 0.1f, 1, 2, false);
            Circle(folder, "ExplosiveBarrel", 20, MEDIUM, 0.4f, 0.1f, 1, 2, false);
            // Unlike the other three bosses, the first boss has density 0 and no damping or fixed
            // rotation.
            Circle(folder, "FirstBoss", 25, 0, 0.5f, 0, 0, 0, false);
            Circle(folder, "SecondBoss", 20, HEAVY, 0.3f, 0, 1, 0, true);
            Circle(folder, "ThirdBoss", 25, HEAVY, 0.3f, 0, 1, 0, true);
            Circle(folder, "FinalBoss", 25, HEAVY, 0.3f, 0, 1, 0, true);
        }

        /// <summary>
        /// The half extents go to AddBoxDef; the round-trip test shows the resulting vertices at
        /// plus or minus the half width and half height.
        /// </summary>
        private static void Box(string folder, string name, float half_width, float half_height, float density, float friction, float restitution, float linear_damping, float angular_damping, bool fixed_rotation)
        {
            BodyInstructionsSource source = new BodyInstructionsSource(linear_damping, angular_damping, fixed_rotation);
            source.AddBoxDef(half_width, half_height, density, friction, restitution);
            source.WriteBinary(NewFile(folder, name + ".body"));
        }

        private static void Circle(string folder, string name, float radius, float density, float friction, float restitution, float linear_damping, float angular_damping, bool fixed_rotation)
        {
            BodyInstructionsSource source = new BodyInstructionsSource(linear_damping, angular_damping, fixed_rotation);
            source.AddCircleDef(radius, density, friction, restitution);
            source.WriteBinary(NewFile(folder, name + ".body"));
        }

        #endregion

        #region Particles

        private static void WriteParticles(string folder)
        {
            Color clear = new Color(0, 0, 0, 0);
            // Each source has one marker fewer than it has colours. Here three colours take the
            // markers 0.5 and 0.5, and the fire fade spends 0.3 and then 0.7 of its life, so the
            // shares add to 1. A colour made from three channels is opaque (alpha 255), and every
            // last colour has alpha 0, so each particle fades out.
            Particle(folder, "BlackWhiteFadeInstructions", 0, 1, 0, new[] { Color.White, Color.Gray, clear }, 0.5f, 0.5f);
            Particle(folder, "FireFadeInstructions", 0.5f, 0.95f, 5, new[] { new Color(255, 255, 160), new Color(255, 140, 0), new Color(160, 20, 0, 0) }, 0.3f, 0.7f);
            Particle(folder, "PsychicGradient", 0, 1, 0, new[] { new Color(160, 220, 255), new Color(60, 120, 255, 0) }, 1f);
            Particle(folder, "PsychicGradientShockwave", 1, 1, 0, new[] { Color.White, new Color(60, 160, 255, 0) }, 1f);
            Particle(folder, "PsychicGradientBallGeneration", 0, 0.9f, 0, new[] { new Color(200, 255, 255), new Color(0, 200, 255, 0) }, 1f);
            Particle(folder, "WoodSplinter", 0, 0.9f, 15, new[] { new Color(160, 100, 40), new Color(120, 70, 20, 0) }, 1f);
            Particle(folder, "EnergyFlame", 0, 0.95f, 5, new[] { new Color(220, 255, 255), new Color(40, 120, 255, 0) }, 1f);
            Particle(folder, "LaserFlare", 0, 0.9f, 0, new[] { new Color(255, 200, 200), new Color(255, 0, 0, 0) }, 1f);
            Particle(folder, "BloodSplatter", 0, 0.85f, 0, new[] { new Color(160, 0, 0), new Color(90, 0, 0, 0) }, 1f);
            Particle(folder, "FlameThrowerSmoke", 0.5f, 0.95f, 3, new[] { new Color(120, 120, 120, 200), new Color(60, 60, 60, 0) }, 1f);
            Particle(folder, "SweatParticleInstructions", 0, 0.9f, 0, new[] { new Color(180, 220, 255), new Color(120, 180, 255, 0) }, 1f);
            Particle(folder, "EnemyVortexInstructions", 0, 1, 0, new[] { new Color(200, 120, 255), new Color(100, 0, 160, 0) }, 1f);
            Particle(folder, "ChaosFlameSmoke", 0.5f, 0.95f, 3, new[] { new Color(120, 40, 160), new Color(20, 0, 30, 0) }, 1f);
        }

        /// <summary>
        /// The particle fades through the colours, marker i being the share of its life spent
        /// going from colour i to colour i + 1; it spins up to spin degrees a frame either way.
        /// </summary>
        private static void Particle(string folder, string name, float delta_size, float velocity_damp_rate, float spin, Color[] colors, params float[] markers)
        {
            ParticleInstructionsSource source = new ParticleInstructionsSource();
            source.ColorInstructions = colors;
            source.ColorMarkers = markers;
            source.DeltaSize = delta_size;
            source.VelocityDampRate = velocity_damp_rate;
            // The spin range is symmetric: 5 gives -5 to 5 degrees a frame, and 0 means the
            // particle never spins.
            source.MinDeltaTheta = -spin;
            source.MaxDeltaTheta = spin;
            source.WriteBinary(NewFile(folder, name + ".particle"));
        }

        #endregion
    }
}
