/*
 * A one-shot effect that fills its particle pools with smoke and fire spreading from one point and
 * plays the Explosion cue when constructed. It removes itself once UpdateParticles leaves is_done
 * true. Smoke is drawn in the front alpha layer and fire in the additive pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;

namespace MindBender
{
    public class Explosion : ParticleEffect
    {
        #region Declarations
        //Smoke statstics.
        public const int MAX_SMOKE_PARTICLES = 20;
        public const int MAX_SMOKE_LIFE_SPAN = 30;
        public const int MIN_SMOKE_LIFE_SPAN = 15;
        public const float MAX_SMOKE_PARTICLE_SPEED = 3f;
        public const float START_SMOKE_SIZE = Constants.GRID_SIZE;

        //Explosion statistic. 
        public const int MAX_EXPLOSION_PARTICLES = 10;
        public const int MAX_EXPLOSION_LIFE_SPAN = 50;
        public const int MIN_EXPLOSION_LIFE_SPAN = 30;
        public const float MAX_EXPLOSION_PARTICLE_SPEED = 4;
        public const float START_EXPLOSION_SIZE = Constants.GRID_SIZE * 5;
        #endregion

        #region Initialization
        /// <summary>
        /// Each loop fills its pool to exactly the capacity passed to the base constructor. Every
        /// particle starts at the same location with a velocity from
        /// Util.GetRandomVariableRadiusVector at the pool's maximum speed, a random life span
        /// between the MIN and MAX constants, and a random angle from 0 to 360.
        /// </summary>
        public Explosion(Level level, Vector2 location): base(level, location, MAX_SMOKE_PARTICLES, MAX_EXPLOSION_PARTICLES)
        {
            //Intialize smoke particles. 
            for (int i = 0; i < MAX_SMOKE_PARTICLES; i++)
            {
                Particle p = alpha_particles.GetNext();
                p.Reset(this.location,
                    Util.GetRandomVariableRadiusVector(MAX_SMOKE_PARTICLE_SPEED),
                    Data.smoke_texture,
                    Data.black_white_fade_instructions,
                    START_SMOKE_SIZE,
                    Util.GetRandomInt(MIN_SMOKE_LIFE_SPAN, MAX_SMOKE_LIFE_SPAN),
                    Util.GetRandomFloat(0, 360)); 
            }

            //Initialize explsosion particles. 
            for (int i = 0; i < MAX_EXPLOSION_PARTICLES; i++)
            {
                Particle p = additive_particles.GetNext();
                p.Reset(this.location,
                    Util.GetRandomVariableRadiusVector(MAX_EXPLOSION_PARTICLE_SPEED),
                    Data.fire_texture,
                    Data.fire_fade_instructions,
                    START_EXPLOSION_SIZE,
                    Util.GetRandomInt(MIN_EXPLOSION_LIFE_SPAN, MAX_EXPLOSION_LIFE_SPAN),
                    Util.GetRandomFloat(0, 360));
            }

            //Play explosion sound. 
            Data.sound_bank.PlayCue("Explosion"); 
        }
        #endregion

        #region GameObject Methods
        public override void Update()
        {
            // is_done is set first so that, unless UpdateParticles clears it, the effect removes
            // itself in this same frame.
            is_done = true;
            UpdateParticles(); 
            
            //The explosion is done.
            if (is_done)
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

        /// <summary>
        /// Smoke comes from the alpha pool and fire from the additive pool. Level draws the
        /// additive pass after every alpha layer, so fire lies over smoke.
        /// </summary>
        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            DrawAlphaParticles(sprite_batch); 
        }

        public override void DrawAdditive(SpriteBatch sprite_batch)
        {
            DrawAdditiveParticles(sprite_batch); 
        }
        #endregion
    }
}
