/*
 * One-shot smoke burst. The constructor resets 20 alpha particles at the effect location with
 * random speed up to 3, random rotation and the black-to-white fade instructions, then plays the
 * Explosion sound cue. With zero explosion particles the additive pool is empty, so only the front
 * layer draws anything. Update removes the effect from its level once no particle is live.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;

namespace MindBender
{
    public class SmokeExplosion : ParticleEffect
    {
        public const int MAX_SMOKE_PARTICLES = 20;
        public const int MAX_SMOKE_LIFE_SPAN = 30;
        public const int MIN_SMOKE_LIFE_SPAN = 15;
        public const float MAX_SMOKE_PARTICLE_SPEED = 3;
        public const float START_SMOKE_SIZE = 20;

        public const int MAX_EXPLOSION_PARTICLES = 0;
        public const int MAX_EXPLOSION_LIFE_SPAN = 50;
        public const int MIN_EXPLOSION_LIFE_SPAN = 30;
        public const float MAX_EXPLOSION_PARTICLE_SPEED = 4;
        public const float START_EXPLOSION_SIZE = 100;

        public SmokeExplosion(Level level, Vector2 location) 
            : base(level, location, MAX_SMOKE_PARTICLES + MAX_EXPLOSION_PARTICLES, MAX_EXPLOSION_PARTICLES)
        {
            for (int i = 0; i < MAX_SMOKE_PARTICLES; i++)
            {
                Particle particle = alpha_particles.GetNext();
                // The life span is GetRandomInt(15, 30), which gives 15 to 29 updates because the
                // upper bound is exclusive.
                particle.Reset(this.location,
                                 Util.GetRandomVariableRadiusVector(MAX_SMOKE_PARTICLE_SPEED),
                                 Data.smoke_texture,
                                 Data.black_white_fade_instructions, START_SMOKE_SIZE,
                                 Util.GetRandomInt(MIN_SMOKE_LIFE_SPAN, MAX_SMOKE_LIFE_SPAN),
                                 Util.GetRandomFloat(0, Constants.MAX_THETA));
            }

            Data.sound_bank.PlayCue("Explosion");
        }

        public override void Update()
        {
            // Set to true first; UpdateParticles clears it if any particle is still live.
            is_done = true;
            UpdateParticles();
            if (is_done) RemoveFromLevel();
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch) { }

        public override void Draw(SpriteBatch sprite_batch) { }

        public override void DrawFrontLayer(SpriteBatch sprite_batch) { DrawAlphaParticles(sprite_batch); }

        public override void DrawAdditive(SpriteBatch sprite_batch) { DrawAdditiveParticles(sprite_batch); }
    }
}
