/*
 * Defines the user's cursor: a physics body with hit points and psychic points, an animated
 * sprite, a force-field effect, and a vortex and a ball it can spawn. ToggleVortex and ToggleBall
 * only set request flags under a shared cooldown, and the next Update acts on them by enqueuing
 * new objects into the level's insertion queue or removing existing ones. Update also drains pp
 * for each active object, counts down the invincibility, cooldown, stun and hurt timers, removes
 * the cursor at zero hp, and eases the drawn angle toward SpriteRotation. Collisions damage, press
 * or alert other objects.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Box2DX;
using Box2DX.Common;
using Box2DX.Collision;
using ContentLibrary;

namespace MindBender {
    /**===========================================================================
     * A cursor object controlled by the user.
     *===========================================================================**/
    public class Cursor : DynamicObject, Destructable, Psychic
    {
        public const float CURSOR_SIZE = 25; 
        
        /// <summary>
        /// Number of Update calls the cursor ignores damage after a hit; ApplyDamage sets it and
        /// Update counts it down.
        /// </summary>
        public const int CURSOR_INVINCIBILITY = 10;
        public const float CURSOR_COLLISION_DAMAGE = 5;
        public const float CURSOR_PSYCHIC_STRENGTH = 5;
        public const float CURSOR_PSYCHIC_RADIUS = 200;
        /// <summary>
        /// Per-Update pp changes: with both vortex and ball active the net change is 0.4 - 0.2 -
        /// 0.2 = 0, so pp holds steady, and with one active it regains 0.2.
        /// </summary>
        public const float CURSOR_PP_REGENERATION = 0.4f;
        public const float VORTEX_PP_DRAIN = 0.2f;
        public const float BALL_PP_DRAIN = 0.2f;
        /// <summary>
        /// Number of Update calls that pp drain and regeneration pause once pp reaches zero.
        /// </summary>
        private const float PP_STUN = 180f;
        /// <summary>
        /// Cooldown shared by ToggleVortex and ToggleBall, so toggling one also blocks the other
        /// for this many Update calls.
        /// </summary>
        private const int TOGGLE_DELAY = 20;
        /// <summary>
        /// Most degrees sprite_turn can move toward SpriteRotation in one Update.
        /// </summary>
        public const float MAX_TURN = 15;

        /// <summary>
        /// hurt_progress starts here on a hit and counts down each Update; DrawBackLayer shows the
        /// hurt effect while it is positive.
        /// </summary>
        public const int MAX_HURT_PROGRESS = 20;
        public const float HURT_TEXTURE_SIZE = 40;

        private float max_hp;
        private float hp;

        private float max_pp;
        private float pp;
        private float pp_stun;

        private int invincibility;

        private int psychic_force;
        private float psychic_strength;
        private float psychic_radius;

        /// <summary>
        /// Target angle in radians; sprite_turn holds the drawn angle in degrees and chases it.
        /// </summary>
        private float sprite_rotation;
        private int sprite_state;
        private Sprite sprite;

        /// <summary>
        /// Request flags set by the toggle methods and consumed by the next Update; has_vortex and
        /// has_ball record what currently exists.
        /// </summary>
        private bool generate_vortex;
        private bool remove_vortex;
        private bool has_vortex;

        private bool generate_ball;
        private bool remove_ball;
        private bool has_ball;

        private int toggle_delay;

        private Vortex vortex;
        private Ball ball;

        private float sprite_turn;

        private CursorForceField force_field;

        private int association;
        private int direction;

        private int hurt_progress;

        public Cursor (Level level, float location_x, float location_y, int association, int direction)
            : base (level)
        {
            // Max hp and max pp come from the same Util.Interpolate call on association, so they
            // always start equal.
            max_hp = Util.Interpolate (association, -2f, 3f, 0, 100);
            hp = max_hp;

            max_pp = Util.Interpolate (association, -2f, 3f, 0, 100);
            pp = max_pp;
            pp_stun = 0;
         
            invincibility = 0;

            psychic_force = Constants.PSYCHIC_NONE;
            psychic_strength = CURSOR_PSYCHIC_STRENGTH;
            psychic_radius = CURSOR_PSYCHIC_RADIUS;

            this.association = association;
            this.direction = direction;
            sprite_turn = Util.GetTheta (this.direction) + 90;

            hurt_progress = 0;

            BodyInstructions body_instructions = Data.cursor_body_instructions;
            // Box2D never lets shapes that share a negative group index collide with each other.
            body_instructions.SetFilterGroup (-1);
            SetBody (body_instructions, location_x, location_y);

            AddController (new CursorController( this ));
            AddController (new PsychicController (this));

            // Capacity 10 matches the ten animation frames inserted below.
            CircularArray<Texture2D> textures = new CircularArray<Texture2D> (10);
            textures.Insert (Data.E114_normal_0_texure);
            textures.Insert (Data.E114_normal_1_texure);
            textures.Insert (Data.E114_normal_2_texure);
            textures.Insert (Data.E114_normal_3_texure);
            textures.Insert (Data.E114_normal_4_texure);
            textures.Insert (Data.E114_normal_5_texure);
            textures.Insert (Data.E114_normal_6_texure);
            textures.Insert (Data.E114_normal_7_texure);
            textures.Insert (Data.E114_normal_8_texure);
            textures.Insert (Data.E114_normal_9_texure);

            sprite = new Sprite (textures, 5);

            // The force field starts at the body position; Update moves it to the cursor every
            // frame.
            force_field = new CursorForceField (level, Util.Convert (Body.GetPosition ()), this);

            // Radians: direction 1 gives PI / 2.
            sprite_rotation = direction * Constants.PI / 2;
           
        }

        public override void Update ()
        {
            Vector2 my_location = Util.Convert (Body.GetPosition ());
            // These counters keep decreasing below zero; every check on them uses <= 0 or < 0.
            invincibility--;
            toggle_delay--;
            pp_stun--;

            // Kill cursor if hp is 0
            if (hp <= 0) {
                // The Hp setter clamps at 0, but ApplyDamage writes hp directly and can push it
                // below 0, so this test uses <= rather than ==.
                RemoveFromLevel ();
                Data.sound_bank.PlayCue ("Elly Dies");

                level.InsertionQueue.Enqueue (new BloodSplatter (level, Util.Convert (Body.GetPosition ()) ) );
            }

            // Exact comparison works because the Pp setter clamps to exactly 0; pp_stun < 0 means
            // no stun is running, so a new stun starts only after the previous one has ended.
            if (pp == 0 && pp_stun < 0) {
                pp_stun = PP_STUN;
            }

            // Update pp
            if (pp_stun <= 0) {
                // Going through Pp clamps each step, and drains apply before regeneration: at pp
                // 0.1 with a vortex, 0.1 - 0.2 clamps to 0, then + 0.4 gives 0.4.
                if (has_vortex)
                    Pp -= VORTEX_PP_DRAIN;
                if (has_ball)
                    Pp -= BALL_PP_DRAIN;

                Pp += CURSOR_PP_REGENERATION;
            }

            sprite.Update (sprite_state);

            // my_location is read at the top of Update, so the force field and any new vortex or
            // ball use the position from before this frame's changes.
            force_field.Location = my_location;
            force_field.Update ();

            // Check toggle vortex
            if (generate_vortex) {
                vortex = new Vortex (level, my_location.X, my_location.Y);
                // New objects join the level through its insertion queue rather than being added
                // directly.
                level.InsertionQueue.Enqueue(vortex);
                generate_vortex = false;
                has_vortex = true;
            }

            if (remove_vortex) {
                // remove_vortex is set only while has_vortex is true, and that happens only after
                // vortex has been assigned.
                vortex.RemoveFromLevel ();
                remove_vortex = false;
                has_vortex = false;
            }

            // Check toggle ball
            if (generate_ball) {
                ball = new Ball (level, my_location.X, my_location.Y);
                level.InsertionQueue.Enqueue (ball);
                generate_ball = false;
                has_ball = true;
            }

            if (remove_ball) {
                // As with the vortex, remove_ball is set only while a ball exists.
                ball.RemoveFromLevel ();
                remove_ball = false;
                has_ball = false;
            }

            hurt_progress--;

            // Update cursor turning
            float new_angle = Util.RestrictRange (Util.RadianToDegree(SpriteRotation) - sprite_turn);

            // A difference of 40 moves sprite_turn by 15; a difference of -7 moves it by -7,
            // landing exactly on target.
            if (new_angle > MAX_TURN) {
                sprite_turn += MAX_TURN;
            } else if (new_angle < -MAX_TURN) {
                sprite_turn -= MAX_TURN;
            } else {
                sprite_turn += new_angle;
            }

            
        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
            // Destructable objects take a fixed 5 damage, and only from impacts faster than
            // Constants.DAMAGING_SPEED.
            if (physics_object is Destructable && speed > Constants.DAMAGING_SPEED) {
                ((Destructable)physics_object).ApplyDamage (CURSOR_COLLISION_DAMAGE);
            }

            if (physics_object is Button) {
                ((Button) physics_object).Press ();
            }

            // Touching a patrolling, chilling or fleeing enemy cancels its scared flag and switches
            // it to search mode.
            if ( physics_object is Enemy ) {
                if (((Enemy)physics_object).State == EnemyController.STATE_CHILL ||
                    ((Enemy)physics_object).State == EnemyController.STATE_PATROL ||
                    ((Enemy)physics_object).State == EnemyController.STATE_FLEE) {

                        ((Enemy)physics_object).Scared = false;
                        ((Enemy)physics_object).EnterSearchMode ();
                }
            }
            
        }
        
        public override float GetDamagingSpeed() {
            return Constants.CURSOR_DAMAGING_SPEED;
        }

        public void ToggleVortex ()
        {
            // A call during the cooldown is dropped, not queued.
            if (toggle_delay <= 0) {
                if (!has_vortex) {
                    generate_vortex = true;
                }
                else {
                    remove_vortex = true;
                }

                toggle_delay = TOGGLE_DELAY;
            }
            
        }

        public void ToggleBall ()
        {
            if (toggle_delay <= 0) {
                if (!has_ball) {
                    // Creating a ball also sets the energy ball psychic force.
                    PsychicForce = Constants.PSYCHIC_ENERGY_BALL;
                    generate_ball = true;
                }
                else {
                    remove_ball = true;
                }

                toggle_delay = TOGGLE_DELAY;
            }
        }

        public override void DrawBackLayer (SpriteBatch sprite_batch)
        {
            if ( hurt_progress > 0 ) {
                // The explosion texture is tinted from HURT_START_COLOR toward HURT_END_COLOR as
                // hurt_progress falls, and scaled from the default texture width to
                // HURT_TEXTURE_SIZE.
                sprite_batch.Draw ( Data.explosion_textures,
                    Util.Convert ( Body.GetPosition () ),
                    null,
                    Util.GetBlend (hurt_progress, MAX_HURT_PROGRESS, 0, Constants.HURT_START_COLOR, Constants.HURT_END_COLOR),
                    0,
                    Constants.DEFAULT_ORIGIN, 
                    HURT_TEXTURE_SIZE / Constants.DEFAULT_TEXTURE_WIDTH,
                    SpriteEffects.None,
                    0);
            }
        }

        public override void Draw (SpriteBatch sprite_batch)
        {
            // sprite_turn is kept in degrees and converted to radians only here.
            sprite.Draw (sprite_batch, Util.Convert( Body.GetPosition() ), CURSOR_SIZE, Util.DegreeToRadian (sprite_turn));
        }

        public override void DrawFrontLayer (SpriteBatch sprite_batch)
        {
            force_field.DrawFrontLayer (sprite_batch);
        }

        public void ApplyDamage (float damage)
        {
            // Hits during the invincibility window do nothing, not even the sound or the hurt
            // effect.
            if ( invincibility <= 0 ) {
                hp -= damage;
                invincibility = CURSOR_INVINCIBILITY;

                Data.sound_bank.PlayCue ("Elly Hit");
                hurt_progress = MAX_HURT_PROGRESS;
            }
            
        }

        // Creates a GameObjectSource from this GameObject
        public override GameObjectSource GetSource ()
        {
            // Stores the same values the constructor takes (position, association, direction)
            // under the cursor's type index.
            return new GameObjectSource (Constants.CURSOR_INDEX, Body.GetPosition (), association, direction );
        }

        public override String GetTypeInfo ()
        {
            return "Cursor";
        }

        // Gets/Sets

        public float Hp {
            set {
                // Clamps to [0, max_hp]; the Pp setter below follows the same pattern.
                if (value >= max_hp) {
                    hp = max_hp;
                }
                else if (value <= 0) {
                    hp = 0;
                }
                else {
                    hp = value;
                }
            }

            get {
                return hp;
            }
        }

        public float MaxHp {
            get {
                return max_hp;
            }
        }

        public float Pp {
            set {
                // Clamping to exactly 0 is what lets Update detect empty pp with ==.
                if (value >= max_pp) {
                    pp = max_pp;

                }
                else if (value <= 0) {
                    pp = 0;
                }
                else {
                    pp = value;
                }
            }

            get {
                return pp;
            }
        }

        public float MaxPp {
            get {
                return max_pp;
            }
        }

        /// <summary>
        /// ToggleBall overwrites this with PSYCHIC_ENERGY_BALL whenever it requests a new ball.
        /// </summary>
        public int PsychicForce {
            set {
                psychic_force = value;
            }

            get {
                return psychic_force;
            }
        }

        public float PsychicStrength {
            set {
                psychic_strength = value;
            }

            get {
                return psychic_strength;
            }
        }

        public float PsychicRadius {
            set {
                psychic_radius = value;
            }

            get {
                return psychic_radius;
            }
        }

        public int SpriteState {
            set {
                sprite_state = value;
            }
            get {
                return sprite_state;
            }

        }

        /// <summary>
        /// Radians; Update eases sprite_turn toward this value by up to MAX_TURN degrees per call.
        /// </summary>
        public float SpriteRotation {
            set {
                sprite_rotation = value;
            }

            get {
                return sprite_rotation;
            }
        }

        public int Association {
            get {
                return association;
            }
            // Changing association later does not recompute max_hp or max_pp.
            set {
                association = value;
            }
        }


    } // End Cursor class
} // End MindBender namespace
