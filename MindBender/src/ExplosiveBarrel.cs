/*
 * A destructable barrel that explodes once. It can be set off either by ApplyDamage draining hp,
 * with a short invincibility window after each accepted hit, or by Detonate setting a flag. Update
 * checks both and calls Explode. Explode damages and pushes nearby Destructable objects in two
 * distance rings, removes the barrel, queues an ExplosionForce and a LargeExplosion on the level's
 * InsertionQueue, and sets destroyed so it does nothing on any later call. AddtoLevelGrid
 * registers the barrel in the 2x2 group of grid blocks nearest its position.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Box2DX.Common;
using Box2DX.Collision;

using ContentLibrary;

namespace MindBender
{
    public class ExplosiveBarrel : DynamicObject, Destructable
    {
        #region Constants

        public const float EXPLOSIVE_BARREL_SIZE = 40;
        public const float EXPLOSIVE_BARREL_EXPLOSION_DAMAGE = 30;
        public const float EXPLOSIVE_BARREL_EXPLOSION_SPLASH_DAMAGE = 20;
        public const float EXPLOSIVE_BARREL_EXPLOSION_CRITICAL_RADIUS = 65;
        public const float EXPLOSIVE_BARREL_EXPLOSION_RADIUS = 90;
        public const float EXPLOSIVE_BARREL_EXPLOSION_STRENGTH = 120;
        public const float EXPLOSIVE_BARREL_PUSH_FORCE = 50;
        /// <summary>
        /// Any single accepted hit of 5 or more damage empties hp in one go.
        /// </summary>
        public const float EXPLOSIVE_BARREL_HP = 5;
        /// <summary>
        /// Number of Update ticks after an accepted hit during which further hits are ignored.
        /// </summary>
        public const int EXPLOSIVE_BARREL_INVINCIBILITY = 10;

        #endregion Constants

        #region Fields

        public float hp;
        /// <summary>
        /// Starts at 0 and is decremented on every Update with no floor, so it goes negative while
        /// the barrel is idle; ApplyDamage only checks whether it is at or below zero.
        /// </summary>
        public float invincibility;

        /// <summary>
        /// destroyed stops Explode from running twice; detonated is set by Detonate and acted on in
        /// the next Update.
        /// </summary>
        private bool destroyed;
        private bool detonated;

        #endregion Fields

        #region Constructors

        public ExplosiveBarrel(
            Level level, 
            float location_x, float location_y
            ) : base(level)
        {
            hp = EXPLOSIVE_BARREL_HP;

            BodyInstructions body_instructions = Data.explosive_barrel_body_instructions;

            this.SetBody(body_instructions, location_x, location_y);
            this.AddController(new PsychicController(this));
        }

        #endregion Constructors

        #region Methods

        public override void Update()
        {
            // After a hit sets this to 10, ten Updates bring it back to 0, and only then are hits
            // accepted again.
            this.invincibility--;
            if (this.hp <= 0)
            {
                this.Explode();
            }
            // If hp and detonated both trigger in the same tick, the second Explode call does
            // nothing because destroyed is already set.
            if (this.detonated)
            {
                this.Explode();
            }
        }
        public override void Collide(PhysicsObject physics_object, float speed)
        {
            if (physics_object is Button)
            {
                ((Button)physics_object).Press();
            }
        }

        public void ApplyDamage(float damage)
        {
            // Hits that arrive during the window are dropped, not stored for later.
            if (this.invincibility <= 0)
            {
                hp -= damage;
                this.invincibility = EXPLOSIVE_BARREL_INVINCIBILITY;
            }
        }

        public void Detonate()
        {
            // The explosion happens in the barrel's next Update, not inside the caller.
            detonated = true;
            
        }

        private void Explode()
        {
            if (!destroyed)
            {
                // Damage and push nearby destructable objects
                Box2DX.Common.Vec2 pushing_force;
                // Every Destructable in level.GameObjects is cast to PhysicsObject for its body,
                // so this loop depends on each of them being one.
                foreach (GameObject game_object in level.GameObjects)
                {
                    // Objects closer than 65 take the full 30 damage, objects from 65 up to 90
                    // take 20 splash damage, and objects at 90 or farther are untouched. For
                    // example, an object 70 away fails the first test, passes the second and takes
                    // 20.
                    if (game_object is Destructable &&
                        Vec2.Distance(this.Body.GetPosition(), ((PhysicsObject)game_object).Body.GetPosition()) <
                        EXPLOSIVE_BARREL_EXPLOSION_CRITICAL_RADIUS)
                    {
                        ((Destructable)game_object).ApplyDamage(EXPLOSIVE_BARREL_EXPLOSION_DAMAGE);

                        //apply push
                        pushing_force = ((PhysicsObject)game_object).Body.GetPosition() - this.Body.GetPosition();
                        // The push is a unit vector from the barrel to the object, scaled to 50
                        // and applied at the object's world center, so it adds no torque.
                        pushing_force.Normalize();
                        pushing_force = pushing_force * EXPLOSIVE_BARREL_PUSH_FORCE;
                        ((PhysicsObject)game_object).Body.ApplyForce(pushing_force,
                            ((PhysicsObject)game_object).Body.GetWorldCenter());
                    }
                    else if (game_object is Destructable &&
                        Vec2.Distance(this.Body.GetPosition(), ((PhysicsObject)game_object).Body.GetPosition()) <
                        EXPLOSIVE_BARREL_EXPLOSION_RADIUS)
                    {
                        ((Destructable)game_object).ApplyDamage(EXPLOSIVE_BARREL_EXPLOSION_SPLASH_DAMAGE);

                        //apply push
                        pushing_force = ((PhysicsObject)game_object).Body.GetPosition() - this.Body.GetPosition();
                        pushing_force.Normalize();
                        pushing_force = pushing_force * EXPLOSIVE_BARREL_PUSH_FORCE;
                        ((PhysicsObject)game_object).Body.ApplyForce(pushing_force,
                            ((PhysicsObject)game_object).Body.GetWorldCenter());
                    }
                }
                this.RemoveFromLevel();
                // The ExplosionForce uses radius 90, the same outer radius as the splash ring,
                // with strength 120.
                level.InsertionQueue.Enqueue(new ExplosionForce(
                    level, this.Body.GetPosition().X, this.Body.GetPosition().Y, EXPLOSIVE_BARREL_EXPLOSION_RADIUS, EXPLOSIVE_BARREL_EXPLOSION_STRENGTH));
                level.InsertionQueue.Enqueue(new LargeExplosion(level, Util.Convert(Body.GetPosition())));

                this.destroyed = true;
            }
        }

        #region Draw

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            return;
        }

        public override void Draw(SpriteBatch sprite_batch)
        {

            Vector2 position = Util.Convert(this.Body.GetPosition());

            Vector2 origin = new Vector2(
                Data.explosive_barrel_texture.Width / 2.0f,
                Data.explosive_barrel_texture.Height / 2.0f
                );

            // The origin is the texture center, so the sprite rotates with the body about its
            // position. The scale maps the texture width to 40 units; an 80-pixel-wide texture,
            // for example, is drawn at 0.5.
            float scale = EXPLOSIVE_BARREL_SIZE / Data.explosive_barrel_texture.Width;

            sprite_batch.Draw(Data.explosive_barrel_texture, position, null, Color.White, this.Body.GetAngle(), origin, scale, SpriteEffects.None, 0);
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            return;
        }

        #endregion Draw

        public override void AddtoLevelGrid()
        {
            LevelGridBlock overlapping_grid = level.LevelGrid.GetBlock(this.Body.GetPosition());
            Vector2 location = Util.Convert(Body.GetPosition());
            int dx = 0;
            int dy = 0;
            // When the barrel sits past the center of its block on an axis, it takes that block
            // and the next one on that axis (offsets 0..1); otherwise it takes the previous one
            // and its own block (-1..0).
            if (location.X > overlapping_grid.BlockCenter.X)
            {
                dx = 0;
            }
            else
            {
                dx = -1;
            }

            if (location.Y > overlapping_grid.BlockCenter.Y)
            {
                dy = 0;
            }
            else
            {
                dy = -1;
            }

            // For example, in block (5,5), lying right of and below the center gives blocks (5,5),
            // (6,5), (5,6) and (6,6); lying left of the center and below it gives (4,5), (5,5),
            // (4,6) and (5,6).
            for (int i = dx; i <= dx + 1; i++)
            {
                for (int j = dy; j <= dy + 1; j++)
                {
                    LevelGridBlock level_grid_block = overlapping_grid.GetBlock(i, j);
                    // Offsets that fall outside the grid come back as null and are skipped.
                    if (level_grid_block != null)
                    {
                        level_grid_block.ContainedObjects.Add(this);
                    }

                }
            }
        }

        #endregion Methods

        public override GameObjectSource GetSource()
        {
            return new GameObjectSource(
                GameObjectContent.EXPLOSIVE_BARREL,
                this.Body.GetPosition());
        }

        public override string GetTypeInfo()
        {
            return "Explosive Barrel";
        }
    }
}
