/*
 * Plays a one-shot explosion burst. The constructor gives 20 smoke particles and 10 fire particles
 * the same starting point with a random velocity, life span and starting angle, then plays the
 * Explosion cue. Update sets is_done, runs UpdateParticles and removes the effect if is_done is
 * still set, so only UpdateParticles can keep it alive. Smoke is drawn in the front-layer pass and
 * fire in the additive pass.
 */
using Microsoft.Xna.Framework;

namespace MindBender
{
    public class LargeExplosion : ParticleEffect
    {

        #region Constants

        public const int MAX_SMOKE_PARTICLES = 20;
        public const int MAX_SMOKE_LIFE_SPAN = 35;
        public const int MIN_SMOKE_LIFE_SPAN = 25;
        public const float MAX_SMOKE_PARTICLE_SPEED = 4;
        public const float START_SMOKE_SIZE = 20;

        public const int MAX_EXPLOSION_PARTICLES = 10;
        public const int MAX_EXPLOSION_LIFE_SPAN = 60;
        public const int MIN_EXPLOSION_LIFE_SPAN = 30;
        public const float MAX_EXPLOSION_PARTICLE_SPEED = 6;
        public const float START_EXPLOSION_SIZE = 100;

        #endregion Constants

        public LargeExplosion(Level level, Vector2 location)
            : base(level, location, MAX_SMOKE_PARTICLES, MAX_EXPLOSION_PARTICLES )
        {
            for (int i = 0; i < MAX_SMOKE_PARTICLES; i++)
            {
                // Smoke goes into the alpha set and is drawn by DrawAlphaParticles in the front
                // layer.
                Particle particle = alpha_particles.GetNext();
                particle.Reset(
                    this.location,
                    Util.GetRandomVariableRadiusVector(MAX_SMOKE_PARTICLE_SPEED),
                    Data.smoke_texture,
                    Data.black_white_fade_instructions,
                    START_SMOKE_SIZE,
                    Util.GetRandomInt(MIN_SMOKE_LIFE_SPAN, MAX_SMOKE_LIFE_SPAN),
                    Util.GetRandomFloat(0, 360));
            }
            for (int i = 0; i < MAX_EXPLOSION_PARTICLES; i++)
            {
                // Fire goes into the additive set and is drawn by DrawAdditiveParticles.
                Particle particle = additive_particles.GetNext();
                particle.Reset(
                    this.location,
                    Util.GetRandomVariableRadiusVector(MAX_EXPLOSION_PARTICLE_SPEED),
                    Data.fire_texture,
                    Data.fire_fade_instructions,
                    START_EXPLOSION_SIZE,
                    Util.GetRandomInt(MIN_EXPLOSION_LIFE_SPAN, MAX_EXPLOSION_LIFE_SPAN),
                    Util.GetRandomFloat(0, 360));
            }

            Data.sound_bank.PlayCue("Explosion");
        }

        #region Methods

        public override void Update()
        {
            // Set before UpdateParticles runs; only that call, between here and the check below,
            // can clear it.
            this.is_done = true;

            this.UpdateParticles();

            if (this.is_done)
            {
                this.RemoveFromLevel();
            }
        }

        #region Draw

        public override void DrawBackLayer(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {
            return;
        }
        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {
            return;
        }
        public override void DrawFrontLayer(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {
            this.DrawAlphaParticles(sprite_batch);
        }

        public override void DrawAdditive(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {
            this.DrawAdditiveParticles(sprite_batch);
        }

        #endregion Draw

        #endregion Methods
    }
}
