/*
 * Emits a continuous flame effect at a fixed location. Each Update resets one additive particle
 * with a random velocity, the fire texture, a life span between 10 and 15 and a random rotation,
 * then advances all particles. The base holds no alpha particles and 50 additive ones, which are
 * reused in turn through GetNext. Only the additive pass draws anything; the other layers are
 * empty.
 */
using ContentLibrary;
using Box2DX.Common;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace MindBender
{
    public class EnergyFlaming : ParticleEffect
    {
        public const int NUM_EXPLOSION_PARTICLES_PER_FRAME = 1;
        public const int MAX_EXPLOSION_PARTICLES = 50;
        public const int MAX_EXPLOSION_LIFE_SPAN = 15;
        public const int MIN_EXPLOSION_LIFE_SPAN = 10;
        public const float MAX_EXPLOSION_PARTICLE_SPEED = 1.5f;
        public const float START_EXPLOSION_SIZE = 50;
        
        public EnergyFlaming(Level level, Vector2 location )
            : base ( level, location, 0, MAX_EXPLOSION_PARTICLES)
        {
        }

        public override void Update()
        {
            for (int i = 0; i < NUM_EXPLOSION_PARTICLES_PER_FRAME; i++)
		    {

			    //grab the next particle
			    Particle particle = additive_particles.GetNext();

		        // Rotation is a random angle up to 360, so successive particles do not line up.
		        particle.Reset(location, Util.GetRandomVariableRadiusVector(MAX_EXPLOSION_PARTICLE_SPEED), Data.fire_texture, Data.energy_flame_instructions, START_EXPLOSION_SIZE, Util.GetRandomInt(MIN_EXPLOSION_LIFE_SPAN, MAX_EXPLOSION_LIFE_SPAN), Util.GetRandomFloat(360.0f));
		    }

		    UpdateParticles();
        }
		
        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {

        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {

        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {

        }

		public override void DrawAdditive(SpriteBatch sprite_batch)
		{
            DrawAdditiveParticles(sprite_batch);
		}
    }
}
