namespace MindBender
{
    /// <summary>
    /// Object with a psychic power; force codes seen here are 1, 2, 16 and 32.
    /// </summary>
    public interface Psychic
    {
        int PsychicForce { get; set; }
        float PsychicStrength { get; set; }
        float PsychicRadius { get; set; }
    }

}
