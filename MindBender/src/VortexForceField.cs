/*
 * Particle effect that shows psychic particles appearing on a ring around its location, at the
 * psychic object's current radius, and moving inward. Each Update reuses one particle from the
 * alpha pool, places it on the ring at a random angle, gives it a velocity from the negative speed
 * range along that angle so that it heads back toward the centre, and then advances every
 * particle. Only the front layer draws anything.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MindBender {
    /**=================================================
     * The Force field particle effect for the vortex.
     * ===================================================*/
    public class VortexForceField : ParticleEffect
    {

        /// <summary>
        /// With one new particle per Update and lifespans of 15 to 30, at most about 30 particles
        /// are alive at once, well under the pool of 100.
        /// </summary>
        public const int NUM_PUSH_PULL_FORCE_PARTICLES_PER_FRAME = 1;
        public const int MAX_FORCE_PARTICLES = 100;
        public const int MAX_FORCE_LIFE_SPAN = 30;
        public const int MIN_FORCE_LIFE_SPAN = 15;
        public const float MAX_FORCE_PARTICLE_SPEED = 3;
        public const float MIN_FORCE_PARTICLE_SPEED = 2;
        public const float START_FORCE_SIZE = 50;

        /// <summary>
        /// PsychicRadius is read every Update, so a change to it resizes the ring straight away.
        /// </summary>
        private Psychic psychic_object;

        public VortexForceField(Level level, Vector2 location, Psychic psychic_object)
            : base (level, location, MAX_FORCE_PARTICLES, 0)
        {
            this.psychic_object = psychic_object;
        }

        public override void Update ()
        {
            // Apply push/pull forces to vortices
            for (int i = 0; i < NUM_PUSH_PULL_FORCE_PARTICLES_PER_FRAME; i++) {
                Particle particle = alpha_particles.GetNext ();
                float theta = Util.GetRandomTheta ();

                Vector2 particle_location = location + Util.GetVector (psychic_object.PsychicRadius, theta); 
                // The negative speed bounds turn the velocity against theta, pointing the particle
                // from the ring toward location.
                Vector2 particle_velocity = Util.GetRandomVariableRadiusVector (theta,
                    -MAX_FORCE_PARTICLE_SPEED, -MIN_FORCE_PARTICLE_SPEED);
                                 
                particle.Reset(particle_location,
                    particle_velocity,
                    Data.psychic_gradient,
                    Data.psychic_gradient_instructions,
                    START_FORCE_SIZE,
                    Util.GetRandomInt (MIN_FORCE_LIFE_SPAN, MAX_FORCE_LIFE_SPAN),
                    0.0f);
            }

            // Advances all the particles, including the one reset above.
            UpdateParticles ();

        }

        /** Draw
         * =========================================================*/
        public override void DrawBackLayer (SpriteBatch sprite_batch)
        {
        }

        public override void Draw (SpriteBatch sprite_batch)
        {
        }

        public override void DrawFrontLayer (SpriteBatch sprite_batch)
        {
            DrawAlphaParticles (sprite_batch);
        }
    }// End VortexForceField class
}
