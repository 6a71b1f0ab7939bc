/*
 * Turns an enemy's behaviour state and heading into a small indicator drawn in the front layer
 * next to the enemy. Its owner writes Location, Theta and Status each frame, as FinalBoss.Update
 * does, and Update then advances a frame counter that drives sweat spawning and the sine-based
 * sway and bob. The offsets computed in Update are read only by the matching branch of
 * DrawFrontLayer, which places the icon STATUS_DISPLACEMENT units out at theta + 90 degrees.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MindBender
{
    /// <summary>
    /// Icon above an enemy: sweat drops while it flees, a swaying search icon while it searches,
    /// and a bobbing alert icon while it attacks.
    /// </summary>
    public class EnemyStatus : ParticleEffect
    {
        //const
        public const int SWEAT_FIRE_FREQUENCY = 20;
        public const int MAX_SWEAT_PARTICLES = 5;
        public const int MAX_SWEAT_LIFE_SPAN = 20;
        public const int MIN_SWEAT_LIFE_SPAN = 10;
        public const float MAX_SWEAT_PARTICLE_SPEED = 1f;
        public const float MIN_SWEAT_PARTICLE_SPEED = 0.5f;
        public const float START_SWEAT_SIZE = 10f;
        /// <summary>
        /// Used as 15 degrees either way twice: the spread of sweat angles and the peak search
        /// sway.
        /// </summary>
        public const float MAX_DELTA_THETA_RANGE = 15f;
        public const float STATUS_DISPLACEMENT = 10f;
        public const float STATUS_SIZE = 20f;
        /// <summary>
        /// The same rate drives both the search sway and the attack bob.
        /// </summary>
        public const float STATUS_ROTATE_SPEED = 5f;
        public const float MAX_DELTA_DISPLACEMENT_RANGE = 5f;
        /// <summary>
        /// Centre of a 1024x1536 texture scaled by 1/8; drawn at scale 0.078125 = 10/128.
        /// </summary>
        public static Vector2 STATUS_ORIGIN = new Vector2(1024f / 8f, 1536f / 8f);

        //fields
        private float theta;
        /// <summary>
        /// Counts Update calls from 0 and is never reset, so the sweat schedule and sine phase
        /// carry on across state changes.
        /// </summary>
        private int frame_count;
        private int status;
        private float delta_theta;
        private float delta_displacement;

        public EnemyStatus(Level level, Vector2 location, float theta) :
            base(level, location, MAX_SWEAT_PARTICLES, 0)
        {
            this.theta = theta;
            frame_count = 0;
            // Starts in the chill state, which matches none of the branches, so nothing is spawned
            // or drawn until Status is set to flee, search or attack.
            status = EnemyController.STATE_CHILL;
            delta_theta = 0;
            delta_displacement = 0;
        }

        public override void Update()
        {
            frame_count += 1;
            // A sweat drop every 20 frames; with lives of 10 to 20 frames, the pool of 5 is never
            // exhausted.
            if (status == EnemyController.STATE_FLEE && frame_count % SWEAT_FIRE_FREQUENCY == 0)
            {
                Particle particle = alpha_particles.GetNext();
                int life_span = Util.GetRandomInt(MIN_SWEAT_LIFE_SPAN, MAX_SWEAT_LIFE_SPAN);
                // Offset by 90 so drops leave from the enemy's theta-based frame, within ±15
                // degrees.
                float particle_theta = 90f + Util.GetRandomFloat(theta - MAX_DELTA_THETA_RANGE, theta + MAX_DELTA_THETA_RANGE);
                Vector2 random_variable_radius = Util.GetRandomVariableRadiusVector(particle_theta, MIN_SWEAT_PARTICLE_SPEED,
                MAX_SWEAT_PARTICLE_SPEED);
                // The drop starts 10 units out along particle_theta and is rotated by
                // particle_theta - 90, the random heading alone; e.g. theta 0 and a random pick of
                // 5 give particle_theta 95 and rotation 5.
                particle.Reset(location + Util.GetVector(STATUS_DISPLACEMENT, particle_theta), //location
                    random_variable_radius,
                    Data.sweat_drop_texture,
                    Data.sweat_particle_instructions, START_SWEAT_SIZE,
                    life_span, particle_theta - 90f);
            }
            else if (status == EnemyController.STATE_SEARCH)
            {
                // Swings the icon by up to ±15 degrees; phase advances 5 per frame.
                delta_theta = Util.Sin(frame_count * STATUS_ROTATE_SPEED) * MAX_DELTA_THETA_RANGE;
            }
            else if (status == EnemyController.STATE_ATTACK)
            {
                // Bobs the alert icon up to ±5 units from its resting offset.
                delta_displacement = Util.Sin(frame_count * STATUS_ROTATE_SPEED) * MAX_DELTA_DISPLACEMENT_RANGE;
            }

            this.UpdateParticles();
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

            // Rotation is theta + delta_theta + 180 degrees, so with theta 0 the icon is turned
            // half a turn and sways by up to 15 either side.
            if (status == EnemyController.STATE_SEARCH)
            {
                sprite_batch.Draw(Data.search_texture, location + Util.GetVector(STATUS_DISPLACEMENT, theta + 90), null, Color.White,
                    Util.DegreeToRadian(theta + delta_theta + 180), EnemyStatus.STATUS_ORIGIN,
                         0.078125f, SpriteEffects.None, 1f);
            }
            else if (status == EnemyController.STATE_ATTACK)
            {
                // The bob changes only the distance: at delta_displacement -5 the icon sits 5
                // units out, at +5 it sits 15.
                sprite_batch.Draw(Data.alert_texture, location + Util.GetVector(STATUS_DISPLACEMENT + delta_displacement, theta + 90), null, Color.White,
                    Util.DegreeToRadian(theta + 180), EnemyStatus.STATUS_ORIGIN,
                         0.078125f, SpriteEffects.None, 1f);
            }
        }

        public override void DrawAdditive(SpriteBatch sprite_batch)
        {

        }

        /// <summary>
        /// Heading in degrees, used both for the icon rotation and, offset by 90, for where the
        /// icon and drops appear.
        /// </summary>
        public float Theta
        {
            get
            {
                return theta;
            }
            set
            {
                this.theta = value;
            }
        }

        /// <summary>
        /// Compared against EnemyController state codes in both Update and DrawFrontLayer; any
        /// other value shows nothing.
        /// </summary>
        public int Status
        {
            get
            {
                return status;
            }
            set
            {
                this.status = value;
            }
        }
    }
}
