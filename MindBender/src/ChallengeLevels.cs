/*
 * Holds one value, the count of challenge levels, which is 6.
 */
namespace MindBender
{
    public enum ChallengeLevels
    {
        NUMBER_OF_CHALLENGE_LEVELS = 6,
    }
}
