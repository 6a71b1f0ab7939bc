using System;
using Box2DX.Common;
using Box2DX.Dynamics;
using Box2DX.Dynamics.Controllers;
using Microsoft.Xna.Framework.Input;

namespace MindBender
{
	//The cursor controller reacts to key presses of the arrow
	//keys to control the movement of the cursor.
	public class CursorController : Controller
	{
		//Constants
		public const float CURSOR_MOVEMENT_FORCE = 5;

		public const Keys CONTROL_UP = Keys.Up;
		public const Keys CONTROL_DOWN = Keys.Down;
		public const Keys CONTROL_LEFT = Keys.Left;
		public const Keys CONTROL_RIGHT = Keys.Right;
		public const Keys CONTROL_PUSH = Keys.F;
		public const Keys CONTROL_PULL = Keys.D;
		public const Keys CONTROL_SHOCKWAVE = Keys.Space;
        public const Keys CONTROL_VORTEX = Keys.V;
        public const Keys CONTROL_ENERGY_BALL = Keys.E;

		public const float PUSH_PP_USAGE = 0.6f;
		public const float PULL_PP_USAGE = 0.6f;
		public const float CLOCKWISE_PP_USAGE = 0.6f;
		public const float COUNTERCLOCKWISE_PP_USAGE = 0.6f;
		public const float SHOCKWAVE_PP_USAGE = 100;

		//The cursor that this controller controls.
		private Cursor control_target;

		//The keyboard as the last step read it, so that a held key toggles only once.
		private KeyboardState last_state;

		//Constructor
		public CursorController(Cursor control_target)
		{
			this.control_target = control_target;
		}


		/// <summary>
		/// Runs every physics step. Movement forces are applied first, and then at most one psychic
		/// action is taken, with push beating pull, pull beating shockwave, and so on down the
		/// list.
		/// </summary>
		public override void Step(TimeStep step)
		{
			//Default Push state is None
			control_target.SpriteState = 0;

			//Read the current state of the keyboard, and determine
			//the movement of the cursor.
			KeyboardState current_state = Keyboard.GetState();
			KeyboardState previous_state = last_state;
			last_state = current_state;

			//Modify character sprite before computations are performed
            if (current_state.IsKeyDown(CONTROL_UP))
            {
                // Up takes priority over Down, and Left takes priority over Right. Holding
                // opposite keys never cancels the movement.
                if (current_state.IsKeyDown(CONTROL_LEFT))
                {
                    // The diagonal parts are scaled by sqrt(2)/2, about 0.707, so the diagonal
                    // force has the same size as the straight force. With a force of 5, each part
                    // is about 3.54.
                    control_target.Body.ApplyForce(
                        new Vec2(-CURSOR_MOVEMENT_FORCE * (float)(Math.Sqrt(2) / 2), -CURSOR_MOVEMENT_FORCE * (float)(Math.Sqrt(2) / 2)),
                        control_target.Body.GetWorldCenter());
                    // A rotation of 0 points up and increases clockwise, so up-left is -pi/4.
                    control_target.SpriteRotation = -Constants.PI / 4.0f;
                }
                else if (current_state.IsKeyDown(CONTROL_RIGHT))
                {
                    control_target.Body.ApplyForce(
                        new Vec2(CURSOR_MOVEMENT_FORCE * (float)(Math.Sqrt(2) / 2), -CURSOR_MOVEMENT_FORCE * (float)(Math.Sqrt(2) / 2)),
                        control_target.Body.GetWorldCenter());
                    control_target.SpriteRotation = Constants.PI / 4;
                }
                else
                {
                    control_target.Body.ApplyForce(new Vec2(0, -CURSOR_MOVEMENT_FORCE), control_target.Body.GetWorldCenter());
                    control_target.SpriteRotation = 0;
                }
                control_target.SpriteState = 1;
            }
            else if (current_state.IsKeyDown(CONTROL_DOWN))
            {
                if (current_state.IsKeyDown(CONTROL_LEFT))
                {
                    control_target.Body.ApplyForce(
                        new Vec2(-CURSOR_MOVEMENT_FORCE * (float)(Math.Sqrt(2) / 2), CURSOR_MOVEMENT_FORCE * (float)(Math.Sqrt(2) / 2)),
                        control_target.Body.GetWorldCenter());
                    control_target.SpriteRotation = -(3 * Constants.PI) / 4;
                }
                else if (current_state.IsKeyDown(CONTROL_RIGHT))
                {
                    control_target.Body.ApplyForce(
                        new Vec2(CURSOR_MOVEMENT_FORCE * (float)(Math.Sqrt(2) / 2), CURSOR_MOVEMENT_FORCE * (float)(Math.Sqrt(2) / 2)),
                        control_target.Body.GetWorldCenter());
                    control_target.SpriteRotation = (3 * Constants.PI) / 4;
                }
                else
                {
                    control_target.Body.ApplyForce(new Vec2(0, CURSOR_MOVEMENT_FORCE), control_target.Body.GetWorldCenter());
                    control_target.SpriteRotation = Constants.PI;
                }
                control_target.SpriteState = 1;
            }
            else if (current_state.IsKeyDown(CONTROL_LEFT))
            {
                control_target.Body.ApplyForce(new Vec2(-CURSOR_MOVEMENT_FORCE, 0), control_target.Body.GetWorldCenter());
                control_target.SpriteRotation = -Constants.PI / 2;
                control_target.SpriteState = 1;
            }
            else if (current_state.IsKeyDown(CONTROL_RIGHT))
            {
                control_target.Body.ApplyForce(new Vec2(CURSOR_MOVEMENT_FORCE, 0), control_target.Body.GetWorldCenter());
                control_target.SpriteRotation = Constants.PI / 2;
                control_target.SpriteState = 1;
            }




			// This is reset on every step, so a psychic force lasts only while its key is held.
			control_target.PsychicForce = Constants.PSYCHIC_NONE;

			//Push while the F key is pressed
			if (current_state.IsKeyDown(CONTROL_PUSH) && control_target.Pp > 0)
			{
				control_target.PsychicForce = Constants.PSYCHIC_PUSH;
				//use power
				control_target.Pp -= PUSH_PP_USAGE;
				return;
			}
			
			//Pull while the D key is pressed
			if (current_state.IsKeyDown(CONTROL_PULL) && control_target.Pp > 0)
			{
				control_target.PsychicForce = Constants.PSYCHIC_PULL;
				//use power
				control_target.Pp -= PULL_PP_USAGE;
				return;
			}

			// The shockwave needs Association of 2 or more and costs 100 Pp in one step. Any
			// positive Pp is enough to fire it.
			if (current_state.IsKeyDown(CONTROL_SHOCKWAVE) && control_target.Pp > 0 && control_target.Association >= 2)
			{
				control_target.PsychicForce = Constants.PSYCHIC_SHOCKWAVE;
				//use power
				control_target.Pp -= SHOCKWAVE_PP_USAGE;
				return;
            }

            // The toggle fires only on the step that V goes down, however long the key is held.
            if (current_state.IsKeyDown(CONTROL_VORTEX) && previous_state.IsKeyUp(CONTROL_VORTEX) && control_target.Pp > 0 && control_target.Association >= 1)
            {
                control_target.ToggleVortex();
                return;
            }

            // Because the branches above return early, the energy ball is only checked when no
            // push, pull or shockwave key is held and V has not just gone down.
            if (current_state.IsKeyDown(CONTROL_ENERGY_BALL) && previous_state.IsKeyUp(CONTROL_ENERGY_BALL) && control_target.Pp > 0 && control_target.Association >= 3)
            {
                control_target.ToggleBall();
                return;
            }

            
		}

	}
}
