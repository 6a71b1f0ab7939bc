/*
 * Shared constants for sizes, object type indices, psychic powers, directions, angles, enemy
 * states, damage thresholds, save settings, colours and array limits. The grid sizes agree with
 * the level size: 40 columns and 30 rows of 20-pixel cells cover the 800 by 600 level. The index
 * constants are the type codes that objects pass to GameObjectSource in GetSource. The colour
 * fields are public static and not readonly, so they can be reassigned at runtime.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MindBender
{
    public class Constants
    {
        // Game Constants
        public const float PI = (float)(Math.PI);
        /// <summary>
        /// The square root of two as a float, about 1.41421.
        /// </summary>
        public const float SQRT_TWO = 1.4142135f;

        // Window Constants
        public const float GAME_WIDTH = 800;
        public const float GAME_HEIGHT = 600;

        public const float LEVEL_WIDTH = 800;
        public const float LEVEL_HEIGHT = 600;

        /// <summary>
        /// Cell edge in pixels. Button uses the same value of 20 as BUTTON_WIDTH to compute grid
        /// cells.
        /// </summary>
        public const float GRID_SIZE = 20f;
        // Columns and rows of the level grid.
        public const int DWIDTH = 40;
        public const int DHEIGHT = 30;

        // The window: the level and the status panel drawn right of it.
        public const int MW_SCREEN_WIDTH = 1000;
        /// <summary>
        /// The window is 200 pixels wider than LEVEL_WIDTH (1000 against 800), which leaves room
        /// for the panel.
        /// </summary>
        public const int MW_SCREEN_HEIGHT = 600;

        // Game
        public const int NONE = 0;

        // HUD Constants
        public const float MAX_HP = 100;
        public const float MIN_HP = 0;

        public const float MAX_PP = 100;
        public const float MIN_PP = 0;

        // Object Instances
        // PhysicsObjects
        public const int CURSOR_INDEX = 0;
        /// <summary>
        /// Type codes passed to GameObjectSource. Boss3, for example, reports BOSS3_INDEX, 18.
        /// </summary>
        public const int BALL_INDEX = 1;
        public const int DEFAULT_ENEMY_INDEX = 2;
        public const int METAL_BLOCK_INDEX = 3;
        public const int WOOD_BLOCK_INDEX = 4;
        public const int METAL_CRATE_INDEX = 5;
        public const int WOOD_CRATE_INDEX = 6;
        public const int BUTTON_INDEX = 7;
        public const int GATE_INDEX = 8;
        public const int CANNON_INDEX = 9;
        public const int CANNON_BALL_INDEX = 10;
        public const int VORTEX_INDEX = 11;
        public const int EXPLOSION_FORCE_INDEX = 12;
        public const int LASER_INDEX = 13;
        public const int LASER_BEAM_INDEX = 14;
        public const int EXPLOSIVE_BARREL_INDEX = 15;
        public const int DIALOGUE_TRIGGER_INDEX = 16;
        public const int FINAL_BOSS_INDEX = 17;
        public const int BOSS3_INDEX = 18;
        public const int BOSS2_INDEX = 19;
        public const int SUPER_ENEMY_INDEX = 21;
        public const int SCIENTIST_INDEX = 22;
        public const int BOSS1_INDEX = 23;
        public const int REAL_FINAL_BOSS_INDEX = 24;
        /// <summary>
        /// These three reuse the values 1 to 3, which BALL_INDEX, DEFAULT_ENEMY_INDEX and
        /// METAL_BLOCK_INDEX also hold, so a bare number can't tell the two groups apart.
        /// </summary>
        public const int HEALTH_PACK_INDEX = 1;
        public const int POISON_PACK_INDEX = 2;
        public const int SOUL_INDEX = 3;

        // PhysicsObjects Properties 
	    public const float DIRECTIONAL_BLOCK_WIDTH = 20;
	    public const float DIRECTIONAL_BLOCK_HEIGHT = 40;

        // Psychic Powers

        public const int PSYCHIC_NONE = 0;
        /// <summary>
        /// From PULL on, each power is a distinct power of two and so has its own bit, which lets
        /// powers be combined with bitwise OR and tested with AND.
        /// </summary>
        public const int PSYCHIC_PULL = 1;
        public const int PSYCHIC_PUSH = 2;
        public const int PSYCHIC_CLOCKWISE = 4;
        public const int PSYCHIC_COUNTERCLOCKWISE = 8;
        public const int PSYCHIC_SHOCKWAVE = 16;
        public const int PSYCHIC_ENERGY_BALL = 32;

        // Directions
        public const int RIGHT = 1;
        /// <summary>
        /// The order RIGHT, DOWN, LEFT, UP from 1 to 4 matters. Button turns direction into a
        /// rotation as (direction - 1) * PI / 2, and Enemy's constructor replaces NONE (0) with UP.
        /// </summary>
        public const int DOWN = 2;
        public const int LEFT = 3;
        public const int UP = 4;
        public const int DOWN_RIGHT = 5;
        public const int DOWN_LEFT = 6;
        public const int UP_RIGHT = 7;
        public const int UP_LEFT = 8;
        /// <summary>
        /// The graphics directions are aliases with the same values as the movement directions.
        /// </summary>
        public const int GFX_RIGHT = RIGHT;
        public const int GFX_DOWN = DOWN;
        public const int GFX_LEFT = LEFT;
        public const int GFX_UP = UP;

        // Angles in degrees
        public const float MAX_THETA = 360;
        public const float DEGREE_0 = 0;
        public const float DEGREE_90 = 90;
        public const float DEGREE_180 = 180;
        public const float DEGREE_270 = 270;

        // Enemy States
        public const int STANDING = 0;
        public const int MOVING = 1;

        // Speed above which an object will damage an enemy on collision
        public const float DAMAGING_SPEED = 80;
        /// <summary>
        /// A higher threshold than DAMAGING_SPEED (100 against 80). Enemy.Collide uses
        /// DAMAGING_SPEED as its threshold.
        /// </summary>
        public const float CURSOR_DAMAGING_SPEED = 100;

        // Save data constants
        public const string SAVE_FILE_PATH = "Savedata.sd";
        public const int DIFFICULTY_EASY = 0;
        public const int DIFFICULTY_NORMAL = 1;
        public const int DIFFICULTY_HARD = 2;
        public const int DIFFICULTY_DEFAULT = DIFFICULTY_NORMAL;

        // Sprite Constants
        public const float DEFAULT_TEXTURE_WIDTH = 256;
        public const float DEFAULT_TEXTURE_HEIGHT = 256;
        /// <summary>
        /// The pivot (128, 128), the center of a 256 by 256 texture.
        /// </summary>
        public static Vector2 DEFAULT_ORIGIN = new Vector2(DEFAULT_TEXTURE_WIDTH / 2, DEFAULT_TEXTURE_HEIGHT / 2);

        // Laser Beam Constants
        public static Color LASER_BEAM_COLOR = new Color(1.0f, 0.0f, 0.0f, 0.3f);
        
        // Hurt Constants
        public static Color HURT_START_COLOR = new Color(1f, 0f, 0f, 1f);
        /// <summary>
        /// Enemy.DrawBackLayer blends between these two colours as hurt_progress counts down,
        /// fading the flash from solid red to clear red.
        /// </summary>
        public static Color HURT_END_COLOR = new Color(1f, 0f, 0f, 0f);

        public static Color TRANSPARENT_BLACK = new Color(0f, 0f, 0f, 0f);
        public static Color OPAQUE_BLACK = new Color(0f, 0f, 0f, 1f);
        public static Color OPAQUE_WHITE = new Color(1f, 1f, 1f, 1f);
        public static Color TRANSPARENT_WHITE = new Color(1f, 1f, 1f, 0f);

        // Debug
        public static bool debug = false;

        // Other
        public const int DIALOG_PORTRAIT_WIDTH = 80;
        public const int DIALOG_BOX_WIDTH = 690;

        public const int DEATH_DELAY = 30;

        /*
         * To make initialization of the array easier, there is
         * a maximum value for each constant and therefore an array length
         */
        public class TemporaryConstants
        {
            public const int MAX_TEXTURES = 100;
            public const int MAX_PARTICLE_INSTRUCTIONS = 100;
            public const int MAX_BODY_INSTRUCTIONS = 100;
        }
    }
}
