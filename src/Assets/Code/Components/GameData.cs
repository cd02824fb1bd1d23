namespace Assets.Code.Components
{
    /// <summary>
    /// Game-wide settings.
    /// </summary>
    public static class GameData
    {
        /// <summary>
        /// The left and right x the player stays within.
        /// </summary>
        public static float[] playerMoveLimits = { -7f, 7f };
    }
}
