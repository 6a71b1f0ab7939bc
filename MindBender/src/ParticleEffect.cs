/*
 * Base for effects built from two fixed-size particle pools, one for alpha-blended particles and
 * one for additive ones, each drawn by its own method. The pools are filled from the shared
 * particle factory at construction, and subclasses pick slots with GetNext and Reset them.
 * UpdateParticles steps only live particles and sets is_done to false whenever one is live, so a
 * subclass that sets is_done to true first can tell when every particle has finished.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;

namespace MindBender
{
    public abstract class ParticleEffect : Effect
    {
        protected CircularArray<Particle> alpha_particles;
        protected CircularArray<Particle> additive_particles;

        public ParticleEffect(Level level, Vector2 location, int max_alpha_particles, int max_additive_particles) : base(level, location)        
        {
            alpha_particles = new CircularArray<Particle>(max_alpha_particles);
            additive_particles = new CircularArray<Particle>(max_additive_particles);

            // Inserts as many particles as each pool's capacity, so the pools start full and later
            // work recycles particles instead of creating new ones.
            for (int i = 0; i < max_alpha_particles; i++) { alpha_particles.Insert(Data.particle_factory.GetNextAlpha()); }
            for (int i = 0; i < max_additive_particles; i++) { additive_particles.Insert(Data.particle_factory.GetNextAdditive()); }
        }

        public void UpdateParticles()
        {
            for (int i = 0; i < alpha_particles.Length; i++)
            {
                if (!alpha_particles.Get(i).IsDone)
                {
                    alpha_particles.Get(i).Update(); is_done = false;
                }
            }

            for (int i = 0; i < additive_particles.Length; i++)
            {
                if (!additive_particles.Get(i).IsDone)
                {
                    additive_particles.Get(i).Update(); is_done = false;
                }
            }
        }

        public void DrawAlphaParticles(SpriteBatch sprite_batch)
        {
            for (int i = 0; i < alpha_particles.Length; i++)
            {
                if (!alpha_particles.Get(i).IsDone)
                {
                    alpha_particles.Get(i).Draw(sprite_batch);
                }
            }
        }

        public void DrawAdditiveParticles(SpriteBatch sprite_batch)
        {
            for (int i = 0; i < additive_particles.Length; i++)
            {
                if (!additive_particles.Get(i).IsDone)
                {
                    additive_particles.Get(i).Draw(sprite_batch);
                }
            }
        }

        /// <summary>
        /// Exposes only the alpha pool, not the additive one.
        /// </summary>
        public CircularArray<Particle> EffectParticles { get { return alpha_particles; } }
    }
}
