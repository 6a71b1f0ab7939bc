/*
 * A Box2D controller that, on each physics step, sums the forces on one target body from every
 * Psychic object in its level and applies the total at the body's world centre. Each source within
 * its PsychicRadius adds a pull toward it, a push away, a sideways swirl in either direction, or a
 * strong shockwave, chosen by its PsychicForce and scaled by its PsychicStrength. A Cursor target
 * only reacts to ExplosionForce sources. Scientist targets are also marked scared, with the block
 * and timestamp of the source recorded. A shockwave also detonates an ExplosiveBarrel target.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;

using Box2DX.Dynamics;
using Box2DX.Dynamics.Controllers;

namespace MindBender
{
    /// <summary>
    /// A controller that allows the object to apply psychic forces.
    /// </summary>
    class PsychicController : Controller
    {
        // Physics controller stuff
        public const float PULL_POWER = 1f;
        public const float PUSH_POWER = 1f;
        public const float RADIAL_POWER = 1f;
        public const float SHOCKWAVE_POWER = 1000f;
        public const float SCIENTIST_AMPLIFIER = 1f;
        private PhysicsObject control_target;
        /// <summary>
        /// Taken from the target at construction; every step scans this level's GameObjects for
        /// force sources.
        /// </summary>
        private Level level;

        public PsychicController(PhysicsObject control_target)
        {
            this.control_target = control_target;
            this.level = control_target.Level;
        }
        /// <summary>
        /// Applies the psychic forces of the physics object.
        /// </summary>
        public override void Step(TimeStep step)
        {
            // Rebuilt from zero on each step and applied once at the end, so forces from several
            // sources in range add together.
            Vec2 force = new Vec2(0f, 0f);
            // For every other game object
            foreach (GameObject obj in level.GameObjects)
            {
                // The cursor is only affected by explosion forces.
                if ((control_target is Cursor) && !(obj is ExplosionForce))
                    continue;
                // Check to see it is a psychic object, we are not the psychic object,
                // and the psychic object is close enough
                if (obj != control_target && obj is Psychic)
                {
                    // The casts assume every Psychic game object is also a PhysicsObject with a
                    // body.
                    Vec2 obj_location = ((PhysicsObject)obj).Body.GetPosition();
                    Vec2 target_location = control_target.Body.GetPosition();

                    // Checks to see if it is within range.
                    if ((target_location - obj_location).Length() < ((Psychic)obj).PsychicRadius)
					{
						// PsychicStrength scales every force kind below, and a negative value
						// reverses its direction; sources at or beyond PsychicRadius add nothing.
						float sign = ((Psychic)obj).PsychicStrength;
						
						// Applies the force on the body.
						if (((Psychic)obj).PsychicForce == (Constants.PSYCHIC_PULL))
						{							
							// Only a Cursor pulling a Scientist marks it scared and records where
							// and when the cursor was; other pull sources use the plain branch.
							if(control_target is Scientist && obj is Cursor)
							{
				                ((Scientist)control_target).Scared = true;
								((Scientist)control_target).LastSeenBlock = level.LevelGrid.GetBlock(((Cursor)obj).Body.GetPosition());
				                ((Scientist)control_target).LastSeenTime = System.Diagnostics.Stopwatch.GetTimestamp();
				                ((Scientist)control_target).IsUnderForce = true;
								
								// Apply pull forces
                                Vec2 pull = obj_location - target_location;
                                // Unit vector toward the source times strength: a source 3 right
                                // and 4 up with strength 2 gives (0.6, 0.8) × 2 = (1.2, 1.6).
                                pull.Normalize();
                                pull *= sign;
								force += pull * PULL_POWER * SCIENTIST_AMPLIFIER;
							}
							else
							{
								// Apply pull forces
                                Vec2 pull = obj_location - target_location;
                                pull.Normalize();
                                pull *= sign;
								force += pull * PULL_POWER;
							}
						}
						
						// Applies the force on the body
						if (((Psychic)obj).PsychicForce == (Constants.PSYCHIC_PUSH))
						{
							// Any push source scares a Scientist, recording the source's block and
							// the current Stopwatch timestamp.
							if(control_target is Scientist)
							{
				                ((Scientist)control_target).Scared = true;
								((Scientist)control_target).LastSeenBlock = level.LevelGrid.GetBlock(((PhysicsObject)obj).Body.GetPosition());
				                ((Scientist)control_target).LastSeenTime = System.Diagnostics.Stopwatch.GetTimestamp();
				                ((Scientist)control_target).IsUnderForce = true;
								
								// Apply push forces
								Vec2 push = target_location - obj_location;
                                push.Normalize();
                                push *= sign;
								force += push * PUSH_POWER * SCIENTIST_AMPLIFIER;
							}
							else
							{
                                // Same as the pull with the direction reversed, pointing away from
                                // the source.
                                Vec2 push = (target_location - obj_location);
                                push.Normalize();
                                push *= sign;
								force += push * PUSH_POWER;
							}
						}
						
						// Applies the clockwise rotating force on the body
						if (((Psychic)obj).PsychicForce == (Constants.PSYCHIC_CLOCKWISE))
						{
							if(control_target is Scientist)
							{
				                ((Scientist)control_target).Scared = true;
								((Scientist)control_target).LastSeenBlock = level.LevelGrid.GetBlock(((Cursor)obj).Body.GetPosition());
				                ((Scientist)control_target).LastSeenTime = System.Diagnostics.Stopwatch.GetTimestamp();
				                ((Scientist)control_target).IsUnderForce = true;
							}
							
							// Outward unit vector from source to target; Normalize returns the old
							// length, which is kept as the radius.
							Vec2 dist_normal = target_location - obj_location;
							float dist = dist_normal.Normalize();
							
							Vec2 normal_velocity_source = Vec2.Dot(control_target.Body.GetLinearVelocity(), dist_normal) * dist_normal;
							// Removing the radial part of the velocity leaves the sideways speed
							// around the source.
							Vec2 tangent_velocity_source = control_target.Body.GetLinearVelocity() - normal_velocity_source;
							float mag_tangent_velocity_source = tangent_velocity_source.Length();
							
							// Centripetal term m·v²/r along the outward normal: mass 2, sideways
							// speed 3 and radius 6 give 2 × 9 / 6 = 3.
							Vec2 projected_velocity = dist_normal * (control_target.Body.GetMass() * (mag_tangent_velocity_source * mag_tangent_velocity_source) / dist);

							
							Vec2 rotated_pull = Util.Turn(dist_normal * sign * RADIAL_POWER, 90);
							
							// Subtracting that outward term adds an equal inward part, so a
							// faster-circling target is drawn harder toward the source.
							Vec2 modified_pull = rotated_pull - projected_velocity;
							
							// Normalize returns the combined magnitude, and the next line caps it
							// at three times the strength: strength 1 and magnitude 5 give 3.
							float strength = modified_pull.Normalize();
							
							//surface pull
							modified_pull *= System.Math.Min(strength, sign * 3);
							
							force += modified_pull;
						}
						
						if (((Psychic)obj).PsychicForce == (Constants.PSYCHIC_COUNTERCLOCKWISE))
						{
							if(control_target is Scientist)
							{
				                ((Scientist)control_target).Scared = true;
								((Scientist)control_target).LastSeenBlock = level.LevelGrid.GetBlock(((Cursor)obj).Body.GetPosition());
				                ((Scientist)control_target).LastSeenTime = System.Diagnostics.Stopwatch.GetTimestamp();
				                ((Scientist)control_target).IsUnderForce = true;
							}
							
							Vec2 dist_normal = target_location - obj_location;
							float dist = dist_normal.Normalize();
							
							Vec2 normal_velocity_source = Vec2.Dot(control_target.Body.GetLinearVelocity(), dist_normal) * dist_normal;
							Vec2 tangent_velocity_source = control_target.Body.GetLinearVelocity() - normal_velocity_source;
							float mag_tangent_velocity_source = tangent_velocity_source.Length();
							
							Vec2 projected_velocity = dist_normal * (control_target.Body.GetMass() * (mag_tangent_velocity_source * mag_tangent_velocity_source) / dist);

							
							// Identical to the clockwise case except that Util.Turn receives -90
							// instead of 90.
							Vec2 rotated_pull = Util.Turn(dist_normal * sign * RADIAL_POWER, -90);
							
							Vec2 modified_pull = rotated_pull - projected_velocity;
							
							float strength = modified_pull.Normalize();
							
							//surface pull
							modified_pull *= System.Math.Min(strength, sign * 3);
							
							force += modified_pull;
						}
						
						if (((Psychic)obj).PsychicForce == (Constants.PSYCHIC_SHOCKWAVE))
						{
							if(control_target is Scientist)
							{
				                ((Scientist)control_target).Scared = true;
								((Scientist)control_target).LastSeenBlock = level.LevelGrid.GetBlock(((PhysicsObject)obj).Body.GetPosition());
				                ((Scientist)control_target).LastSeenTime = System.Diagnostics.Stopwatch.GetTimestamp();
				                ((Scientist)control_target).IsUnderForce = true;
							}
								
							// Unit vector away from the source times strength times
							// SHOCKWAVE_POWER; with strength 1 that is 1000, against 1 for a push.
							Vec2 dist_normal = target_location - obj_location;
							dist_normal.Normalize();
							dist_normal *= sign;
							
							force += dist_normal * SHOCKWAVE_POWER;
							
							// An ExplosiveBarrel within a shockwave's range is detonated as well
							// as pushed.
							if (control_target is ExplosiveBarrel)
							{
								((ExplosiveBarrel)control_target).Detonate();
							}
						}
						
					}
				}
			}
			
			// Apply the forces to the psychicman.
			control_target.Body.ApplyForce(force, control_target.Body.GetWorldCenter());
        }
    }
}
