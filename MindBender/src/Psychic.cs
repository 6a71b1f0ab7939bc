namespace MindBender
{
    /// <summary>
    /// Object with a psychic power; its force is one of the PSYCHIC_ codes in Constants.
    /// </summary>
    public interface Psychic
    {
        int PsychicForce { get; set; }
        float PsychicStrength { get; set; }
        float PsychicRadius { get; set; }
    }

}
