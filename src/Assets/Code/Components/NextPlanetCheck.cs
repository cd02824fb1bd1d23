/*
 * Sets up the end-of-level panel that offers either the next level or the next area. Start calls
 * UpdateAreaInfo once. UpdateAreaInfo reads the stone counts from UserData and the current level
 * from PlayerPrefs, and maps the level to an area. It shows how many red, green and blue stones
 * are still missing, then enables or disables the two buttons and their overlays.
 * nextAreaAvailable checks a PlayerPrefs flag to tell whether the following area is already
 * unlocked.
 */
using UnityEngine;
using System;
using Assets.Code.Core.Data;

namespace Assets.Code.Components
{
    public class NextPlanetCheck : MonoBehaviour
    {
        /// <summary>
        /// Parent whose children named redStone, greenStone and blueStone each hold, as their first
        /// child, the UILabel showing how many stones of that color are still needed.
        /// </summary>
        public GameObject AreaInfo;
        public UIButton NexAreaButton;
        /// <summary>
        /// In every branch below, an overlay is shown when its matching button is disabled and
        /// hidden when that button is enabled.
        /// </summary>
        public UISprite NextLevelButtonOverlay;
        public UISprite NextAreaButtonOverlay;
        public UIButton NextLevelButton;
        /// <summary>
        /// Shown only when the current level is the last of its area, the next area is still locked
        /// and at least one stone color is short.
        /// </summary>
        public UILabel Information;
        private bool isNextAreaAlreadyOpen = false;

        // Use this for initialization
        void Start()
        {
            // The panel is filled in once here; nothing in this class refreshes it later if the
            // stone counts or preferences change.
            UpdateAreaInfo();
        }

        /// <summary>
        /// Returns true when the flag for the area after currentArea holds a nonzero value; a
        /// missing key counts as locked.
        /// </summary>
        bool nextAreaAvailable(int currentArea)
        {
            // The pre-increment builds the key for the next area, so currentArea 2 looks up
            // "area3_unlocked". The caller's variable is unaffected because the int is passed by
            // value.
            string nextAreaKeystring = (string.Format("area{0}_unlocked", ++currentArea));
            int areaIsUnlocked = 0;
            if (PlayerPrefs.HasKey(nextAreaKeystring))
            {
                areaIsUnlocked = PlayerPrefs.GetInt(nextAreaKeystring);
            }

            if (areaIsUnlocked == 0) { return false; }
            return true;
        }

        void UpdateAreaInfo()
        {

            // Each count comes from UserData under its item key; the three values feed every area
            // branch below.
            int r_stone_amount = UserData.GetItemAmount("energyStones_red");
            int g_stone_amount = UserData.GetItemAmount("energyStones_green");
            int b_stone_amount = UserData.GetItemAmount("energyStones_blue");
            // Stays 1 for any level above 40, since none of the range checks below match then.
            // Levels of 10 or below, including 0 and negatives, also give area 1.
            int currentArea = 1;
            // GetInt returns 0 when the key is absent, which the checks below treat as area 1.
            int current_level = PlayerPrefs.GetInt("current_level");

            int r_needed = 0;
            int g_needed = 0;
            int b_needed = 0;

            //Double Check Current Area
            if (current_level <= 10)
            {
                currentArea = 1;
            }

            if (current_level > 10 && current_level <= 20)
            {
                currentArea = 2;
            }

            if (current_level > 20 && current_level <= 30)
            {
                currentArea = 3;
            }

            if (current_level > 30 && current_level <= 40)
            {
                currentArea = 4;
            }

            //AREA 1
            if (currentArea == 1)
            {

                // Stones still needed are the goal for unlocking area 2 minus the stones owned,
                // per color.
                r_needed = LevelsData.unlockArea2RedStonesGoal - r_stone_amount;
                g_needed = LevelsData.unlockArea2GreenStonesGoal - g_stone_amount;
                b_needed = LevelsData.unlockArea2BlueStonesGoal - b_stone_amount;

                // Clamped at zero so a surplus never shows as a negative count: a goal of 5 with 7
                // owned gives -2, stored as 0. After this each value is 0 or more, which makes the
                // two stone checks further down exact opposites.
                if (r_needed <= 0) { r_needed = 0; }
                if (g_needed <= 0) { g_needed = 0; }
                if (b_needed <= 0) { b_needed = 0; }

                // FindChild and GetChild(0) must both find something, or the chained call throws
                // before the labels are set.
                AreaInfo.transform.FindChild("redStone").GetChild(0).GetComponent<UILabel>().text = r_needed.ToString();
                AreaInfo.transform.FindChild("greenStone").GetChild(0).GetComponent<UILabel>().text = g_needed.ToString();
                AreaInfo.transform.FindChild("blueStone").GetChild(0).GetComponent<UILabel>().text = b_needed.ToString();

                // Within area 1 only level 10 can pass this test, because levels 20, 30 and 40 map
                // to later areas.
                if (current_level == 10 || current_level == 20 || current_level == 30 || current_level == 40)
                {
                    // If the next area is already unlocked, the player may go on to the next
                    // level, so the next-area button stays disabled.
                    if (nextAreaAvailable(currentArea) == true)
                    {
                        Information.gameObject.SetActive(false);
                        NexAreaButton.isEnabled = false;
                        NextAreaButtonOverlay.gameObject.SetActive(true);
                        NextLevelButton.isEnabled = true;
                        NextLevelButtonOverlay.gameObject.SetActive(false);
                    }

                    // Both calls read the same key, so exactly one of these two branches runs.
                    if (nextAreaAvailable(currentArea) == false)
                    {
                        // If the area is locked and at least one color is short, both buttons are
                        // disabled and the information label tells the player.
                        if (r_needed > 0 || g_needed > 0 || b_needed > 0)
                        {
                            Information.gameObject.SetActive(true);
                            NexAreaButton.isEnabled = false;
                            NextAreaButtonOverlay.gameObject.SetActive(true);
                            NextLevelButton.isEnabled = false;
                            NextLevelButtonOverlay.gameObject.SetActive(true);
                            Debug.Log(NextLevelButton.isEnabled);
                        } 

                        // If the area is locked but every color is met, only the next-area button
                        // is enabled, so the player must unlock the area before moving on.
                        if (r_needed == 0 && g_needed == 0 && b_needed == 0)
                        {
                            Information.gameObject.SetActive(false);
                            NexAreaButton.isEnabled = true;
                            NextAreaButtonOverlay.gameObject.SetActive(false);
                            NextLevelButton.isEnabled = false;
                            NextLevelButtonOverlay.gameObject.SetActive(true);
                        }
                    }

                }

                // Every level other than 10, 20, 30 and 40 only offers the next level.
                if (current_level != 10 && current_level != 20 && current_level != 30 && current_level != 40)
                {
                    Debug.Log("level is not 10x");
                    Information.gameObject.SetActive(false);
                    NexAreaButton.isEnabled = false;
                    NextAreaButtonOverlay.gameObject.SetActive(true);
                    NextLevelButton.isEnabled = true;
                    NextLevelButtonOverlay.gameObject.SetActive(false);
                }
            }

            //AREA 2
            if (currentArea == 2)
            {

                // Logs the area number, which is always 2 in this block.
                Debug.Log("entering area..." + currentArea);
                // Area 2 measures the stones against the goals for unlocking area 3; with a goal
                // of 8 and 3 owned, the label shows 5.
                r_needed = LevelsData.unlockArea3RedStonesGoal - r_stone_amount;
                g_needed = LevelsData.unlockArea3GreenStonesGoal - g_stone_amount;
                b_needed = LevelsData.unlockArea3BlueStonesGoal - b_stone_amount;

                if (r_needed <= 0) { r_needed = 0; }
                if (g_needed <= 0) { g_needed = 0; }
                if (b_needed <= 0) { b_needed = 0; }

                AreaInfo.transform.FindChild("redStone").GetChild(0).GetComponent<UILabel>().text = r_needed.ToString();
                AreaInfo.transform.FindChild("greenStone").GetChild(0).GetComponent<UILabel>().text = g_needed.ToString();
                AreaInfo.transform.FindChild("blueStone").GetChild(0).GetComponent<UILabel>().text = b_needed.ToString();

                // Only level 20 reaches this branch, as the last level of area 2.
                if (current_level == 10 || current_level == 20 || current_level == 30 || current_level == 40)
                {
                    if (nextAreaAvailable(currentArea) == true)
                    {
                        Information.gameObject.SetActive(false);
                        NexAreaButton.isEnabled = false;
                        NextAreaButtonOverlay.gameObject.SetActive(true);
                        NextLevelButton.isEnabled = true;
                        NextLevelButtonOverlay.gameObject.SetActive(false);
                    }

                    // The flag checked here is area3_unlocked.
                    if (nextAreaAvailable(currentArea) == false)
                    {

                        if (r_needed > 0 || g_needed > 0 || b_needed > 0)
                        {
                            Information.gameObject.SetActive(true);
                            NexAreaButton.isEnabled = false;
                            NextAreaButtonOverlay.gameObject.SetActive(true);
                            NextLevelButton.isEnabled = false;
                            NextLevelButtonOverlay.gameObject.SetActive(true);
                        }

                        if (r_needed == 0 && g_needed == 0 && b_needed == 0)
                        {
                            Information.gameObject.SetActive(false);
                            NexAreaButton.isEnabled = true;
                            NextAreaButtonOverlay.gameObject.SetActive(false);
                            NextLevelButton.isEnabled = false;
                            NextLevelButtonOverlay.gameObject.SetActive(true);
                        }
                    }

                }

                // Levels 11 to 19 end up here.
                if (current_level != 10 && current_level != 20 && current_level != 30 && current_level != 40)
                {

                    Information.gameObject.SetActive(false);
                    NexAreaButton.isEnabled = false;
                    NextAreaButtonOverlay.gameObject.SetActive(true);
                    NextLevelButton.isEnabled = true;
                    NextLevelButtonOverlay.gameObject.SetActive(false);
                }
            }

            //AREA 3
            if (currentArea == 3)
            {

                // Area 3 counts against the goals for unlocking area 4.
                r_needed = LevelsData.unlockArea4RedStonesGoal - r_stone_amount;
                g_needed = LevelsData.unlockArea4GreenStonesGoal - g_stone_amount;
                b_needed = LevelsData.unlockArea4BlueStonesGoal - b_stone_amount;

                if (r_needed <= 0) { r_needed = 0; }
                if (g_needed <= 0) { g_needed = 0; }
                if (b_needed <= 0) { b_needed = 0; }

                AreaInfo.transform.FindChild("redStone").GetChild(0).GetComponent<UILabel>().text = r_needed.ToString();
                AreaInfo.transform.FindChild("greenStone").GetChild(0).GetComponent<UILabel>().text = g_needed.ToString();
                AreaInfo.transform.FindChild("blueStone").GetChild(0).GetComponent<UILabel>().text = b_needed.ToString();

                // Here only level 30 qualifies.
                if (current_level == 10 || current_level == 20 || current_level == 30 || current_level == 40)
                {
                    if (nextAreaAvailable(currentArea) == true)
                    {
                        Information.gameObject.SetActive(false);
                        NexAreaButton.isEnabled = false;
                        NextAreaButtonOverlay.gameObject.SetActive(true);
                        NextLevelButton.isEnabled = true;
                        NextLevelButtonOverlay.gameObject.SetActive(false);
                    }

                    // Looks up area4_unlocked.
                    if (nextAreaAvailable(currentArea) == false)
                    {
                        if (r_needed > 0 || g_needed > 0 || b_needed > 0)
                        {
                            Information.gameObject.SetActive(true);
                            NexAreaButton.isEnabled = false;
                            NextAreaButtonOverlay.gameObject.SetActive(true);
                            NextLevelButton.isEnabled = false;
                            NextLevelButtonOverlay.gameObject.SetActive(true);
                        }

                        if (r_needed == 0 && g_needed == 0 && b_needed == 0)
                        {
                            Information.gameObject.SetActive(false);
                            NexAreaButton.isEnabled = true;
                            NextAreaButtonOverlay.gameObject.SetActive(false);
                            NextLevelButton.isEnabled = false;
                            NextLevelButtonOverlay.gameObject.SetActive(true);
                        }
                    }

                }

                // Covers levels 21 to 29.
                if (current_level != 10 && current_level != 20 && current_level != 30 && current_level != 40)
                {

                    Information.gameObject.SetActive(false);
                    NexAreaButton.isEnabled = false;
                    NextAreaButtonOverlay.gameObject.SetActive(true);
                    NextLevelButton.isEnabled = true;
                    NextLevelButtonOverlay.gameObject.SetActive(false);
                }
            }

            //AREA 4
            if (currentArea == 4)
            {

                r_needed = LevelsData.unlockArea2RedStonesGoal - r_stone_amount;
                g_needed = LevelsData.unlockArea2GreenStonesGoal - g_stone_amount;
                b_needed = LevelsData.unlockArea2BlueStonesGoal - b_stone_amount;

                if (r_needed <= 0) { r_needed = 0; }
                if (g_needed <= 0) { g_needed = 0; }
                if (b_needed <= 0) { b_needed = 0; }

                AreaInfo.transform.FindChild("redStone").GetChild(0).GetComponent<UILabel>().text = r_needed.ToString();
                AreaInfo.transform.FindChild("greenStone").GetChild(0).GetComponent<UILabel>().text = g_needed.ToString();
                AreaInfo.transform.FindChild("blueStone").GetChild(0).GetComponent<UILabel>().text = b_needed.ToString();

                // Only level 40 reaches this test, and its flag lookup is area5_unlocked.
                if (current_level == 10 || current_level == 20 || current_level == 30 || current_level == 40)
                {
                    // As in the other areas, an unlocked next area leaves only the next-level
                    // button enabled.
                    if (nextAreaAvailable(currentArea) == true)
                    {
                        Information.gameObject.SetActive(false);
                        NexAreaButton.isEnabled = false;
                        NextAreaButtonOverlay.gameObject.SetActive(true);
                        NextLevelButton.isEnabled = true;
                        NextLevelButtonOverlay.gameObject.SetActive(false);
                    }

                    if (nextAreaAvailable(currentArea) == false)
                    {
                        if (r_needed > 0 || g_needed > 0 || b_needed > 0)
                        {
                            Information.gameObject.SetActive(true);
                            NexAreaButton.isEnabled = false;
                            NextAreaButtonOverlay.gameObject.SetActive(true);
                            NextLevelButton.isEnabled = false;
                            NextLevelButtonOverlay.gameObject.SetActive(true);
                        }

                        if (r_needed == 0 && g_needed == 0 && b_needed == 0)
                        {
                            Information.gameObject.SetActive(false);
                            NexAreaButton.isEnabled = true;
                            NextAreaButtonOverlay.gameObject.SetActive(false);
                            NextLevelButton.isEnabled = false;
                            NextLevelButtonOverlay.gameObject.SetActive(true);
                        }
                    }

                }

                // Covers levels 31 to 39.
                if (current_level != 10 && current_level != 20 && current_level != 30 && current_level != 40)
                {

                    Information.gameObject.SetActive(false);
                    NexAreaButton.isEnabled = false;
                    NextAreaButtonOverlay.gameObject.SetActive(true);
                    NextLevelButton.isEnabled = true;
                    NextLevelButtonOverlay.gameObject.SetActive(false);
                }
            }

        }
    }
}
