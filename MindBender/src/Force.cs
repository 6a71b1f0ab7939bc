namespace MindBender
{
    /// <summary>
    /// Psychic force codes of objects other than Elly; REVERSE draws things in, as a pull does.
    /// </summary>
    public enum Force
    {
        REVERSE = Constants.PSYCHIC_PULL,
    }
}
