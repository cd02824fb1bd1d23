/*
 * Checks the Map scene's area locks and per-level stone display, and the LevelComplete scene's
 * guidance on where to go next. Stone counts and area flags are written to prefs right after a
 * scene loads and before its first frame, so the code under test reads them in that frame. Counts
 * joins the red, green and blue labels of an info box into text such as 6 6 6.
 */
using Assets.Code.Components;
using Assets.Code.Core.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MapTests
    {
        static void SetStones(int red, int green, int blue)
        {
            PlayerPrefs.SetInt("energyStones_red", red);
            PlayerPrefs.SetInt("energyStones_green", green);
            PlayerPrefs.SetInt("energyStones_blue", blue);
        }

        static string Counts(GameObject box)
        {
            string[] counts = new string[3];
            string[] stones = { "redStone", "greenStone", "blueStone" };
            for (int i = 0; i < 3; i++)
            {
                counts[i] = box.transform.FindChild(stones[i]).GetChild(0).GetComponent<UILabel>().text;
            }
            return string.Join(" ", counts);
        }

        [Fact]
        public void MapOpensAreasWhoseGoalsAreMetAndLocksTheOthersWithTheirGoals()
        {
            World.Load("Map");
            SetStones(3, 3, 3);
            // Area 3 is flagged open beforehand, so the test shows the map rewriting the flag from
            // the stones held.
            PlayerPrefs.SetInt("area3_unlocked", 1);
            EngineHost.Frames(1);

            AreaAccessSystem map = World.Find<AreaAccessSystem>("AreaAccessSystem");
            GameObject[] infos = { map.LockedInfoArea1, map.LockedInfoArea2, map.LockedInfoArea3, map.LockedInfoArea4 };
            bool[] open = { true, true, false, false };
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(open[i], map.AreaButtons[i].gameObject.activeSelf);
                Assert.Equal(!open[i], map.Locks[i].gameObject.activeSelf);
                Assert.Equal(!open[i], infos[i].activeSelf);
            }
            Assert.Equal(1, PlayerPrefs.GetInt("area2_unlocked"));
            Assert.Equal(0, PlayerPrefs.GetInt("area3_unlocked"));
            // Locked areas show their goals: 6 of each stone for area 3 and 10 for area 4, so 3 of
            // each opens area 2 only.
            Assert.Equal("6 6 6", Counts(map.LockedInfoArea3));
            Assert.Equal("10 10 10", Counts(map.LockedInfoArea4));
            Assert.Empty(EngineHost.Errors);
        }

        [Theory]
        [InlineData(2, 3, 3, 0, 0, 0)]
        [InlineData(6, 6, 5, 1, 0, 0)]
        [InlineData(6, 6, 6, 1, 1, 0)]
        [InlineData(10, 10, 10, 1, 1, 1)]
        [InlineData(256, 256, 256, 1, 1, 1)]
        public void AreaFlagsAreRewrittenFromTheStonesHeld(int red, int green, int blue, int area2, int area3, int area4)
        {
            World.Load("Map");
            SetStones(red, green, blue);
            int[] expected = { area2, area3, area4 };
            for (int i = 0; i < 3; i++)
            {
                // Each flag is preset to the opposite of the expected result, so a pass proves it
                // was rewritten. For example, 6, 6, 5 opens area 2 but not area 3, and 256 of each
                // still opens all.
                PlayerPrefs.SetInt(string.Format("area{0}_unlocked", i + 2), 1 - expected[i]);
            }
            EngineHost.Frames(1);

            AreaAccessSystem map = World.Find<AreaAccessSystem>("AreaAccessSystem");
            GameObject[] infos = { map.LockedInfoArea2, map.LockedInfoArea3, map.LockedInfoArea4 };
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(expected[i], PlayerPrefs.GetInt(string.Format("area{0}_unlocked", i + 2)));
                // AreaButtons index 0 is area 1, so areas 2 to 4 map to i + 1.
                Assert.Equal(expected[i] == 1, map.AreaButtons[i + 1].gameObject.activeSelf);
                Assert.Equal(expected[i] == 0, infos[i].activeSelf);
            }
        }

        [Fact]
        public void MapShowsTheStonesSavedForALevelWhiteAndTheOthersDimmed()
        {
            World.Load("Map");
            // The last three counts line up with red, green and blue in the asserts below. A
            // colour held for a level shows white, the rest take the button's overlay colour, and
            // the unsaved level 1 is dimmed.
            UserData.SaveEarnings("1", "10", 0, 1, 0, 2);
            UserData.SaveEarnings("2", "11", 0, 0, 1, 0);
            EngineHost.Frames(1);

            StoneInLevel level10 = World.Find<StoneInLevel>("level10_button");
            StoneInLevel level11 = World.Find<StoneInLevel>("level11_button");
            StoneInLevel level1 = World.Find<StoneInLevel>("level1_button");
            Color dim = level10.overlayColor;
            Assert.Equal(Color.white, level10.redStone.color);
            Assert.Equal(dim, level10.greenStone.color);
            Assert.Equal(Color.white, level10.blueSprite.color);
            Assert.Equal(dim, level11.redStone.color);
            Assert.Equal(Color.white, level11.greenStone.color);
            Assert.Equal(dim, level11.blueSprite.color);
            Assert.Equal(dim, level1.redStone.color);
            Assert.Empty(EngineHost.Errors);
        }

        [Theory]
        [InlineData(10, 3, 3, 2, 1, "0 0 1", true, false, false)]
        [InlineData(10, 4, 3, 3, 1, "0 0 0", false, true, false)]
        [InlineData(10, 0, 0, 0, 2, "3 3 3", false, false, true)]
        [InlineData(5, 0, 0, 0, 1, "3 3 3", false, false, true)]
        [InlineData(20, 2, 4, 5, 2, "4 2 1", true, false, false)]
        [InlineData(30, 9, 10, 10, 3, "1 0 0", true, false, false)]
        public void LevelCompleteShowsStonesNeededAndTheWayOn(int level, int red, int green, int blue, int openUpTo, string needed, bool information, bool nextArea, bool nextLevel)
        {
            // Needed counts are the next goal less the stones held, never below 0. Level 20 with
            // area 2 open needs 6 − 2, 6 − 4, 6 − 5 = 4 2 1, and 4 red against a goal of 3 shows
            // 0. Information appears while stones are short, the next-area button once the goal is
            // met, and the next-level button in the remaining rows.
            World.Load("LevelComplete");
            PlayerPrefs.SetInt("current_level", level);
            SetStones(red, green, blue);
            for (int area = 2; area <= openUpTo; area++)
            {
                PlayerPrefs.SetInt(string.Format("area{0}_unlocked", area), 1);
            }
            EngineHost.Frames(1);

            NextPlanetCheck check = World.Find<NextPlanetCheck>("NextPlanetCheck");
            Assert.Equal(needed, Counts(check.AreaInfo));
            Assert.Equal(information, check.Information.gameObject.activeSelf);
            Assert.Equal(nextArea, check.NexAreaButton.isEnabled);
            Assert.Equal(nextLevel, check.NextLevelButton.isEnabled);
            Assert.Empty(EngineHost.Errors);
        }
    }
}
