/*
 * Checks that SavedData keeps progress through a save and load round trip, and that loading a file
 * that is not there leaves default progress written to the game's own save file. The Game
 * collection keeps these tests from running alongside the screen tests, which use the same save
 * file.
 */
using System.IO;
using Xunit;

namespace MindBender.Tests
{
    [Collection("Game")]
    public class SavedDataTests
    {
        [Fact]
        public void SaveThenLoadKeepsProgressAndAppliesDifficulty()
        {
            // A random name in the temp folder keeps the round trip away from the game's own save
            // file.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            SavedData saved = new SavedData { UnlockedLevels = 7, Difficulty = Constants.DIFFICULTY_HARD, UnlockedChallenges = 3, DialogStatus = 1 };
            saved.Save(path);

            SavedData loaded = new SavedData();
            loaded.Load(path);

            Assert.Equal(7, loaded.UnlockedLevels);
            Assert.Equal(Constants.DIFFICULTY_HARD, loaded.Difficulty);
            Assert.Equal(3, loaded.UnlockedChallenges);
            Assert.Equal(1, loaded.DialogStatus);
            // Loading a Hard save is expected to set the enemy attack damage as well, so
            // Difficulty must be applied on load and not only stored.
            Assert.Equal(15, SuperEnemy.ENEMY_ATTACK_DAMAGE);
        }

        [Fact]
        public void LoadingAMissingFileWritesTheDefaults()
        {
            // With the file deleted first, anything read back below must have been written by the
            // Load call.
            File.Delete(Constants.SAVE_FILE_PATH);
            Data.saved_data = new SavedData();
            // The random temp path does not exist, which is the case under test.
            Data.saved_data.Load(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName()));

            SavedData written = new SavedData();
            written.Load(Constants.SAVE_FILE_PATH);
            Assert.Equal(0, written.UnlockedLevels);
            Assert.Equal(Constants.DIFFICULTY_NORMAL, written.Difficulty);
            Assert.Equal(0, written.UnlockedChallenges);
            Assert.Equal(0, written.DialogStatus);
        }
    }
}
