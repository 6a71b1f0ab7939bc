/*
 * A wall button that is pressed once to trigger everything sharing its association number. Press
 * plays a sound, opens every matching Gate and puts every matching Enemy into search mode.
 * Association 0 also marks the level as done. The direction picks a vertical block body for LEFT
 * or RIGHT and a horizontal one otherwise. The same direction sets the drawn rotation and the
 * second grid cell the button takes up. Any Destructable that hits it faster than its own damaging
 * speed takes BUTTON_COLLISION_DAMAGE.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX;
using Box2DX.Common;
using Box2DX.Collision;
using Box2DX.Dynamics;
using ContentLibrary;

namespace MindBender
{
    public class Button : PhysicsObject, Obstacle
    {
        public const float BUTTON_WIDTH = 20;
        public const float BUTTON_HEIGHT = 40;

        public const float BUTTON_COLLISION_DAMAGE = 10;

        int direction;
        int association;
        /// <summary>
        /// A one-way latch. Once set it is never cleared, which makes Press fire only once and
        /// switches the drawn texture.
        /// </summary>
        bool pressed;

        public Button(Level level, float location_x, float location_y, int association, int direction)
            : base(level)
        {
            this.association = association;
            this.direction = direction;
            this.pressed = false;
            // Any other direction, including NONE, gets the horizontal body.
            if (direction == Constants.RIGHT || direction == Constants.LEFT)
            {
                SetBody(Data.vertical_block_body_instructions, location_x, location_y);
            }
            else
            {
                SetBody(Data.horizontal_block_body_instructions, location_x, location_y);
            }
        }
        public override void Update()
        {
        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
            if (physics_object is Destructable)
            {
                // The threshold is the other object's own GetDamagingSpeed, not a fixed constant.
                if (speed > physics_object.GetDamagingSpeed())
                {
                    ((Destructable)physics_object).ApplyDamage(BUTTON_COLLISION_DAMAGE);
                }
            }
        }

        public void Press()
        {
            // Repeated presses, such as several contacts in a row, do nothing after the first.
            if (!pressed)
            {
                Data.sound_bank.PlayCue("Button Pressed");
                // Walks every object in the level, matching Gates and Enemies by association.
                // Objects of other types are skipped.
                foreach (GameObject game_object in level.GameObjects)
                {
                    if (game_object is Gate)
                    {
                        if (((Gate)game_object).Association == association) { 
                            ((Gate)game_object).Open();
                        }
                    } else if (game_object is Enemy) {
                        if (((Enemy)game_object).Association == association) { 
                            ((Enemy)game_object).EnterSearchMode();
                        }
                    }
                }
                // Association 0 both triggers the objects in group 0 and finishes the level.
                if (association == 0)
                {
                    level.LevelIsDone = true;
                }
                pressed = true;
            }
        }

        public override void DrawBackLayer(SpriteBatch sprite_batch)
        {
        }
        public override void Draw(SpriteBatch sprite_batch)
        {
            Texture2D texture = pressed ? Data.button_pressed_texture : Data.button_unpressed_texture;

            Vector2 location = Util.Convert(this.Body.GetPosition());
            Vector2 origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            float scale = Button.BUTTON_WIDTH / texture.Width;

            // The rotation comes from the direction: RIGHT 1 gives 0, DOWN 2 gives PI/2, LEFT 3
            // gives PI and UP 4 gives 3PI/2. The scale fits the texture to BUTTON_WIDTH.
            sprite_batch.Draw(texture, location, null, Color.White, (direction - 1) * Constants.PI / 2f, origin, scale, SpriteEffects.None, 0);
        }
        public override void DrawFrontLayer(SpriteBatch sprite_batch) { }
        public override void AddtoLevelGrid()
        {
            // A null block means the position falls outside the grid, so nothing is added there.
            LevelGridBlock block = level.LevelGrid.GetBlock(Body.GetPosition());
            if (block != null)
            {
                block.ContainedObjects.Add(this);
            }
            // The button spans two cells. The second lies one BUTTON_WIDTH (20) above for LEFT or
            // RIGHT, or one to the left otherwise.
            if (direction == Constants.RIGHT || direction == Constants.LEFT)
            {
                block = level.LevelGrid.GetBlock(Body.GetPosition() - new Vec2(0, Button.BUTTON_WIDTH));
                if (block != null)
                {
                    block.ContainedObjects.Add(this);
                }
            }
            else
            {
                block = level.LevelGrid.GetBlock(Body.GetPosition() - new Vec2(Button.BUTTON_WIDTH, 0));
                if (block != null)
                {
                    block.ContainedObjects.Add(this);
                }
            }
        }

        public List<Vector2> GetOccupiedGridPoints()
        {
            List<Vector2> points = new List<Vector2>();
            // Cell indices come from dividing by BUTTON_WIDTH, which equals GRID_SIZE (20). For
            // example, position (105, 250) gives cell (5, 12), and LEFT or RIGHT adds (5, 11).
            // This matches the two blocks AddtoLevelGrid fills.
            float x = (float)Math.Floor(Body.GetPosition().X / Button.BUTTON_WIDTH);
            float y = (float)Math.Floor(Body.GetPosition().Y / Button.BUTTON_WIDTH);

            points.Add(new Vector2(x, y));
            if (direction == Constants.RIGHT || direction == Constants.LEFT)
            {
                points.Add(new Vector2(x, y - 1));
            }
            else
            {
                points.Add(new Vector2(x - 1, y));
            }
            return points;
        }
        public override GameObjectSource GetSource() { return new GameObjectSource(Constants.BUTTON_INDEX, Body.GetPosition(), association, direction); }
        public override string GetTypeInfo()
        {
            return "Button";
        }

        public override string GetAssociationInfo()
        {
            return association.ToString();
        }

        public override string GetDirectionInfo()
        {
            return Util.GetDirection(direction);
        }

    }
}
