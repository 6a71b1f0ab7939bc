using System;
using System.IO;
using Box2DX.Common;
using ContentLibrary;

namespace ContentAuthoring
{
    /// <summary>
    /// Places objects on the 40 x 30 grid of 20-unit cells and writes the level source. It
    /// refuses a cell outside the grid or one already taken, so every level it writes is sound.
    /// </summary>
    class LevelBuilder
    {
        public const int COLUMNS = 40;
        public const int ROWS = 30;
        public const int CELL = 20;
        // Directions as the game numbers them.
        public const int RIGHT = 1;
        public const int DOWN = 2;
        public const int LEFT = 3;
        public const int UP = 4;
        // Association of a default enemy that patrols instead of starting to attack.
        public const int PATROL = -1;
        // Wood crate associations: what it drops when it breaks.
        public const int NOTHING = 0;
        public const int HEALTH = 1;
        public const int POISON = 2;
        public const int VORTEX = 11;
        // Type codes of the bosses that GameObjectContent has no name for.
        public const int BOSS_1 = 23;
        public const int FINAL_BOSS = 24;

        private LevelSource source = new LevelSource();
        private bool[,] taken = new bool[COLUMNS, ROWS];

        /// <summary>
        /// The player comes first; stage is the power stage 0 to 3. Story levels open the slot 0
        /// dialog over the start.
        /// </summary>
        public LevelBuilder(int column, int row, int stage, bool story)
        {
            Unit(GameObjectContent.OBJECT_TYPE_PLAYER, column, row, stage, RIGHT);
            if (story)
                Trigger(0, column - 1, row - 1);
        }

        private void Take(int column, int row, int width, int height)
        {
            for (int i = column; i < column + width; i++)
            {
                for (int j = row; j < row + height; j++)
                {
                    if (i < 0 || j < 0 || i >= COLUMNS || j >= ROWS || taken[i, j])
                        throw new ArgumentException("cell " + i + ", " + j + " is outside the grid or taken");
                    taken[i, j] = true;
                }
            }
        }

        private void Add(int type, float x, float y, int association, int direction)
        {
            source.Add(new GameObjectSource(type, new Vec2(x, y), association, direction));
        }

        /// <summary>
        /// A one-cell object at the cell's centre: a block, the player, an enemy, an energy ball.
        /// </summary>
        public LevelBuilder Unit(int type, int column, int row, int association = 0, int direction = RIGHT)
        {
            Take(column, row, 1, 1);
            Add(type, column * CELL + CELL / 2, row * CELL + CELL / 2, association, direction);
            return this;
        }

        /// <summary>
        /// A 40 x 40 object (crate, barrel, cannon, laser) covering this cell and the three right
        /// of and below it, centred on their shared grid corner.
        /// </summary>
        public LevelBuilder Large(int type, int column, int row, int association = 0, int direction = RIGHT)
        {
            Take(column, row, 2, 2);
            Add(type, (column + 1) * CELL, (row + 1) * CELL, association, direction);
            return this;
        }

        /// <summary>
        /// A boss, centred on this cell and covering the cells around it.
        /// </summary>
        public LevelBuilder Boss(int type, int column, int row)
        {
            Take(column - 1, row - 1, 3, 3);
            Add(type, column * CELL + CELL / 2, row * CELL + CELL / 2, 0, LEFT);
            return this;
        }

        /// <summary>
        /// A button or gate standing upright (20 x 40, facing right or left) over this cell and
        /// the one below, or lying (40 x 20) over this cell and the one to its right.
        /// </summary>
        public LevelBuilder Upright(int type, int column, int row, int association)
        {
            Take(column, row, 1, 2);
            Add(type, column * CELL + CELL / 2, (row + 1) * CELL, association, RIGHT);
            return this;
        }

        public LevelBuilder Lying(int type, int column, int row, int association)
        {
            Take(column, row, 2, 1);
            Add(type, (column + 1) * CELL, row * CELL + CELL / 2, association, DOWN);
            return this;
        }

        /// <summary>
        /// A 40 x 40 dialogue trigger over this cell and the three right of and below it; it is a
        /// sensor, so it takes no cells.
        /// </summary>
        public LevelBuilder Trigger(int slot, int column, int row)
        {
            Add(GameObjectContent.DIALOGUE_TRIGGER, (column + 1) * CELL, (row + 1) * CELL, slot, RIGHT);
            return this;
        }

        /// <summary>
        /// A straight line of blocks from one cell to another, both included.
        /// </summary>
        public LevelBuilder Wall(int column1, int row1, int column2, int row2, int type = GameObjectContent.METAL_BLOCK)
        {
            int steps = Math.Max(Math.Abs(column2 - column1), Math.Abs(row2 - row1));
            for (int s = 0; s <= steps; s++)
                Unit(type, column1 + Math.Sign(column2 - column1) * s, row1 + Math.Sign(row2 - row1) * s);
            return this;
        }

        /// <summary>
        /// Walls round the grid; exit_row, when given, leaves rows exit_row and exit_row + 1 of
        /// the right wall open for Elly to walk out.
        /// </summary>
        public LevelBuilder Border(int exit_row = -1)
        {
            Wall(0, 0, COLUMNS - 1, 0);
            Wall(0, ROWS - 1, COLUMNS - 1, ROWS - 1);
            Wall(0, 1, 0, ROWS - 2);
            for (int row = 1; row < ROWS - 1; row++)
            {
                if (row != exit_row && row != exit_row + 1)
                    Unit(GameObjectContent.METAL_BLOCK, COLUMNS - 1, row);
            }
            return this;
        }

        public void Write(string folder, string name)
        {
            source.WriteBinary(Program.NewFile(folder, name + ".level"));
        }
    }

    /// <summary>
    /// The tutorial, story levels 1 to 25 and challenges 1 to 6.
    /// </summary>
    static class Levels
    {
        private const int METAL_BLOCK = GameObjectContent.METAL_BLOCK;
        private const int WOOD_BLOCK = GameObjectContent.WOOD_BLOCK;
        private const int METAL_CRATE = GameObjectContent.METAL_CRATE;
        private const int WOOD_CRATE = GameObjectContent.WOOD_CRATE;
        private const int BUTTON = GameObjectContent.BUTTON;
        private const int GATE = GameObjectContent.GATE;
        private const int CANNON = GameObjectContent.CANNON_TRAP;
        private const int LASER = GameObjectContent.LASER_TRAP;
        private const int BARREL = GameObjectContent.EXPLOSIVE_BARREL;
        private const int BALL = GameObjectContent.ENERGY_BALL;
        private const int ENEMY = GameObjectContent.DEFAULT_ENEMY;
        private const int SUPER_ENEMY = GameObjectContent.SUPER_ENEMY;
        private const int SCIENTIST = GameObjectContent.SCIENTIST;
        private const int RIGHT = LevelBuilder.RIGHT;
        private const int DOWN = LevelBuilder.DOWN;
        private const int LEFT = LevelBuilder.LEFT;
        private const int UP = LevelBuilder.UP;
        private const int PATROL = LevelBuilder.PATROL;
        private const int HEALTH = LevelBuilder.HEALTH;
        private const int POISON = LevelBuilder.POISON;
        private const int VORTEX = LevelBuilder.VORTEX;

        public static void Write(string folder)
        {
            Tutorial().Write(folder, "TutorialLevel");
            for (int level = 1; level <= 25; level++)
                Story(level).Write(folder, "Level" + level);
            for (int challenge = 1; challenge <= 6; challenge++)
                Challenge(challenge).Write(folder, "Challenge" + challenge);
        }

        /// <summary>
        /// Rooms in the order the dialog teaches: move, push a metal crate down a tunnel, pull it,
        /// a button opens a gate, buttons pressed by crates, breaking wood crates, packs, enemies,
        /// and the button of association 0 that ends the level.
        /// </summary>
        private static LevelBuilder Tutorial()
        {
            LevelBuilder b = new LevelBuilder(3, 5, 0, true).Border();
            // Start room and the tunnel (rows 5 to 7) to the room on the right.
            b.Wall(8, 1, 8, 4).Wall(8, 8, 8, 9).Wall(9, 4, 22, 4).Wall(9, 8, 22, 8);
            b.Large(METAL_CRATE, 10, 5).Trigger(1, 5, 4).Trigger(2, 12, 5).Trigger(3, 19, 5);
            // The red button opens the gate down to the middle room.
            b.Wall(1, 10, 29, 10).Lying(GATE, 30, 10, 1).Wall(32, 10, 38, 10).Upright(BUTTON, 37, 2, 1).Trigger(4, 23, 5);
            // Middle room: a button behind a wall, and a wood crate to press it with; its gate
            // leads down.
            b.Wall(23, 11, 23, 19).Wall(27, 11, 27, 14).Wall(27, 17, 27, 19).Upright(BUTTON, 25, 12, 2);
            b.Large(WOOD_CRATE, 31, 14).Trigger(5, 29, 11);
            b.Wall(1, 20, 9, 20).Wall(12, 20, 29, 20).Lying(GATE, 30, 20, 2).Wall(32, 20, 38, 20);
            // Bottom room: wood crates that drop packs.
            b.Large(WOOD_CRATE, 26, 23, HEALTH).Large(WOOD_CRATE, 20, 23, POISON).Trigger(6, 29, 21).Trigger(7, 16, 22);
            // Through the opening in row 20: an enemy guard, crates to throw, and the button of
            // association 0 that ends the level.
            b.Unit(ENEMY, 14, 13, PATROL, RIGHT).Large(WOOD_CRATE, 6, 16).Large(WOOD_CRATE, 16, 16).Large(METAL_CRATE, 19, 12).Trigger(8, 10, 18);
            b.Upright(BUTTON, 1, 12, 0).Trigger(9, 3, 11);
            return b;
        }

        /// <summary>
        /// Stage 0 up to level 6, 1 for 7 to 12, 2 for 13 to 18 and 3 for 19 to 25.
        /// </summary>
        private static LevelBuilder Story(int level)
        {
            int stage = Math.Min((level - 1) / 6, 3);
            LevelBuilder b = new LevelBuilder(3, 14, stage, true);
            switch (level)
            {
                case 1:
                    b.Border(14).Wall(12, 1, 12, 11).Wall(12, 18, 12, 28).Wall(26, 6, 26, 23);
                    b.Large(WOOD_CRATE, 8, 6, HEALTH).Large(WOOD_CRATE, 8, 21).Unit(ENEMY, 19, 4, PATROL, DOWN);
                    break;
                case 2:
                    b.Border(3).Wall(10, 1, 10, 20).Wall(20, 9, 20, 28).Wall(30, 1, 30, 20);
                    b.Large(METAL_CRATE, 14, 12).Large(WOOD_CRATE, 24, 4).Unit(ENEMY, 25, 24, PATROL, RIGHT).Unit(ENEMY, 34, 10, PATROL, DOWN);
                    break;
                case 3:
                    b.Border(14).Wall(10, 8, 30, 8).Wall(10, 21, 30, 21);
                    b.Large(CANNON, 12, 3, 0, DOWN).Large(CANNON, 26, 24, 0, UP).Large(WOOD_CRATE, 6, 24).Unit(ENEMY, 20, 14, PATROL, DOWN);
                    break;
                case 4:
                    b.Border(14).Wall(18, 1, 18, 10).Wall(18, 19, 18, 28).Trigger(1, 8, 7);
                    b.Large(WOOD_CRATE, 8, 4, HEALTH).Large(WOOD_CRATE, 11, 4, POISON).Large(WOOD_CRATE, 8, 22, HEALTH).Large(WOOD_CRATE, 12, 22);
                    b.Unit(ENEMY, 26, 6, PATROL, DOWN).Unit(ENEMY, 32, 22, PATROL, RIGHT);
                    break;
                case 5:
                    b.Border(25).Wall(1, 10, 30, 10).Wall(8, 20, 38, 20).Wall(20, 11, 20, 17, WOOD_BLOCK);
                    b.Large(WOOD_CRATE, 25, 4).Large(METAL_CRATE, 30, 14).Unit(ENEMY, 10, 24, PATROL, RIGHT);
                    break;
                case 6:
                    // The boss sits on its vortex, which pulls everything in; each crate and
                    // barrel rests against a wall that shields it until Elly pushes it past the end.
                    b.Border().Boss(LevelBuilder.BOSS_1, 20, 15);
                    b.Large(WOOD_CRATE, 19, 2).Wall(18, 4, 21, 4).Large(WOOD_CRATE, 19, 26).Wall(18, 25, 21, 25);
                    b.Large(BARREL, 35, 14).Wall(34, 13, 34, 16).Large(BARREL, 8, 14).Wall(10, 13, 10, 16);
                    break;
                case 7:
                    b.Border(14).Wall(15, 1, 15, 11).Wall(15, 18, 15, 28);
                    // The beams end at walls, clear of the way through the middle; the guard
                    // patrols into one.
                    b.Large(LASER, 22, 1, 0, DOWN).Wall(21, 10, 24, 10).Large(LASER, 30, 27, 0, UP).Wall(29, 19, 32, 19);
                    b.Large(WOOD_CRATE, 8, 5, VORTEX).Unit(ENEMY, 19, 6, PATROL, RIGHT);
                    break;
                case 8:
                    b.Border(14).Large(BARREL, 14, 6).Large(BARREL, 14, 22).Large(BARREL, 24, 13).Unit(ENEMY, 28, 6, PATROL, DOWN).Unit(ENEMY, 30, 22, PATROL, RIGHT);
                    break;
                case 9:
                    b.Border().Wall(20, 1, 20, 12).Wall(20, 15, 20, 28).Upright(GATE, 20, 13, 1).Upright(BUTTON, 10, 2, 1);
                    b.Large(CANNON, 4, 24, 0, RIGHT).Large(METAL_CRATE, 10, 20).Unit(ENEMY, 30, 6, PATROL, DOWN).Upright(BUTTON, 37, 22, 0);
                    break;
                case 10:
                    b.Border(4).Wall(14, 1, 14, 8).Wall(14, 11, 14, 28).Upright(GATE, 14, 9, 1).Upright(BUTTON, 8, 25, 1);
                    // The crate falls onto the button when pushed straight down; a wall keeps the
                    // guard's patrol below the way from the gate to the opening.
                    b.Large(WOOD_CRATE, 7, 4, HEALTH).Wall(15, 14, 33, 14).Large(WOOD_CRATE, 24, 20, POISON).Unit(SUPER_ENEMY, 26, 20, PATROL, DOWN).Upright(BUTTON, 37, 24, 0);
                    break;
                case 11:
                    b.Border(14).Wall(20, 1, 20, 12).Wall(20, 17, 20, 28).Upright(GATE, 20, 13, 2).Upright(GATE, 20, 15, 2).Upright(BUTTON, 10, 3, 2);
                    b.Unit(SUPER_ENEMY, 30, 6, 2, DOWN).Large(WOOD_CRATE, 6, 22).Large(WOOD_CRATE, 26, 22, VORTEX);
                    break;
                case 12:
                    b.Border().Boss(GameObjectContent.BOSS_2, 30, 14).Large(WOOD_CRATE, 14, 6).Large(WOOD_CRATE, 14, 22).Large(METAL_CRATE, 20, 14);
                    break;
                case 13:
                    b.Border().Wall(12, 8, 28, 8).Wall(12, 21, 28, 21).Upright(BUTTON, 38, 14, 0);
                    b.Unit(SCIENTIST, 20, 4, PATROL, RIGHT).Unit(SCIENTIST, 22, 25, PATROL, RIGHT).Large(WOOD_CRATE, 8, 24, HEALTH).Unit(ENEMY, 32, 14, PATROL, DOWN);
                    break;
                case 14:
                    b.Border(14).Large(BARREL, 12, 4).Large(BARREL, 16, 4).Large(BARREL, 12, 24).Large(BARREL, 16, 24);
                    b.Unit(ENEMY, 14, 10, PATROL, RIGHT).Unit(ENEMY, 14, 19, PATROL, RIGHT).Unit(SUPER_ENEMY, 30, 14, PATROL, DOWN);
                    break;
                case 15:
                    b.Border(14).Wall(18, 6, 18, 23).Unit(SUPER_ENEMY, 26, 6, PATROL, DOWN).Unit(SUPER_ENEMY, 32, 22, PATROL, DOWN);
                    b.Large(WOOD_CRATE, 10, 4).Large(WOOD_CRATE, 10, 24, VORTEX).Large(METAL_CRATE, 24, 14);
                    break;
                case 16:
                    b.Border().Upright(BUTTON, 38, 14, 0).Wall(10, 1, 10, 12, WOOD_BLOCK).Wall(10, 17, 10, 28, WOOD_BLOCK).Wall(25, 5, 25, 24, WOOD_BLOCK);
                    b.Large(WOOD_CRATE, 16, 8, HEALTH).Unit(SCIENTIST, 32, 8, PATROL, DOWN);
                    break;
                case 17:
                    b.Border(14);
                    for (int i = 0; i < 5; i++)
                        b.Large(BARREL, 10 + 4 * i, 8 + 2 * (i % 2));
                    b.Unit(ENEMY, 28, 22, PATROL, RIGHT).Unit(ENEMY, 14, 22, PATROL, RIGHT);
                    break;
                case 18:
                    b.Border().Boss(GameObjectContent.BOSS_3, 30, 14).Large(WOOD_CRATE, 12, 5).Large(WOOD_CRATE, 12, 23).Large(BARREL, 20, 8).Large(BARREL, 20, 20);
                    break;
                case 19:
                    b.Border().Upright(BUTTON, 38, 14, 0).Unit(BALL, 8, 8).Unit(SCIENTIST, 24, 6, PATROL, DOWN).Unit(SCIENTIST, 30, 22, PATROL, RIGHT).Large(WOOD_CRATE, 16, 20);
                    break;
                case 20:
                    b.Border(14).Wall(20, 1, 20, 12).Wall(20, 17, 20, 28).Upright(GATE, 20, 13, 3).Upright(GATE, 20, 15, 3).Upright(BUTTON, 6, 26, 3);
                    b.Large(LASER, 10, 1, 0, DOWN).Wall(9, 10, 12, 10).Large(LASER, 30, 27, 0, UP).Wall(29, 19, 32, 19).Unit(ENEMY, 32, 6, PATROL, DOWN);
                    break;
                case 21:
                    b.Border(14).Large(LASER, 12, 1, 0, DOWN).Wall(11, 10, 14, 10).Large(LASER, 20, 27, 0, UP).Wall(19, 19, 22, 19);
                    b.Large(LASER, 28, 1, 0, DOWN).Wall(27, 10, 30, 10).Large(METAL_CRATE, 6, 22).Unit(ENEMY, 20, 6, PATROL, RIGHT);
                    break;
                case 22:
                    b.Border(14).Wall(14, 6, 26, 6).Wall(14, 23, 26, 23).Unit(ENEMY, 20, 3, PATROL, RIGHT).Unit(SUPER_ENEMY, 20, 26, PATROL, RIGHT);
                    b.Unit(ENEMY, 32, 14, PATROL, DOWN).Large(WOOD_CRATE, 10, 10, HEALTH).Large(WOOD_CRATE, 10, 18);
                    break;
                case 23:
                    b.Border(14).Large(CANNON, 10, 1, 0, DOWN).Large(CANNON, 18, 27, 0, UP).Large(CANNON, 26, 1, 0, DOWN).Large(WOOD_CRATE, 30, 22);
                    break;
                case 24:
                    // The boss's death opens every gate, here the one before the way out.
                    b.Border(14).Wall(36, 1, 36, 13).Upright(GATE, 36, 14, 9).Wall(36, 16, 36, 28);
                    b.Boss(GameObjectContent.FINAL_BOSS_FORM_2, 28, 8).Large(WOOD_CRATE, 12, 5).Large(WOOD_CRATE, 12, 22).Large(BARREL, 20, 20);
                    b.Large(BARREL, 20, 2).Large(BARREL, 28, 20);
                    break;
                default:
                    b.Border().Boss(LevelBuilder.FINAL_BOSS, 30, 14).Trigger(9, 16, 13).Large(WOOD_CRATE, 12, 5).Large(WOOD_CRATE, 12, 23).Large(BARREL, 22, 5).Large(BARREL, 22, 22);
                    break;
            }
            return b;
        }

        /// <summary>
        /// Challenges: full powers, no dialog, an opening on the right to reach; challenge 4 ends
        /// at a button instead, since fleeing scientists must not leave the grid.
        /// </summary>
        private static LevelBuilder Challenge(int challenge)
        {
            LevelBuilder b = new LevelBuilder(3, 14, 3, false).Border(challenge == 4 ? -1 : 14);
            switch (challenge)
            {
                case 1:
                    b.Unit(ENEMY, 20, 6, PATROL, RIGHT).Unit(ENEMY, 20, 22, PATROL, RIGHT).Unit(ENEMY, 30, 14, PATROL, DOWN).Large(WOOD_CRATE, 10, 10);
                    break;
                case 2:
                    b.Unit(SUPER_ENEMY, 20, 6, PATROL, DOWN).Unit(SUPER_ENEMY, 30, 22, PATROL, DOWN).Large(BARREL, 14, 20);
                    break;
                case 3:
                    b.Large(CANNON, 12, 1, 0, DOWN).Large(CANNON, 24, 27, 0, UP).Large(LASER, 32, 1, 0, DOWN).Wall(31, 10, 34, 10);
                    break;
                case 4:
                    b.Upright(BUTTON, 38, 14, 0).Unit(SCIENTIST, 20, 8, PATROL, RIGHT).Unit(SCIENTIST, 24, 20, PATROL, RIGHT).Large(METAL_CRATE, 14, 14);
                    break;
                case 5:
                    b.Wall(20, 1, 20, 12).Wall(20, 17, 20, 28).Upright(GATE, 20, 13, 1).Upright(GATE, 20, 15, 1).Upright(BUTTON, 8, 3, 1).Unit(ENEMY, 30, 8, PATROL, DOWN);
                    break;
                default:
                    b.Large(BARREL, 12, 6).Large(BARREL, 12, 22).Unit(SUPER_ENEMY, 26, 14, PATROL, DOWN).Unit(ENEMY, 32, 6, PATROL, RIGHT);
                    break;
            }
            return b;
        }
    }
}
