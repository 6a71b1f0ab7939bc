/*
 * Keeps two preallocated pools of particles, one alpha and one additive, and hands them out in
 * turn through CircularArray.GetNext. The overloads with arguments reset the particle before
 * returning it. The bare overloads return it with whatever state it last had, leaving Reset to the
 * caller.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace MindBender
{
    public class ParticleFactory
    {
        public const int MAX_FACTORY_PARTICLES = 100000;

        private CircularArray<Particle> alpha_particles;
        private CircularArray<Particle> additive_particles;

        public ParticleFactory()
        {
            // Each pool is filled completely here, so 200,000 Particle objects are created up
            // front and this class allocates none later.
            alpha_particles = new CircularArray<Particle>( MAX_FACTORY_PARTICLES );
            additive_particles = new CircularArray<Particle>( MAX_FACTORY_PARTICLES );

            for (int i = 0; i < MAX_FACTORY_PARTICLES; i++)
            {
                alpha_particles.Insert( new Particle());
            }

            for (int i = 0; i < MAX_FACTORY_PARTICLES; i++)
            {
                additive_particles.Insert( new Particle());
            }

        }

        public Particle GetNextAlpha( Vector2 location, Vector2 velocity, Texture2D texture, ParticleInstructions particle_instructions, int start_size, int max_life, float theta )
        {
            //grab the next particle
            Particle particle = alpha_particles.GetNext();
		    particle.Reset(location, velocity, texture, particle_instructions, start_size, max_life, theta);
            return particle;
        }

        public Particle GetNextAlpha()
        {
            return alpha_particles.GetNext();
        }

        public Particle GetNextAdditive(Vector2 location, Vector2 velocity, Texture2D texture, ParticleInstructions particle_instructions, int start_size, int max_life, float theta)
        {
            //grab the next particle
            Particle particle = additive_particles.GetNext();
		    particle.Reset(location, velocity, texture, particle_instructions, start_size, max_life, theta);
            return particle;
        }

        public Particle GetNextAdditive()
        {
            return additive_particles.GetNext();
        }

    }
}
