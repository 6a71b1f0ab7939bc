/*
 * An invisible sensor that starts a dialogue once. When the Cursor touches it, it asks the level
 * to spawn the dialog for its association number and then removes itself. It draws nothing, stays
 * out of the level grid, and saves only its type, position and association.
 */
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
    public class DialogueTrigger : PhysicsObject
    {
        public const float DIALOGUE_TRIGGER_SIZE = 40f;
        private bool removed;
        private int association;
        public DialogueTrigger(Level level, float location_x, float location_y, int association)
            : base(level)
        {
            this.association = association;
            BodyInstructions instructions = Data.dialogue_trigger_body_instructions;
            // As a sensor the body reports overlaps without pushing the cursor back, so the
            // trigger can be walked through.
            instructions.SetAsSensor();
            SetBody(instructions, location_x, location_y);
        }
        public override void Update()
        {
        }
        public override void Collide(PhysicsObject physics_object, float speed)
        {
            // The removed flag stops a second dialog from spawning if Collide is called again with
            // the cursor before removal takes effect.
            if (physics_object is Cursor && !removed)
            {
                    level.SpawnDialog(association);
                    RemoveFromLevel();
                    removed = true;
            }
        }

        public override void DrawBackLayer(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {
        }
        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {
        }
        public override void DrawFrontLayer(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite_batch)
        {
        }
        public override void AddtoLevelGrid()
        {
        }
        public override GameObjectSource GetSource()
        {
            // Only the association is saved beside type and position, and it is the value passed
            // to SpawnDialog.
            return new GameObjectSource((int)GameObjectNames.DIALOGUE_TRIGGER, Body.GetPosition(), association);
        }
        public override string GetTypeInfo()
        {
            return "Dialogue Trigger";
        }
    }
}
