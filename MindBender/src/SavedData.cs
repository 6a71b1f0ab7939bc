/*
 * Keeps the player's unlocked levels and challenges, the difficulty and a dialog status, and
 * persists them as four integers in a fixed order. Load reads them back in that same order. On any
 * exception it falls back to defaults and calls Data.Save. Both Save and Load end with
 * ConfigureDifficulty, which writes static speed and damage values on the enemy classes. A
 * Difficulty set through its property therefore takes effect only after the next Save or Load.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using ContentLibrary;

namespace MindBender
{
    public class SavedData
    {

        private int unlocked_levels;
        private int difficulty;
        private int unlocked_challenges;
        private int dialog_status;
        public void Save(string file_path)
        {
            
            GameDataWriter writer = new GameDataWriter(file_path);

            // This write order must match the read order in Load.
            writer.Write(unlocked_levels);
            writer.Write(difficulty);
            writer.Write(unlocked_challenges);
            writer.Write(dialog_status);
            writer.Close();

            // Applied after writing, so a difficulty changed before saving takes effect now.
            ConfigureDifficulty();
        }

        public void Load(string file_path)
        {
            try
            {
                // Any failure, such as a missing or short file, ends in the catch below.
                GameDataReader reader = new GameDataReader(file_path);
                try
                {
                    // If a later read throws, the earlier fields keep their new values until the
                    // catch overwrites all four.
                    unlocked_levels = reader.ReadInt32();
                    difficulty = reader.ReadInt32();
                    unlocked_challenges = reader.ReadInt32();
                    dialog_status = reader.ReadInt32();
                }
                finally
                {
                    // Closed before the defaults below are written over the same file.
                    reader.Close();
                }
            }
            catch (Exception)
            {
                unlocked_levels = 0;
                unlocked_challenges = 0;
                dialog_status = 0;
                difficulty = Constants.DIFFICULTY_DEFAULT;
                // The defaults are assigned before Data.Save is called.
                Data.Save();
            }

            // Runs after both a successful read and the fallback.
            ConfigureDifficulty();

        }

        /// <summary>
        /// Writes static fields shared by every enemy of these classes. Super enemies always get
        /// the next tier's numbers; on normal, for example, default enemies deal 5 and super
        /// enemies 10. A difficulty value matching none of the three constants leaves the previous
        /// values in place.
        /// </summary>
        private void ConfigureDifficulty()
        {
            if (difficulty == Constants.DIFFICULTY_EASY)
            {
                //Easy difficulty
                DefaultEnemyController.PATROL_SPEED = 0.5f;
                DefaultEnemyController.SEARCH_SPEED = 1;
                DefaultEnemyController.ATTACK_SPEED = 1;
                DefaultEnemy.ENEMY_ATTACK_DAMAGE = 2.5f;
                DefaultEnemy.ENEMY_COLLISION_DAMAGE = 2.5f;

                SuperEnemyController.PATROL_SPEED = 1;
                SuperEnemyController.SEARCH_SPEED = 1.5f;
                SuperEnemyController.ATTACK_SPEED = 1.5f;
                SuperEnemy.ENEMY_ATTACK_DAMAGE = 5;
                SuperEnemy.ENEMY_COLLISION_DAMAGE = 5;
            }

            if (difficulty == Constants.DIFFICULTY_NORMAL)
            {
                //Default difficulty
                DefaultEnemyController.PATROL_SPEED = 1;
                DefaultEnemyController.SEARCH_SPEED = 1.5f;
                DefaultEnemyController.ATTACK_SPEED = 1.5f;
                DefaultEnemy.ENEMY_ATTACK_DAMAGE = 5;
                DefaultEnemy.ENEMY_COLLISION_DAMAGE = 5;

                SuperEnemyController.PATROL_SPEED = 1.5f;
                SuperEnemyController.SEARCH_SPEED = 2f;
                SuperEnemyController.ATTACK_SPEED = 2f;
                SuperEnemy.ENEMY_ATTACK_DAMAGE = 10;
                SuperEnemy.ENEMY_COLLISION_DAMAGE = 10;
            }

            if (difficulty == Constants.DIFFICULTY_HARD)
            {
                //Hard Difficulty
                DefaultEnemyController.PATROL_SPEED = 1.5f;
                DefaultEnemyController.SEARCH_SPEED = 2;
                DefaultEnemyController.ATTACK_SPEED = 2;
                DefaultEnemy.ENEMY_ATTACK_DAMAGE = 10;
                DefaultEnemy.ENEMY_COLLISION_DAMAGE = 10;

                SuperEnemyController.PATROL_SPEED = 2;
                SuperEnemyController.SEARCH_SPEED = 2.5f;
                SuperEnemyController.ATTACK_SPEED = 2.5f;
                SuperEnemy.ENEMY_ATTACK_DAMAGE = 15;
                SuperEnemy.ENEMY_COLLISION_DAMAGE = 15;
            }
        }

        /// <summary>
        /// These setters only store the value; nothing is saved or reconfigured.
        /// </summary>
        public int UnlockedLevels
        {
	        get { return unlocked_levels; }
	        set { unlocked_levels = value; }
        }

        public int UnlockedChallenges
        {
            get { return unlocked_challenges; }
            set { unlocked_challenges = value; }
        }

        public int Difficulty
        {
	        get { return difficulty; }
	        set { difficulty = value; }
        }

        public int DialogStatus
        {
            get { return dialog_status; }
            set { dialog_status = value; }
        }

        /// <summary>
        /// Fields start at zero, and difficulty is not applied until Load or Save runs.
        /// </summary>
        public SavedData() { }

    }
}
