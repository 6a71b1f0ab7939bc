/*
 * A reusable particle. The default constructor makes an inactive one with IsDone set to true and
 * no texture or instructions. Reset gives it a position, velocity, texture, instructions, size,
 * lifetime and angle, and draws a random spin rate. Update lets the instructions decide whether it
 * is done, and they may change it through the public setters. It then moves by its velocity and
 * adds the spin. Reset must run before Update or Draw, because both use the instructions or
 * texture that only Reset sets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MindBender
{
    /// <summary>
    /// A particle object.
    /// </summary>
    public class Particle
    {
        Vector2 location;
        Vector2 velocity;
        Texture2D texture;
        Color color;
        ParticleInstructions particle_instructions;
        Vector2 origin;
        /// <summary>
        /// Public through ParticleProgress so that ParticleInstructions can track how far the
        /// particle has got.
        /// </summary>
        int particle_progress;
        int particle_marker_num;
        bool is_done;
        float size;
        int max_life;
        float theta;
        /// <summary>
        /// Degrees added to theta per update, since Draw converts theta from degrees.
        /// </summary>
        float delta_theta;

        public Particle()
        {
            // default particle
            location = new Vector2(0, 0);
            velocity = new Vector2(0, 0);
            texture = null;
            color = new Color(0f, 0f, 0f, 0f);
            particle_instructions = null;
            particle_progress = 0;
            particle_marker_num = 0;
            is_done = true;
            size = 0;
            max_life = 0;

        }
        
        public void Update()
        {
            // The instructions run before the move, so any velocity they set is used in this same
            // step.
            is_done = particle_instructions.Update(this);
            location += velocity;
            theta += delta_theta;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Scales by height, so Size is the drawn height. For example, size 16 on a 64-pixel
            // texture gives 0.25.
            spriteBatch.Draw(texture, location, null, color, Util.DegreeToRadian(theta),
                origin, size / texture.Height, SpriteEffects.None, 0);
        }
        
        public void Reset(Vector2 location, Vector2 velocity, Texture2D texture, ParticleInstructions particle_instructions, float start_size, int max_life, float theta)
        {
            this.location = location;
            this.velocity = velocity;
            this.texture = texture;
            this.particle_instructions = particle_instructions;
            // The origin is the texture centre, so the particle spins around its middle.
            origin = new Vector2(texture.Width * 0.5f, texture.Height * 0.5f);
            particle_progress = 0;
            particle_marker_num = 0;
            is_done = false;
            size = start_size;
            this.max_life = max_life;
            this.theta = theta;
            // The spin rate is drawn once per Reset from the instructions' range and stays fixed
            // for the particle's life.
            this.delta_theta = Util.GetRandomFloat(particle_instructions.MinDeltaTheta, particle_instructions.MaxDeltaTheta);
            
        }

        public Vector2 Location
        {
            get { return location; }
            set { location = value; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        public int ParticleProgress
        {
            get { return particle_progress; }
            set { particle_progress = value; }
        }

        public int ParticleMarkerNum
        {
            get { return particle_marker_num; }
            set { particle_marker_num = value; }
        }

        public float Size
        {
            get { return size; }
            set { size = value; }
        }

        public bool IsDone
        {
            get { return is_done; }
            set { is_done = value; }
        }

        public float MaxLife
        {
            get { return max_life; }
        }
    }

}
