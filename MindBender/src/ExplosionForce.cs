/*
 * A one-update push effect. Its constructor makes a sensor body from the vortex body instructions
 * and records a push force with the given strength and radius. The first Update removes it, so it
 * exists in the world only between insertion and that Update. It deals no contact damage, draws
 * nothing and stays out of the level grid, and it exposes its push settings through the Psychic
 * properties.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;
using Box2DX.Dynamics;
using ContentLibrary;

namespace MindBender
{
	public class ExplosionForce : PhysicsObject, Psychic
	{
        int psychic_force;
        float psychic_strength;
        float psychic_radius;

        public ExplosionForce(Level level, float location_x, float location_y, 
            float explosion_radius, float explosion_strength) : base(level)
        {
            // Always starts as PSYCHIC_PUSH, though the property setter can change it later.
            psychic_force = Constants.PSYCHIC_PUSH;
            psychic_strength = explosion_strength;
            psychic_radius = explosion_radius;

            BodyInstructions binst = Data.vortex_body_instructions;
            // As a sensor, the body overlaps other bodies instead of pushing them through
            // collision response.
            binst.SetAsSensor();

            SetBody(binst, location_x, location_y);
        }

        public override void Update() 
        {
            // Removes itself on its first Update, so the explosion lasts for a single update.
            RemoveFromLevel();
        }

        public override void Collide(PhysicsObject physics_object, float speed) 
        { 
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch) { }
        public override void Draw(SpriteBatch sprite_batch) { }
        public override void DrawFrontLayer(SpriteBatch sprite_batch) { }

        public override void AddtoLevelGrid() { }
        public override GameObjectSource GetSource() { return new GameObjectSource(Constants.EXPLOSION_FORCE_INDEX, this.Body.GetPosition()); }

        public override string GetTypeInfo()
        {
            return "Explosion Force";
        }
    
        /// <summary>
        /// The force, strength and radius stay readable and writable for its short lifetime.
        /// </summary>
        public int PsychicForce
        {
            get { return psychic_force; }
            set { psychic_force = value; }
        }

        public float PsychicStrength
        {
            get { return psychic_strength; }
            set { psychic_strength = value; }
        }

        public float PsychicRadius
        {
            get { return psychic_radius; }
            set { psychic_radius = value; }
        }
	}
}
