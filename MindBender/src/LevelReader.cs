/*
 * Builds a Level from compiled content. The data is an object count followed by records of type
 * id, Vector2 location, association int and direction int. Each record goes to AddToLevel, which
 * switches on the type id to build the matching object and add it to the level. A player record
 * also becomes level.Cursor and gets a StatusPanel. Unknown type ids add nothing, but their four
 * fields have already been read, so the following records still line up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using ContentLibrary;

using Microsoft.Xna.Framework.Graphics;

namespace MindBender
{
    public class LevelReader : ContentTypeReader<Level>
    {
        #region Methods

        protected override Level Read(ContentReader input, Level existingInstance)
        {
            // existingInstance is ignored; each read produces a new Level.
            Level level = new Level();

            int num_objects = input.ReadInt32();

            // A count of zero or less leaves the level empty.
            for (int i = 0; i < num_objects; i++)
            {
                // Every record has all four fields in this order, even when the object type
                // ignores association or direction; the order must match how the content was
                // written.
                int type = input.ReadInt32();
                Vector2 location = input.ReadVector2();
                int association = input.ReadInt32();
                int direction = input.ReadInt32();

                LevelReader.AddToLevel(type, level, location, association, direction);
            }

            return level;
        }

        /// <summary>
        /// Because it is public and static, objects can also be placed by type id outside content
        /// loading.
        /// </summary>
        public static void AddToLevel(int type, Level level, Vector2 location, int association, int direction)
        {
            switch (type)
            {
                case GameObjectContent.OBJECT_TYPE_PLAYER:
                    // The cursor is stored first so the StatusPanel is built from it. A second
                    // player record would replace level.Cursor, while the earlier cursor and panel
                    // stay in the level.
                    level.Cursor = new Cursor(level, location.X, location.Y, association, direction);
                    level.StatusPanels.Add(new StatusPanel(level.Cursor));
                    level.Add(level.Cursor);
                    break;
                case GameObjectContent.ENERGY_BALL:
                    // ENERGY_BALL ids create a Ball object here.
                    level.Add(new Ball(level, location.X, location.Y));
                    break;
                case GameObjectContent.DEFAULT_ENEMY:
                    level.Add(new DefaultEnemy(level, location.X, location.Y, association, direction));
                    break;
                case GameObjectContent.METAL_BLOCK:
                    // Blocks, crates, the barrel and the ball take only a position; WoodCrate and
                    // DialogueTrigger also take association, and the rest take association and
                    // direction.
                    level.Add(new MetalBlock(level, location.X, location.Y));
                    break;
                case GameObjectContent.WOOD_BLOCK:
                    level.Add(new WoodBlock(level, location.X, location.Y));
                    break;
                case GameObjectContent.METAL_CRATE:
                    level.Add(new MetalCrate(level, location.X, location.Y));
                    break;
                case GameObjectContent.WOOD_CRATE:
                    level.Add(new WoodCrate(level, location.X, location.Y, association));
                    break;
                case GameObjectContent.BUTTON:
                    level.Add(new Button(level, location.X, location.Y, association, direction));
                    break;
                case GameObjectContent.GATE:
                    level.Add(new Gate(level, location.X, location.Y, association, direction));
                    break;
                case GameObjectContent.CANNON_TRAP:
                    level.Add(new Cannon(level, location.X, location.Y, association, direction));
                    break;
                case GameObjectContent.LASER_TRAP:
                    level.Add(new Laser(level, location.X, location.Y, association, direction));
                    break;
                case GameObjectContent.EXPLOSIVE_BARREL:
                    level.Add(new ExplosiveBarrel(level, location.X, location.Y));
                    break;
                case GameObjectContent.DIALOGUE_TRIGGER:
                    level.Add(new DialogueTrigger(level, location.X, location.Y, association));
                    break;
                case GameObjectContent.FINAL_BOSS_FORM_2:
                    level.Add(new FinalBossForm2(level, location.X, location.Y, association, direction));
                    break;
                case GameObjectContent.BOSS_3:
                    level.Add(new Boss3(level, location.X, location.Y, association, direction));
                    break;
                case GameObjectContent.BOSS_2:
                    level.Add(new Boss2(level, location.X, location.Y, association, direction));
                    break;
                // These two ids come from Constants rather than GameObjectContent; C# case labels
                // must all be distinct, so the two sets cannot share a value.
                case Constants.BOSS1_INDEX:
                    level.Add(new Boss1(level, location.X, location.Y, association, direction));
                    break;
                case Constants.REAL_FINAL_BOSS_INDEX:
                    level.Add(new FinalBoss(level, location.X, location.Y, association, direction));
                    break;
                case GameObjectContent.SUPER_ENEMY:
                    level.Add(new SuperEnemy(level, location.X, location.Y, association, direction));
                    break;
                case GameObjectContent.SCIENTIST:
                    level.Add(new Scientist(level, location.X, location.Y, association, direction));
                    break;


                // Type ids with no case are skipped silently.
                default:
                    break;
            }
        }

        #endregion Methods
    }
}
