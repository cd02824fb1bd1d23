using UnityEngine;

namespace Assets.Code.Core.Data
{
    /// <summary>
    /// Per-area stone goals, the spawn grid and the stones found in each level.
    /// </summary>
    public static class LevelsData
    {
        #region Area goals
        /// <summary>
        /// Area 1 is open from the start, so its goals are 0.
        /// </summary>
        public static int unlockArea1RedStonesGoal = 0;
        public static int unlockArea1GreenStonesGoal = 0;
        public static int unlockArea1BlueStonesGoal = 0;

        public static int unlockArea2RedStonesGoal = 3;
        public static int unlockArea2GreenStonesGoal = 3;
        public static int unlockArea2BlueStonesGoal = 3;

        public static int unlockArea3RedStonesGoal = 6;
        public static int unlockArea3GreenStonesGoal = 6;
        public static int unlockArea3BlueStonesGoal = 6;

        public static int unlockArea4RedStonesGoal = 10;
        public static int unlockArea4GreenStonesGoal = 10;
        public static int unlockArea4BlueStonesGoal = 10;
        #endregion

        #region Spawn grid
        /// <summary>
        /// Column x positions, index 0 the left column to 12 the right.
        /// </summary>
        public static float[] horizontalSpawnLimits = { -6f, -5f, -4f, -3f, -2f, -1f, 0f, 1f, 2f, 3f, 4f, 5f, 6f };

        /// <summary>
        /// Row y positions, index 0 the top row to 6 the bottom row.
        /// </summary>
        public static float[] verticalSpawnLimits = { -1f, -2f, -3f, -4f, -5f, -6f, -7f };
        #endregion

        #region Stones
        /// <summary>
        /// The state UserData.SaveEarnings stored for a level's stone of a colour: "P" when it
        /// was found, an empty string when not.
        /// </summary>
        public static string ReadStonesState(string area, string level, string colour)
        {
            return PlayerPrefs.GetString(StonesStateKey(area, level, colour));
        }

        /// <summary>
        /// The PlayerPrefs key of a level's stone of a colour.
        /// </summary>
        public static string StonesStateKey(string area, string level, string colour)
        {
            return string.Format("area{0}_level{1}_{2}Stone", area, level, colour);
        }
        #endregion
    }
}
