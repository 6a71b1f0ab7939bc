namespace MindBender
{
    /// <summary>
    /// Type codes that GetSource writes, so that Level.Copy rebuilds the object; they match
    /// GameObjectContent.
    /// </summary>
    public enum GameObjectNames
    {
        ENEMY = Constants.DEFAULT_ENEMY_INDEX,
        GATEWAY = Constants.GATE_INDEX,
        DIALOGUE_TRIGGER = Constants.DIALOGUE_TRIGGER_INDEX,
        // Not rebuilt by Level.Copy, like the player's own vortex.
        ENEMY_VORTEX = Constants.VORTEX_INDEX,
    }

    /// <summary>
    /// Story level ids: the tutorial, then levels 1 to 25.
    /// </summary>
    public enum Levels
    {
        TUTORIAL_LEVEL, LEVEL_1, LEVEL_2, LEVEL_3, LEVEL_4, LEVEL_5, LEVEL_6, LEVEL_7, LEVEL_8,
        LEVEL_9, LEVEL_10, LEVEL_11, LEVEL_12, LEVEL_13, LEVEL_14, LEVEL_15, LEVEL_16, LEVEL_17,
        LEVEL_18, LEVEL_19, LEVEL_20, LEVEL_21, LEVEL_22, LEVEL_23, LEVEL_24, LEVEL_25,
        NUMBER_OF_LEVELS,
    }

    public enum ChallengeLevels
    {
        NUMBER_OF_CHALLENGE_LEVELS = 6,
    }

    /// <summary>
    /// Psychic force codes of objects other than Elly; REVERSE draws things in, as a pull does.
    /// </summary>
    public enum Force
    {
        REVERSE = Constants.PSYCHIC_PULL,
    }

    public class Direction
    {
        public const int RIGHT = Constants.RIGHT;
        public const int DOWN = Constants.DOWN;
        public const int LEFT = Constants.LEFT;
        public const int UP = Constants.UP;
    }
}
