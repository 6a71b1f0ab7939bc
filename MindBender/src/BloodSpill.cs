/*
 * Spawns a burst of blood particles at one point when constructed, then updates them each frame
 * and removes itself from the level when the update leaves it marked done. The constructor fills
 * every particle up front, so later updates only age and draw them, and only the front layer draws
 * anything.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MindBender
{
    /// <summary>
    /// Essentially just spawns several small bits of blood.
    /// </summary>
    public class BloodSpill : ParticleEffect
    {
        public const int MAX_BLOOD_PARTICLES = 20;
        public const int MAX_BLOOD_LIFE_SPAN = 50;
        public const int MIN_BLOOD_LIFE_SPAN = 10;
    
        public const float MAX_BLOOD_PARTICLE_SPEED = 10.0f;
        public const float START_BLOOD_SIZE = 10.0f;

        public BloodSpill(Level level, Vector2 location)
            : base(level, location, BloodSpill.MAX_BLOOD_PARTICLES, 0) //blood spill doesn't have a visual
        {
            // All MAX_BLOOD_PARTICLES drops start together, each with a random direction and speed
            // up to MAX_BLOOD_PARTICLE_SPEED and a life span drawn from the MIN to MAX range.
            for (int i = 0; i < MAX_BLOOD_PARTICLES; i++)
            {
                //give each drop a random velocity and life span
                Particle p = alpha_particles.GetNext();
                p.Reset(this.location, Util.GetRandomVariableRadiusVector(MAX_BLOOD_PARTICLE_SPEED), Data.fill_circle,
                    Data.blood_splatter_instructions, START_BLOOD_SIZE, Util.GetRandomInt(MIN_BLOOD_LIFE_SPAN, MAX_BLOOD_LIFE_SPAN), 0f);
                
            }
        }
        
        public override void Update()
        {
            // The flag is set before UpdateParticles, so the effect is removed unless that call
            // clears it.
            is_done = true;
            UpdateParticles();
            if (is_done)
            {
                RemoveFromLevel();
            }
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            //do nothing
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            //do nothing
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            // Front layer is the only pass that draws the drops.
            DrawAlphaParticles(sprite_batch);
        }
        
        public override void DrawAdditive(SpriteBatch sprite_batch)
        {
            //do nothing
        }
    }
}
