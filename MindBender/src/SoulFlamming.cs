/*
 * Continuous flame effect. Every Update emits one smoke particle into the alpha pool and one fire
 * particle into the additive pool at the effect location, both driven by the energy flame
 * instructions, and then steps all live particles. Update never calls RemoveFromLevel here, so the
 * effect keeps emitting for as long as it is updated.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;

namespace MindBender 
{
    public class SoulFlamming : ParticleEffect
    {
        public const int NUM_SMOKE_PARTICLES_PER_FRAME = 1;
        public const int NUM_EXPLOSION_PARTICLES_PER_FRAME = 1;

        public const int MAX_SMOKE_PARTICLES = 100;
        public const int MAX_SMOKE_LIFE_SPAN = 100;
        public const int MIN_SMOKE_LIFE_SPAN = 15;
        public const float MAX_SMOKE_PARTICLE_SPEED = 3;
        public const float START_SMOKE_SIZE = 100;

        public const int MAX_EXPLOSION_PARTICLES = 10;
        public const int MAX_EXPLOSION_LIFE_SPAN = 50;
        public const int MIN_EXPLOSION_LIFE_SPAN = 30;
        public const float MAX_EXPLOSION_PARTICLE_SPEED = 4;
        public const float START_EXPLOSION_SIZE = 100;

        /// <summary>
        /// The alpha pool is sized 20 rather than MAX_SMOKE_PARTICLES, and the additive pool holds
        /// 10.
        /// </summary>
        public SoulFlamming(Level level, Vector2 location) : 
            base(level, location, 20, MAX_EXPLOSION_PARTICLES) 
        {
        }

        public override void Update()
        {
            for (int i = 0; i < NUM_SMOKE_PARTICLES_PER_FRAME; i++)
            {
                // Smoke lives 15 to 99 updates and starts at size 100 with speed up to 3.
                Particle particle = alpha_particles.GetNext();
                particle.Reset(location,
                                 Util.GetRandomVariableRadiusVector(MAX_SMOKE_PARTICLE_SPEED),
                                 Data.smoke_texture,
                                 Data.energy_flame_instructions, START_SMOKE_SIZE,
                                 Util.GetRandomInt(MIN_SMOKE_LIFE_SPAN, MAX_SMOKE_LIFE_SPAN),
                                 Util.GetRandomFloat(0, Constants.MAX_THETA));
            }

            for (int i = 0; i < NUM_EXPLOSION_PARTICLES_PER_FRAME; i++)
            {
                // Fire lives 30 to 49 updates, moves at speed up to 4 and uses the fire texture.
                Particle particle = additive_particles.GetNext();
                particle.Reset(location,
                                Util.GetRandomVariableRadiusVector(MAX_EXPLOSION_PARTICLE_SPEED),
                                Data.fire_texture,
                                Data.energy_flame_instructions, START_EXPLOSION_SIZE,
                                Util.GetRandomInt(MIN_EXPLOSION_LIFE_SPAN, MAX_EXPLOSION_LIFE_SPAN),
                                Util.GetRandomFloat(0, Constants.MAX_THETA));
            }

            // Stepping after emitting gives the new particles their first update in the same
            // frame.
            UpdateParticles();
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch) { }

        public override void Draw(SpriteBatch sprite_batch) { }
        
        public override void DrawFrontLayer(SpriteBatch sprite_batch) { DrawAlphaParticles(sprite_batch); }

        public override void DrawAdditive(SpriteBatch sprite_batch) { DrawAdditiveParticles(sprite_batch); }
    }
}
