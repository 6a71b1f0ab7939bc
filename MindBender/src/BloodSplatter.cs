/*
 * A one-shot blood burst. The constructor launches every particle at once from the given location,
 * each with a random velocity up to MAX_BLOOD_PARTICLE_SPEED and a random lifespan between the MIN
 * and MAX bounds. No particles are emitted after that. Each Update advances the particles and
 * removes the effect from the level once the particle update leaves is_done set. Only the front
 * layer draws anything.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Box2DX.Dynamics;
using Box2DX.Common;
using Box2DX.Collision;

namespace MindBender
{
    public class BloodSplatter : ParticleEffect
    {
        public const int MAX_BLOOD_PARTICLES = 100;
        public const int MAX_BLOOD_LIFE_SPAN = 60;
        public const int MIN_BLOOD_LIFE_SPAN = 10;
        public const float MAX_BLOOD_PARTICLE_SPEED = 10f;
        public const float START_BLOOD_SIZE = 10f;
        public BloodSplatter(Level level, Vector2 location) : base(level, location, MAX_BLOOD_PARTICLES, 0)
        {
            // Fills the whole pool of MAX_BLOOD_PARTICLES, the same count passed to the base
            // constructor, so the burst is as large as the pool allows.
            for (int i = 0; i < MAX_BLOOD_PARTICLES; ++i)
            {
                Particle alpha_particle = alpha_particles.GetNext();
                alpha_particle.Reset(this.location, Util.GetRandomVariableRadiusVector(MAX_BLOOD_PARTICLE_SPEED), Data.fill_circle, Data.blood_splatter_instructions, START_BLOOD_SIZE, Util.GetRandomInt(MIN_BLOOD_LIFE_SPAN, MAX_BLOOD_LIFE_SPAN), 0.0f);
            }
        }
        public override void Update()
        {
            // The flag is preset to true, so RemoveFromLevel below runs only when UpdateParticles
            // leaves it true.
            this.is_done = true;
            UpdateParticles();
            if (this.is_done)
            {
                RemoveFromLevel();
            }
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
        public override void DrawAdditive(SpriteBatch sprite_batch)
        {
        }
    }
}
