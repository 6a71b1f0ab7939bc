/*
 * A splinter burst with no additive particles. The constructor fills the alpha pool once, and
 * Update removes the effect after UpdateParticles leaves is_done true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MindBender
{
    public class WoodExplosion : ParticleEffect
    {
        #region Declarations
        // Wood explosion statistics.
        public const int MAX_SPLINTER_PARTICLES = 20;
        public const int MAX_SPLINTER_LIFE_SPAN = 30; 
        public const int MIN_SPLINTER_LIFE_SPAN = 15; 
        public const float MAX_SPLINTER_PARTICLE_SPEED = 3f;
        public const float MIN_SPLINTER_SIZE = 10;
        public const float MAX_SPLINTER_SIZE = 30; 
        #endregion

        /// <summary>
        /// power scales both speed and size. With power 1, splinters get a speed bound of 3 and
        /// sizes from 10 to 30. With power 2, they get a bound of 6 and sizes from 20 to 60.
        /// </summary>
        public WoodExplosion(Level level, Vector2 location, float power)
            : base(level, location, MAX_SPLINTER_PARTICLES, 0)
        {
            //Initialize wood splinters. 
            for (int i = 0; i < MAX_SPLINTER_PARTICLES; i++)
            {
                Particle p = alpha_particles.GetNext();
                p.Reset(this.location,
                    Util.GetRandomVariableRadiusVector(power * MAX_SPLINTER_PARTICLE_SPEED),
                    Data.wood_splinter_texture,
                    Data.wood_splinter_instructions,
                    Util.GetRandomFloat(MIN_SPLINTER_SIZE * power, MAX_SPLINTER_SIZE * power),
                    Util.GetRandomInt(MIN_SPLINTER_LIFE_SPAN, MAX_SPLINTER_LIFE_SPAN),
                    Util.GetRandomFloat(0, 360)); 
            }
        }

        #region GameObject Methods
        public override void Update()
        {
            // Same pattern as Explosion: unless UpdateParticles clears is_done, the effect removes
            // itself this frame.
            is_done = true;
            UpdateParticles(); 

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

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            DrawAlphaParticles(sprite_batch);
        }

        /// <summary>
        /// Empty because the additive pool was created with size 0.
        /// </summary>
        public override void DrawAdditive(SpriteBatch sprite_batch)
        {

        }
        #endregion
    }
}
