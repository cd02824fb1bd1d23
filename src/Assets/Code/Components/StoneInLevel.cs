/*
 * Tints the three stone sprites of a level button. A stone keeps full color when its saved state
 * for that level is "P" and is darkened otherwise. The level comes from the number label, and the
 * world is derived from it.
 */
using UnityEngine;
using Assets.Code.Core.Data;

namespace Assets.Code.Components
{
    public class StoneInLevel : MonoBehaviour 
    {
        public UISprite redStone;
        public UISprite greenStone;
        public UISprite blueSprite;

        public UILabel number;

        /// <summary>
        /// Tint applied to stones whose state is not "P".
        /// </summary>
        public Color overlayColor = new Color(0.2f, 0.2f, 0.2f, 1f);

        public void Start()
        {
            ShowAvailableStones();
        }

        public void ShowAvailableStones()
        {
            // int.Parse throws if the label is not a plain integer.
            int levelNumber = int.Parse(number.text); // Current level
            int worldNumber = 1;

            // Ten levels per world: 1–10 is world 1, 11–20 is world 2, and so on up to 40. For
            // example, 23 gives world 3, while levels above 40 keep the default of 1.
            if (levelNumber < 11)
            {
                worldNumber = 1;
            }
            else if (levelNumber > 10 && levelNumber < 21)
            {
                worldNumber = 2;
            }
            else if (levelNumber > 20 && levelNumber < 31)
            {
                worldNumber = 3;
            }
            else if (levelNumber > 30 && levelNumber < 41)
            {
                worldNumber = 4;
            }

            string redStoneState = LevelsData.ReadStonesState(
                worldNumber.ToString(),
                levelNumber.ToString(),
                "red");
            string greenStoneState = LevelsData.ReadStonesState(
                worldNumber.ToString(),
                levelNumber.ToString(),
                "green");
            string blueStoneState = LevelsData.ReadStonesState(
                worldNumber.ToString(),
                levelNumber.ToString(),
                "blue");

            // Only the exact string "P" gives full color; every other state gets the overlay.
            if (redStoneState != "P")
            {
                redStone.color = overlayColor;
            }
            else
            {
                redStone.color = Color.white;
            }

            if (greenStoneState != "P")
            {
                greenStone.color = overlayColor;
            }
            else
            {
                greenStone.color = Color.white;
            }

            if (blueStoneState != "P")
            {
                blueSprite.color = overlayColor;
            }
            else
            {
                blueSprite.color = Color.white;
            }

        }
    }
}
