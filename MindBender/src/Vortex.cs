/*
 * A sensor-bodied physics object that also acts as a Psychic pull source with a fixed radius. It
 * creates a VortexForceField at its body position, then passes Update and front-layer drawing to
 * that field. It draws its own texture on the back layer, scaled to VORTEX_SIZE. It is kept out of
 * the level grid and ignores collisions.
 */
using Box2DX.Common;
using Box2DX.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using ContentLibrary;

namespace MindBender {

    public class Vortex: PhysicsObject, Psychic {

        //Constants
        public const float VORTEX_SIZE = 160.0f;
        public const float VORTEX_PSYCHIC_STRENGTH = 8.0f;

        //Psychic interface variables
        private int psychic_force;
        private float psychic_strength;
        private float psychic_radius;


        private VortexForceField force_field;

        //Constructor
        public Vortex(Level level, float location_x, float location_y) : base(level) {
            this.psychic_force = Constants.PSYCHIC_PULL;
            this.psychic_strength = VORTEX_PSYCHIC_STRENGTH;
            // The radius is half of VORTEX_SIZE, 80, so the pull reaches the drawn sprite's edge.
            this.psychic_radius = (VORTEX_SIZE / 2);

            BodyInstructions body_instructions = Data.vortex_body_instructions;
            // A Box2D sensor reports overlaps without a collision response, so objects pass
            // through the vortex.
            body_instructions.SetAsSensor();
            this.SetBody(body_instructions, location_x, location_y);

            // Built after SetBody because it reads the body's position.
            this.force_field = new VortexForceField(this.level, Util.Convert(this.Body.GetPosition()),
            this);
        }


        //Updates Vortex force_field.
        public override void Update() {
            this.force_field.Update();
        }

        /// <summary>
        /// Left empty, so contacts have no effect on the vortex.
        /// </summary>
        public override void Collide(PhysicsObject physics_object, float speed) {
        }

        //Draw main vortex sprite (graphics).
        public override void DrawBackLayer(SpriteBatch sprite_batch) {
            Vector2 location = Util.Convert(this.Body.GetPosition());
            Vector2 center = new Vector2(Data.vortex_texture.Width / 2.0f,
            Data.vortex_texture.Height / 2.0f); //center

            // Scales the texture so its drawn width equals VORTEX_SIZE; a 320-pixel texture gives
            // 0.5.
            float scale = VORTEX_SIZE / Data.vortex_texture.Width;

            // Using the texture centre as origin keeps the sprite centred on the body.
            sprite_batch.Draw(Data.vortex_texture, location, null, Color.White, 0, center,
            scale, SpriteEffects.None, 0);
        }

        //Draw inner effects. None.
        public override void Draw(SpriteBatch sprite_batch) {
        }

        //Draw outer effects.
        public override void DrawFrontLayer(SpriteBatch sprite_batch) {
            this.force_field.DrawFrontLayer(sprite_batch);
        }

        //Vortexes are not added to the level grid.
        public override void AddtoLevelGrid() {}

        public override GameObjectSource GetSource() {
            // Describes the vortex by its type index and current body position.
            return new GameObjectSource(Constants.VORTEX_INDEX, this.Body.GetPosition());
        }


        // These methods set and get this Psychic object's fields.
        public int PsychicForce {
            // Always returns a pull, no matter what value has been set.
            get { return Constants.PSYCHIC_PULL; }
            set { this.psychic_force = value; }
        }
        public float PsychicStrength {
            get { return this.psychic_strength; }
            set { this.psychic_strength = value; }
        }
        public float PsychicRadius {
            get { return this.psychic_radius; }
            set { this.psychic_radius = value; }
        }


        public override string GetTypeInfo() {
            return "Vortex";
        }
    }
}
