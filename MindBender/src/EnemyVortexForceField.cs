/*
 * Keeps a steady inward-moving ring of particles around location for as long as it exists, drawing
 * them only in the front layer. Unlike CursorForceField it ignores PsychicForce and reads only
 * PsychicRadius, on every Update, so a change of radius moves the rim at once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MindBender
{
    /// <summary>
    /// Particles spawn on the rim at PsychicRadius and move inward, using negative speeds, to show
    /// a pull.
    /// </summary>
    public class EnemyVortexForceField : ParticleEffect
    {
        public const int NUM_PUSH_PULL_FORCE_PARTICLES_PER_FRAME = 5;
        public const int MAX_FORCE_PARTICLES = 300;
        public const int MAX_FORCE_LIFE_SPAN = 60;
        public const int MIN_FORCE_LIFE_SPAN = 30;
        public const float MAX_FORCE_PARTICLE_SPEED = 6f;
        public const float MIN_FORCE_PARTICLE_SPEED = 3f;
        public const float START_FORCE_SIZE = 100f;

        private Psychic psychic_object;
        
        public EnemyVortexForceField(Level level, Vector2 location, Psychic psychic_object) :
            base(level, location, MAX_FORCE_PARTICLES, 0)
        {
            this.psychic_object = psychic_object;
        }

        public override void Update()
        {
            // Five particles per frame with lives of up to 60 frames gives at most 300 alive at
            // once, the MAX_FORCE_PARTICLES given to the base.
            for (int i = 0; i < NUM_PUSH_PULL_FORCE_PARTICLES_PER_FRAME; i++)
            {
                Particle particle = alpha_particles.GetNext();
                // A random angle picks both the spawn point on the circle and the travel
                // direction.
                float theta = Util.GetRandomTheta();
                particle.Reset(location + Util.GetVector(psychic_object.PsychicRadius, theta), //location
                    Util.GetRandomVariableRadiusVector(theta, -MAX_FORCE_PARTICLE_SPEED, -MIN_FORCE_PARTICLE_SPEED), 
                    Data.psychic_gradient,
                    Data.enemy_vortex_particle_instructions, START_FORCE_SIZE,
                    Util.GetRandomInt(MIN_FORCE_LIFE_SPAN, MAX_FORCE_LIFE_SPAN), 0f);
            }

            // Runs after spawning on every frame, advancing the new particles together with the
            // older ones.
            this.UpdateParticles();
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            DrawAlphaParticles(sprite_batch);
        }
    }
}
