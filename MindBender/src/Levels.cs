/*
 * Numbers the story levels. TUTORIAL_LEVEL is 0, so LEVEL_n has the value n, and NUMBER_OF_LEVELS,
 * 26, counts the tutorial plus the 25 levels.
 */
namespace MindBender
{
    /// <summary>
    /// Story level ids: the tutorial, then levels 1 to 25.
    /// </summary>
    public enum Levels
    {
        TUTORIAL_LEVEL,
        LEVEL_1,
        LEVEL_2,
        LEVEL_3,
        LEVEL_4,
        LEVEL_5,
        LEVEL_6,
        LEVEL_7,
        LEVEL_8,
        LEVEL_9,
        LEVEL_10,
        LEVEL_11,
        LEVEL_12,
        LEVEL_13,
        LEVEL_14,
        LEVEL_15,
        LEVEL_16,
        LEVEL_17,
        LEVEL_18,
        LEVEL_19,
        LEVEL_20,
        LEVEL_21,
        LEVEL_22,
        LEVEL_23,
        LEVEL_24,
        LEVEL_25,
        NUMBER_OF_LEVELS,
    }
}
