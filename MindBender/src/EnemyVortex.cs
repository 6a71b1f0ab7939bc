/*
 * A pulsing sensor that drags the player's cursor toward itself. Each Update advances a frame
 * counter and folds it into a triangle wave that rises from 0 to 200 and falls back. Squaring that
 * wave sets the pull strength, so the pull builds slowly, peaks mid-cycle and fades. The same wave
 * fades the back-layer texture in and out. A companion EnemyVortexForceField, created with this
 * vortex, is updated and drawn alongside it. Through Psychic the vortex reports a REVERSE force
 * whose strength is the current pull.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Box2DX.Dynamics;
using Box2DX.Common;
using Box2DX.Collision;
using ContentLibrary;

namespace MindBender
{
    public class EnemyVortex : PhysicsObject, Psychic
    {
        public const float VORTEX_SIZE = 900;
        public const float VORTEX_PSYCHIC_STRENGTH = 100f;
        public const float VORTEX_CURSOR_PULL_STRENGTH = 15f;
        public const float VORTEX_HALF_MAX_LIFE = 200;
        public const float MIN_VORTEX_CURSOR_PULL_STRENGTH = 1f;
        private int psychic_force;
        private float psychic_radius;
        private float cursor_pull_strength;
        private EnemyVortexForceField force_field;
        private int life;
        private float periodic_progress;

        public EnemyVortex(Level level, float location_x, float location_y) : base(level)
        {
            psychic_force = (int)Force.REVERSE;
            psychic_radius = 450f;
            life = 0;
            cursor_pull_strength = 0;
            periodic_progress = 0;
            BodyInstructions instructions = Data.vortex_body_instructions;
            instructions.SetAsSensor();
            SetBody(instructions, location_x, location_y);
            // The force field takes the body's position, so it must be created after SetBody.
            force_field = new EnemyVortexForceField(this.level, Util.Convert(Body.GetPosition()), this);
        }
        public override void Update()
        {
            life++;
            // Triangle wave: life 50 gives 50, life 200 gives 200, and life 350 gives 50 again.
            periodic_progress = VORTEX_HALF_MAX_LIFE - Math.Abs(VORTEX_HALF_MAX_LIFE - life);
            // Maps the squared progress, 0 to 40000, onto a pull of 0 to 15. For example, progress
            // 100 gives 10000 of 40000, a quarter, so the pull is 3.75.
            cursor_pull_strength = Util.Interpolate(periodic_progress * periodic_progress, 0, VORTEX_HALF_MAX_LIFE * VORTEX_HALF_MAX_LIFE, 0, VORTEX_CURSOR_PULL_STRENGTH);
            force_field.Update();
            // A pull of 1 or less is skipped. Progress 51 gives about 0.98 and 52 gives about
            // 1.01, so the cursor feels nothing until the wave passes 51.
            if (cursor_pull_strength > MIN_VORTEX_CURSOR_PULL_STRENGTH)
            {
                Vec2 vec = level.Cursor.Body.GetPosition() - Body.GetPosition();
                vec.Normalize();
                // Negating the vector that runs from the vortex to the cursor makes the force
                // point back toward the vortex.
                vec *= -cursor_pull_strength;
                level.Cursor.Body.ApplyForce(vec, level.Cursor.Body.GetWorldCenter());
            }
            // The reset comes only after life reaches 401, where progress is −1. A full cycle is
            // therefore 401 updates.
            if(life > VORTEX_HALF_MAX_LIFE * 2)
            {   
                life = 0;
            }

        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
            Vector2 position = Util.Convert(Body.GetPosition());
            Vector2 origin = new Vector2(Data.vortex_texture.Width / 2f, Data.vortex_texture.Height / 2f);
            float scale = VORTEX_SIZE / Data.vortex_texture.Width;
            // The blend range −1 to 201 covers every progress value the wave produces, including
            // the −1 of the reset frame. The texture goes from transparent to opaque black as
            // progress rises.
            sprite_batch.Draw(Data.vortex_texture, position, null, Util.GetBlend(periodic_progress, -1, VORTEX_HALF_MAX_LIFE + 1, Constants.TRANSPARENT_BLACK, Constants.OPAQUE_BLACK), 0, origin, scale, SpriteEffects.None, 0.0f);
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
        }

        public override void DrawFrontLayer(SpriteBatch sprite_batch)
        {
            force_field.DrawFrontLayer(sprite_batch);
        }

        public override void AddtoLevelGrid()
        {
        }

        public override GameObjectSource GetSource()
        {
            return new GameObjectSource((int)GameObjectNames.ENEMY_VORTEX, Body.GetPosition());
        }

        public override string GetTypeInfo()
        {
            return "Enemy Vortex";
        }
        public int PsychicForce
        {
            get { return (int)Force.REVERSE; }
            set { psychic_force = value; }
        }
        public float PsychicStrength
        {
            get { return cursor_pull_strength; }
            set { cursor_pull_strength = value; }
        }
        public float PsychicRadius
        {
            get { return psychic_radius; }
            set { psychic_radius = value; }
        }
        public float PeriodicProgress
        {
            get { return periodic_progress; }
        }
    }
}
