using UnityEngine;

namespace Assets.Code.Core.Data
{
    /// <summary>
    /// The player's saved gold, items, energy stones and progress, kept in PlayerPrefs under the
    /// item names the game uses (energyStones_red, pu_time, ...).
    /// </summary>
    public static class UserData
    {
        #region Gold
        /// <summary>
        /// The saved gold.
        /// </summary>
        public static int GetGold()
        {
            return PlayerPrefs.GetInt("gold");
        }

        /// <summary>
        /// Adds to the saved gold.
        /// </summary>
        public static void AddGold(int amount)
        {
            PlayerPrefs.SetInt("gold", GetGold() + amount);
        }

        /// <summary>
        /// Takes from the saved gold.
        /// </summary>
        public static void ReduceGold(int amount)
        {
            PlayerPrefs.SetInt("gold", GetGold() - amount);
        }
        #endregion

        #region Items
        /// <summary>
        /// The saved count of an item.
        /// </summary>
        public static int GetItemAmount(string itemName)
        {
            return PlayerPrefs.GetInt(itemName);
        }

        /// <summary>
        /// Adds to the saved count of an item.
        /// </summary>
        public static void AddItemToUser(string itemName, int amount)
        {
            PlayerPrefs.SetInt(itemName, GetItemAmount(itemName) + amount);
        }

        /// <summary>
        /// Takes one from the saved count of an item.
        /// </summary>
        public static void ReduceItemAmount(string itemName)
        {
            PlayerPrefs.SetInt(itemName, GetItemAmount(itemName) - 1);
        }
        #endregion

        #region Progress
        /// <summary>
        /// Adds a won level's gold and stones to the saved ones and records each colour found in
        /// that level as "P", which LevelsData.ReadStonesState reads back.
        /// </summary>
        public static void SaveEarnings(string levelGroup, string level, int gold, int redStones, int greenStones, int blueStones)
        {
            AddGold(gold);
            AddItemToUser("energyStones_red", redStones);
            AddItemToUser("energyStones_green", greenStones);
            AddItemToUser("energyStones_blue", blueStones);

            if (redStones > 0)
            {
                PlayerPrefs.SetString(LevelsData.StonesStateKey(levelGroup, level, "red"), "P");
            }
            if (greenStones > 0)
            {
                PlayerPrefs.SetString(LevelsData.StonesStateKey(levelGroup, level, "green"), "P");
            }
            if (blueStones > 0)
            {
                PlayerPrefs.SetString(LevelsData.StonesStateKey(levelGroup, level, "blue"), "P");
            }
        }

        /// <summary>
        /// Records one more level completed. current_level is left as it is: the level-complete
        /// screen reads it as the level just played.
        /// </summary>
        public static void IncrementProgress()
        {
            PlayerPrefs.SetInt("levels_completed", PlayerPrefs.GetInt("levels_completed") + 1);
        }
        #endregion
    }
}
