/*
 * Spawns this frame's particles for whatever power the linked Psychic reports, then advances every
 * live particle through UpdateParticles and draws them only in the front layer. The Psychic is
 * held by reference and read on every Update, so a change to its force or radius shows up on the
 * next frame without rebuilding the field. Push and shockwave particles start at location, while
 * pull and energy-ball particles start on the circle of PsychicRadius around it. Every particle
 * comes from alpha_particles, which the base constructor is given MAX_FORCE_PARTICLES for.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MindBender
{
    /// <summary>
    /// Emits particles matching the current PsychicForce value: a push outward, a pull inward from
    /// the rim, a shockwave a fast outward burst, an energy ball a fast inward rush.
    /// </summary>
    public class CursorForceField : ParticleEffect
    {
        //constants
        public const int NUM_PUSH_PULL_FORCE_PARTICLES_PER_FRAME = 1;
        /// <summary>
        /// Bursts are far denser than the steady push and pull trickle: 60 particles per frame
        /// against 1.
        /// </summary>
        public const int NUM_SHOCKWAVE_PARTICLES_PER_FRAME = 60;
        public const int NUM_BALL_GENERATION_PARTICLES_PER_FRAME = 60;

        //force particle
        public const int MAX_FORCE_PARTICLES = 100;
        /// <summary>
        /// Lifetimes are frame counts passed to Util.GetRandomInt, and speeds are the bounds handed
        /// to GetRandomVariableRadiusVector, so a push particle gets a speed between 3 and 5.
        /// </summary>
        public const int MAX_FORCE_LIFE_SPAN = 50;
        public const int MIN_FORCE_LIFE_SPAN = 30;
        public const float MAX_FORCE_PARTICLE_SPEED = 5f;
        public const float MIN_FORCE_PARTICLE_SPEED = 3f;
        public const float START_FORCE_SIZE = 50f;

        //shockwave particle
        public const int MAX_SHOCKWAVE_FORCE_LIFE_SPAN = 25;
        public const int MIN_SHOCKWAVE_FORCE_LIFE_SPAN = 15;
        public const float MAX_SHOCKWAVE_FORCE_PARTICLE_SPEED = 10f;
        public const float MIN_SHOCKWAVE_FORCE_PARTICLE_SPEED = 7f;

        //energy_ball generation
        public const int MAX_BALL_GENERATION_FORCE_LIFE_SPAN = 50;
        public const int MIN_BALL_GENERATION_FORCE_LIFE_SPAN = 30;
        public const float MAX_BALL_GENERATION_FORCE_PARTICLE_SPEED = 25f;
        public const float MIN_BALL_GENERATION_FORCE_PARTICLE_SPEED = 20f;

        //fields
        private Psychic psychic_object;
        
        /// <summary>
        /// Passes MAX_FORCE_PARTICLES, 100, and 0 to the base; psychic_object supplies both the
        /// force code and the radius that Update reads.
        /// </summary>
        public CursorForceField(Level level, Vector2 location, Psychic psychic_object) :
            base(level, location, MAX_FORCE_PARTICLES, 0)
        {
            this.psychic_object = psychic_object;
        }

        public override void Update()
        {
            // These values are compared one by one; any other value spawns nothing, but existing
            // particles still update.
            if (psychic_object.PsychicForce == Constants.PSYCHIC_PUSH)
            {
                for (int i = 0; i < NUM_PUSH_PULL_FORCE_PARTICLES_PER_FRAME; i++)
                {
                    // GetNext supplies a particle that Reset then fully reinitialises with
                    // position, velocity, texture, instructions, size, life and a rotation of 0.
                    Particle particle = alpha_particles.GetNext();
                    float theta = Util.GetRandomTheta();
                    particle.Reset(location, //location
                        Util.GetRandomVariableRadiusVector(theta, MIN_FORCE_PARTICLE_SPEED, MAX_FORCE_PARTICLE_SPEED), 
                        Data.psychic_gradient,
                        Data.psychic_gradient_instructions,
                        START_FORCE_SIZE,
                        Util.GetRandomInt(MIN_FORCE_LIFE_SPAN, MAX_FORCE_LIFE_SPAN), 0f);
                }
            }

            if (psychic_object.PsychicForce == Constants.PSYCHIC_PULL)
            {
                for (int i = 0; i < NUM_PUSH_PULL_FORCE_PARTICLES_PER_FRAME; i++)
                {
                    Particle particle = alpha_particles.GetNext();
                    float theta = Util.GetRandomTheta();
                    // Negative speeds reverse the radial vector, so rim particles move toward the
                    // centre.
                    particle.Reset(location + Util.GetVector(psychic_object.PsychicRadius, theta), //location
                        Util.GetRandomVariableRadiusVector(theta, -MAX_FORCE_PARTICLE_SPEED, -MIN_FORCE_PARTICLE_SPEED),
                        Data.psychic_gradient,
                        Data.psychic_gradient_instructions, START_FORCE_SIZE,
                        Util.GetRandomInt(MIN_FORCE_LIFE_SPAN, MAX_FORCE_LIFE_SPAN), 0f);
                }
            }

            // Same spawn point and outward direction as push, but 60 particles a frame with the
            // shockwave instructions.
            if (psychic_object.PsychicForce == Constants.PSYCHIC_SHOCKWAVE)
            {
                for (int i = 0; i < NUM_SHOCKWAVE_PARTICLES_PER_FRAME; i++)
                {
                    Particle particle = alpha_particles.GetNext();
                    float theta = Util.GetRandomTheta();
                    particle.Reset(location, //location
                        Util.GetRandomVariableRadiusVector(theta, 
                            MIN_SHOCKWAVE_FORCE_PARTICLE_SPEED, 
                            MAX_SHOCKWAVE_FORCE_PARTICLE_SPEED),
                        Data.psychic_gradient, 
                        Data.psychic_gradient_shockwave_instructions, START_FORCE_SIZE,
                        Util.GetRandomInt(MIN_SHOCKWAVE_FORCE_LIFE_SPAN, MAX_SHOCKWAVE_FORCE_LIFE_SPAN), 0f);
                }
            }

            if (psychic_object.PsychicForce == Constants.PSYCHIC_ENERGY_BALL)
            {
                for (int i = 0; i < NUM_BALL_GENERATION_PARTICLES_PER_FRAME; i++)
                {
                    Particle particle = alpha_particles.GetNext();
                    float theta = Util.GetRandomTheta();
                    particle.Reset(location + Util.GetVector(psychic_object.PsychicRadius, theta), //location
                        Util.GetRandomVariableRadiusVector(theta, -MAX_BALL_GENERATION_FORCE_PARTICLE_SPEED, -MIN_BALL_GENERATION_FORCE_PARTICLE_SPEED),
                        Data.psychic_gradient,
                        Data.psychic_gradient_ball_generation_instructions,
                        START_FORCE_SIZE,
                        Util.GetRandomInt(MIN_BALL_GENERATION_FORCE_LIFE_SPAN, MAX_BALL_GENERATION_FORCE_LIFE_SPAN), 0f);
                }
            }

            // Called after the spawn branches, so the particles reset above are part of this
            // frame's update.
            this.UpdateParticles();
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
        }

        /// <summary>
        /// All four effects draw only in this layer; Draw and DrawBackLayer stay empty.
        /// </summary>
        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            DrawAlphaParticles(sprite_batch);
        }
    }
}
