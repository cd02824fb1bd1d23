/*
 * On Start, this recomputes which of areas 2 to 4 are unlocked and then updates the area-select UI
 * to match. It compares the player's red, green and blue stone counts with per-area goals from
 * LevelsData and stores the results as 0/1 ints under PlayerPrefs keys "areaN_unlocked". Each area
 * then shows either its button, or its lock sprite plus a panel listing that area's three stone
 * goals. UnlockAreas must run before PlaceLocks, because PlaceLocks reads the flags UnlockAreas
 * writes. The "area1_unlocked" flag is read but never written in this class.
 */
using Assets.Code.Core.Data;
using System;
using UnityEngine;

namespace Assets.Code.Components
{
    public class AreaAccessSystem : MonoBehaviour
    {
        /// <summary>
        /// Index i stands for area i+1, and a button is handled only if its GameObject is named
        /// "area{i+1}_button".
        /// </summary>
        [SerializeField] public UIButton[] AreaButtons;
        /// <summary>
        /// Indexed with the same i as AreaButtons, so it needs at least as many entries as
        /// AreaButtons.
        /// </summary>
        [SerializeField] public UISprite[] Locks;
        /// <summary>
        /// Each LockedInfoArea panel has children named "redStone", "greenStone" and "blueStone",
        /// and the first child of each holds the UILabel that shows the goal.
        /// </summary>
        [SerializeField] public GameObject LockedInfoArea1;
        [SerializeField] public GameObject LockedInfoArea2;
        [SerializeField] public GameObject LockedInfoArea3;
        [SerializeField] public GameObject LockedInfoArea4;
        #region Unity Messages
        /// <summary>
        /// Flags are written first so that the lock display reflects the current stone counts.
        /// </summary>
        private void Start()
        {
            Init();
            UnlockAreas();
            PlaceLocks();
        }
		#endregion

		#region Private Methods
        private void Init() 
        {
            // These checks only log, so Start goes on to UnlockAreas and PlaceLocks even when an
            // array is short.
            if (AreaButtons.Length < 4) Debug.LogException(new NullReferenceException("Not all the buttons are in the array"));
            if (Locks.Length < 4) Debug.LogException(new NullReferenceException("Not all the sprites are available"));
        }
        private void PlaceLocks()
        {
            for (int i = 0; i < AreaButtons.Length; ++i)
            {
                // For i = 0 this gives "area1_button" and "area1_unlocked"; for i = 3 it gives
                // "area4_button" and "area4_unlocked".
                string nameString = string.Format("area{0}_button", i + 1);
                string playerPrefString = string.Format("area{0}_unlocked", i + 1);

                // A button whose name does not match is skipped, so its lock and info panel keep
                // whatever state the scene gave them.
                if (AreaButtons[i].gameObject.name == nameString)
                {
                    // PlayerPrefs.GetInt returns 0 for a missing key, so an area whose flag was
                    // never saved is shown as locked.
                    if (PlayerPrefs.GetInt(playerPrefString) == 0)
                    {
                        AreaButtons[i].gameObject.SetActive(false);
                        Locks[i].gameObject.SetActive(true);

                        // The index picks which info panel gets filled and which area's goals go
                        // into it.
                        if (i == 0)
                        {
                            LockedInfoArea1.SetActive(true);
                            // The goal ints are written as plain text into the label under the
                            // matching stone child.
                            LockedInfoArea1.transform.FindChild("redStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea1RedStonesGoal.ToString();
                            LockedInfoArea1.SetActive(true);
                            LockedInfoArea1.transform.FindChild("greenStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea1GreenStonesGoal.ToString();
                            LockedInfoArea1.SetActive(true);
                            LockedInfoArea1.transform.FindChild("blueStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea1BlueStonesGoal.ToString();
                        }
                        if (i == 1)
                        {
                            LockedInfoArea2.SetActive(true);
                            LockedInfoArea2.transform.FindChild("redStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea2RedStonesGoal.ToString();
                            LockedInfoArea2.SetActive(true);
                            LockedInfoArea2.transform.FindChild("greenStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea2GreenStonesGoal.ToString();
                            LockedInfoArea2.SetActive(true);
                            LockedInfoArea2.transform.FindChild("blueStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea2BlueStonesGoal.ToString();
                        }
                        if (i == 2)
                        {
                            LockedInfoArea3.SetActive(true);
                            LockedInfoArea3.transform.FindChild("redStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea3RedStonesGoal.ToString();
                            LockedInfoArea3.SetActive(true);
                            LockedInfoArea3.transform.FindChild("greenStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea3GreenStonesGoal.ToString();
                            LockedInfoArea3.SetActive(true);
                            LockedInfoArea3.transform.FindChild("blueStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea3BlueStonesGoal.ToString();
                        }
                        if (i == 3)
                        {
                            LockedInfoArea4.SetActive(true);
                            LockedInfoArea4.transform.FindChild("redStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea4RedStonesGoal.ToString();
                            LockedInfoArea4.SetActive(true);
                            LockedInfoArea4.transform.FindChild("greenStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea4GreenStonesGoal.ToString();
                            LockedInfoArea4.SetActive(true);
                            LockedInfoArea4.transform.FindChild("blueStone").GetChild(0).GetComponent<UILabel>().text = LevelsData.unlockArea4BlueStonesGoal.ToString();
                        }
                    }
                    else
                    {
                        // An unlocked area shows its button and hides both its lock sprite and its
                        // goal panel.
                        AreaButtons[i].gameObject.SetActive(true);
                        Locks[i].gameObject.SetActive(false);
                        if (i == 0)
                        {
                            LockedInfoArea1.SetActive(false);
                        }
                        if (i == 1)
                        {
                            LockedInfoArea2.SetActive(false);
                        }
                        if (i == 2)
                        {
                            LockedInfoArea3.SetActive(false);
                        }
                        if (i == 3)
                        {
                            LockedInfoArea4.SetActive(false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Areas are checked from 4 down to 2, and each check can overwrite the flags an earlier
        /// check set. Meeting one area's goals sets that area and every lower one, down to 2;
        /// missing them clears that area and every higher one. With goals of 1, 3 and 5 of each
        /// colour for areas 2, 3 and 4, and counts of 4/6/6, area 4 fails and is cleared, while the
        /// area 3 and area 2 checks pass. Areas 2 and 3 end up unlocked.
        /// </summary>
        private void UnlockAreas ()
        {
            // The counts are read once, and all three area checks compare against these same
            // values.
            int redStonesCount = UserData.GetItemAmount("energyStones_red");
            int greenStonesCount = UserData.GetItemAmount("energyStones_green");
            int blueStonesCount = UserData.GetItemAmount("energyStones_blue");

            if (redStonesCount >= LevelsData.unlockArea4RedStonesGoal
                && greenStonesCount >= LevelsData.unlockArea4GreenStonesGoal
                && blueStonesCount >= LevelsData.unlockArea4BlueStonesGoal)
            {
                // Each flag is written only when it would change value.
                if (PlayerPrefs.GetInt("area4_unlocked") != 1)
                {
                    PlayerPrefs.SetInt("area4_unlocked", 1);
                }
                if (PlayerPrefs.GetInt("area3_unlocked") != 1)
                {
                    PlayerPrefs.SetInt("area3_unlocked", 1);
                }
                if (PlayerPrefs.GetInt("area2_unlocked") != 1)
                {
                    PlayerPrefs.SetInt("area2_unlocked", 1);
                }
            }
            else
            {
                // Only area 4 is cleared here; areas 3 and 2 are settled by the checks that
                // follow.
                if (PlayerPrefs.GetInt("area4_unlocked") != 0)
                {
                    PlayerPrefs.SetInt("area4_unlocked", 0);
                }
            }

            if (redStonesCount >= LevelsData.unlockArea3RedStonesGoal
                && greenStonesCount >= LevelsData.unlockArea3GreenStonesGoal
                && blueStonesCount >= LevelsData.unlockArea3BlueStonesGoal)
            {
                if (PlayerPrefs.GetInt("area3_unlocked") != 1)
                {
                    PlayerPrefs.SetInt("area3_unlocked", 1);
                }
                if (PlayerPrefs.GetInt("area2_unlocked") != 1)
                {
                    PlayerPrefs.SetInt("area2_unlocked", 1);
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("area4_unlocked") != 0)
                {
                    PlayerPrefs.SetInt("area4_unlocked", 0);
                }
                if (PlayerPrefs.GetInt("area3_unlocked") != 0)
                {
                    PlayerPrefs.SetInt("area3_unlocked", 0);
                }
            }

            if (redStonesCount >= LevelsData.unlockArea2RedStonesGoal
                && greenStonesCount >= LevelsData.unlockArea2GreenStonesGoal
                && blueStonesCount >= LevelsData.unlockArea2BlueStonesGoal)
            {
                if (PlayerPrefs.GetInt("area2_unlocked") != 1)
                {
                    PlayerPrefs.SetInt("area2_unlocked", 1);
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("area4_unlocked") != 0)
                {
                    PlayerPrefs.SetInt("area4_unlocked", 0);
                }
                if (PlayerPrefs.GetInt("area3_unlocked") != 0)
                {
                    PlayerPrefs.SetInt("area3_unlocked", 0);
                }
                if (PlayerPrefs.GetInt("area2_unlocked") != 0)
                {
                    PlayerPrefs.SetInt("area2_unlocked", 0);
                }
            }
        }
		#endregion
    }
}
