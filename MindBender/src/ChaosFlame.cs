/*
 * Runs a smoke effect that spawns particles from a fixed location and removes itself from the
 * level when finished. Each Update takes one particle from the alpha pool and resets it with a
 * random velocity, lifespan and starting value. It then advances every particle through the base
 * class and checks is_done. Smoke is drawn on the back layer, and the additive particles are drawn
 * in the additive pass.
 */
using Box2DX.Common;
using Box2DX.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ContentLibrary;

namespace MindBender
{
    //A chaos flame is a smoke particle effect that emits new smoke every frame
    //and removes itself from the level once it is done.
    public class ChaosFlame : ParticleEffect
    {
        //Update parameters.
        public const int NUM_SMOKE_PARTICLES_PER_FRAME = 1;
        public const int NUM_EXPLOSION_PARTICLES_PER_FRAME = 0;

        /// <summary>
        /// Passed to the base constructor as the size of the smoke (alpha) particle pool.
        /// </summary>
        public const int MAX_SMOKE_PARTICLES = 200;
        /// <summary>
        /// These bounds go to Util.GetRandomInt for each new particle, so whether 80 itself can
        /// occur depends on that helper.
        /// </summary>
        public const int MAX_SMOKE_LIFE_SPAN = 80;
        public const int MIN_SMOKE_LIFE_SPAN = 50;
        /// <summary>
        /// This is the upper bound on the length of each new particle's random starting velocity.
        /// </summary>
        public const float MAX_SMOKE_PARTICLE_SPEED = 7;
        public const float START_SMOKE_SIZE = 100;

        public const int MAX_EXPLOSION_PARTICLES = 0;
        public const int MAX_EXPLOSION_LIFE_SPAN = 80;
        public const int MIN_EXPLOSION_LIFE_SPAN = 50;
        public const float MAX_EXPLOSION_PARTICLE_SPEED = 3;
        public const float START_EXPLOSION_SIZE = 120;

        //constructor
        public ChaosFlame(Level level, Vector2 location) :
            base(level, location, MAX_SMOKE_PARTICLES, MAX_EXPLOSION_PARTICLES)
        {
        }

        public override void Update()
        {
            //Add new particles.
            for (int i = 0; i < NUM_SMOKE_PARTICLES_PER_FRAME; i++)
            {
                // Reset sets every starting value of the pooled particle: location, velocity,
                // texture, instructions, start size, lifespan and a random 0 to 360 value as its
                // last argument.
                Particle p = alpha_particles.GetNext();
                p.Reset(location, Util.GetRandomVariableRadiusVector(MAX_SMOKE_PARTICLE_SPEED),
                    Data.smoke_texture, Data.chaos_flame_smoke_instructions,
                START_SMOKE_SIZE, Util.GetRandomInt(MIN_SMOKE_LIFE_SPAN, MAX_SMOKE_LIFE_SPAN),
                Util.GetRandomFloat(0.0f, 360));
            }

            // This runs after the spawn loop, so the newest particle is advanced in the frame it
            // was created.
            UpdateParticles();

            //Remove the effect once it is done.
            if (is_done)
            {
                // Checked after UpdateParticles, so removal reflects the state produced in this
                // frame.
                RemoveFromLevel();
            }
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            DrawAlphaParticles(sprite_batch);
        }

        public override void DrawAdditive(SpriteBatch sprite_batch)
        {
            DrawAdditiveParticles(sprite_batch);
        }
    }
}
