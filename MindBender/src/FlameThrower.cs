/*
 * Sprays fire and smoke from a fixed point in the direction theta and lets the flames hurt what
 * they touch. While PowerOn is set, each Update emits one additive fire particle and one alpha
 * smoke particle aimed within 7.5 of theta. Particles already in flight keep moving after power is
 * switched off. After moving the particles, Update checks each live particle's level grid block.
 * Any object there other than a FinalBossForm2 ends the particle, and a fire particle that is
 * still damaging first deals FLAME_PARTICLE_DAMAGE to every Destructable in that block.
 */
using System;
using System.Text;
using ContentLibrary;
using Box2DX.Common;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace MindBender
{
    public class FlameThrower : ParticleEffect
    {
        public const int NUM_SMOKE_PARTICLES_PER_FRAME = 1;
        public const int MAX_SMOKE_PARTICLES = 100;
        public const int MAX_SMOKE_LIFE_SPAN = 100;
        public const int MIN_SMOKE_LIFE_SPAN = 50;
        public const float MAX_SMOKE_PARTICLE_SPEED = 6.0f;
        public const float MIN_SMOKE_PARTICLE_SPEED = 4.0f;
        public const float START_SMOKE_SIZE = 100;

        public const int NUM_EXPLOSION_PARTICLES_PER_FRAME = 1;
        public const int MAX_EXPLOSION_PARTICLES = 130;
        public const int MAX_EXPLOSION_LIFE_SPAN = 130;
        public const int MIN_EXPLOSION_LIFE_SPAN = 80;
        public const float MAX_EXPLOSION_PARTICLE_SPEED = 8.0f;
        public const float MIN_EXPLOSION_PARTICLE_SPEED = 5.0f;
        public const float START_EXPLOSION_SIZE = 60;
        
        public const float MAX_DELTA_THETA_RANGE = 7.5f;

        public const int FLAME_FIRE_FREQUENCY = 2;

        public const float FLAME_PARTICLE_DAMAGE = 2.5f;

        public const int GROUP_INDEX = -4;

        /// <summary>
        /// Centre of the emission spread; it can be changed through Theta while the thrower runs.
        /// </summary>
        private float theta;

        private int frame_count;

        /// <summary>
        /// Gates emission only; particle updates and collision checks run either way.
        /// </summary>
        private bool power_on;

        public FlameThrower(Level level, Vector2 location, float theta) : base(level, location, MAX_SMOKE_PARTICLES, MAX_EXPLOSION_PARTICLES)
        {
            this.theta = theta;
            frame_count = 0;
            power_on = false;
        }

        public override void Update()
        {
            frame_count++;

            if (power_on)
            {
                for (int i = 0; i < NUM_EXPLOSION_PARTICLES_PER_FRAME; i++)
                {

                    //grab the next particle
                    Particle particle = additive_particles.GetNext();

                    int life_span = Util.GetRandomInt(MIN_EXPLOSION_LIFE_SPAN, MAX_EXPLOSION_LIFE_SPAN);

                    // Example: with theta 90 the direction is drawn between 82.5 and 97.5 and the
                    // speed between 5 and 8.
                    Vector2 velocity = Util.GetRandomVariableRadiusVector(theta - MAX_DELTA_THETA_RANGE, theta + MAX_DELTA_THETA_RANGE, MIN_EXPLOSION_PARTICLE_SPEED, MAX_EXPLOSION_PARTICLE_SPEED);

                    //set it
                    particle.Reset(location, velocity, Data.fire_texture, Data.fire_fade_instructions, START_EXPLOSION_SIZE, life_span, Util.GetRandomFloat(360.0f));
                }

                for (int i = 0; i < NUM_SMOKE_PARTICLES_PER_FRAME; i++)
                {

                    //grab the next particle
                    Particle particle = alpha_particles.GetNext();

                    int life_span = Util.GetRandomInt(MIN_SMOKE_LIFE_SPAN, MAX_SMOKE_LIFE_SPAN);

                    Vector2 velocity = Util.GetRandomVariableRadiusVector(theta - MAX_DELTA_THETA_RANGE, theta + MAX_DELTA_THETA_RANGE, MIN_SMOKE_PARTICLE_SPEED, MAX_SMOKE_PARTICLE_SPEED);

                    //set it

		            particle.Reset(location, velocity, Data.smoke_texture, Data.flame_thrower_smoke_instructions, START_SMOKE_SIZE, life_span, Util.GetRandomFloat(360.0f));
                }
            }


            // Particles move before the collision checks, so the checks use this frame's
            // positions.
            UpdateParticles();



		    //stop at objects
		    for (int i = 0; i < alpha_particles.Length; i++)
		    {
		      //General Update
		      Particle particle = alpha_particles.Get(i);
		      if (!particle.IsDone)
		      {                
		        LevelGridBlock grid_block = level.LevelGrid.GetBlock(Util.Convert(particle.Location));

		        foreach (PhysicsObject physics_object in grid_block.ContainedObjects)
		        {
                    // Only objects other than FinalBossForm2 stop a particle; a block that holds
                    // just that boss lets it through.
                    if (!(physics_object is FinalBossForm2))
                    {
		                particle.IsDone = true;
                    }
		        }
		      }
		    }

			for (int i = 0; i < additive_particles.Length; i++)
			{
				//General Update
				Particle particle = additive_particles.Get(i);
				if (!particle.IsDone)
				{                
					LevelGridBlock grid_block = level.LevelGrid.GetBlock(Util.Convert(particle.Location));

					foreach (PhysicsObject physics_object in grid_block.ContainedObjects)
					{
                        if (!(physics_object is FinalBossForm2))
                        {
                            // Every Destructable in the block is damaged in the same pass, and the
                            // particle ends right after, so one fire particle damages each object
                            // at most once.
                            if (physics_object is Destructable && IsDamaging(particle))
                            {
                                ((Destructable)physics_object).ApplyDamage(FLAME_PARTICLE_DAMAGE);
                            }
                            particle.IsDone = true;
                        }
					}

					// The block is marked visited whenever a damaging particle is inside it, even
					// on the update in which that particle ends.
					if (IsDamaging(particle))
					{
						grid_block.Visited = true;
					}
				}
			}
        }

        /// <summary>
        /// A particle deals damage only while its marker number is below 1 and its progress is
        /// under MIN_SMOKE_LIFE_SPAN (50). For example, a marker-0 particle at progress 30 burns,
        /// but the same particle at progress 60 does not.
        /// </summary>
        public bool IsDamaging(Particle particle)
        {
            return particle.ParticleMarkerNum < 1 && particle.ParticleProgress < MIN_SMOKE_LIFE_SPAN;
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {

        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {

        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            // Smoke is drawn in the front layer, and fire in the additive pass.
            DrawAlphaParticles(sprite_batch);
        }

		public override void DrawAdditive(SpriteBatch sprite_batch)
		{
            DrawAdditiveParticles(sprite_batch);
		}

        public float Theta
        {
            get { return theta; }
            set { theta = value; }
        }

        /// <summary>
        /// Clearing this stops emission and lets the flames already emitted burn out.
        /// </summary>
        public bool PowerOn
        {
            get { return power_on; }
            set { power_on = value; }
        }
    }
}
