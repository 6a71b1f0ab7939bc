namespace MindBender
{
    /// <summary>
    /// Lifecycle phases of a screen.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
