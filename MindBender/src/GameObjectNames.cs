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
}
