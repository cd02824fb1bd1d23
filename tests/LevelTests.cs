/*
 * Plays whole levels of the Game scene and checks how they end and what they save. PlayLevel loads
 * the scene, sets the level and a saved gold of 30, and runs past the countdown. A test then edits
 * the run's gold or stones and runs on until the scene changes. The spawner tests read the lists
 * SpawnObjects fills, and the countdown test watches which level object is active and the time
 * scale.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Components;
using Assets.Code.Core;
using Assets.Code.Core.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelTests
    {
        static PublicUserData PlayLevel(int level)
        {
            World.Load("Game");
            PlayerPrefs.SetInt("current_level", level);
            // Saved gold starts at 30, so a win shows as 30 plus the run's gold and a loss as an
            // unchanged 30.
            PlayerPrefs.SetInt("gold", 30);
            EngineHost.Frames(8, 1f);
            return World.Find<PublicUserData>("PublicUserData");
        }

        [Fact]
        public void WinningALevelLoadsLevelCompleteAndSavesGoldStonesAndProgress()
        {
            PublicUserData data = PlayLevel(2);
            data.gold = 110;
            data.redStoneToAdd = 1;
            data.blueStoneToAdd = 2;

            // With 110 gold in level 2 the level is won: 30 + 110 = 140 is saved with the stones,
            // levels_completed becomes 1 and no error is logged.
            EngineHost.Frames(130, 1f);

            Assert.Equal("LevelComplete", Application.loadedLevelName);
            Assert.Equal(140, UserData.GetGold());
            Assert.Equal(1, UserData.GetItemAmount("energyStones_red"));
            Assert.Equal(0, UserData.GetItemAmount("energyStones_green"));
            Assert.Equal(2, UserData.GetItemAmount("energyStones_blue"));
            Assert.Equal("P", LevelsData.ReadStonesState("1", "2", "blue"));
            Assert.Equal(1, PlayerPrefs.GetInt("levels_completed"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TimeOutShortOfTheGoalLoadsGameOverAndSavesNothing()
        {
            PublicUserData data = PlayLevel(2);
            // 109 is one short of the 110 that wins level 2, so running out the time leads to
            // GameOver and saves no gold, stones or progress.
            data.gold = 109;
            data.redStoneToAdd = 1;

            EngineHost.Frames(70, 1f);

            Assert.Equal("GameOver", Application.loadedLevelName);
            Assert.Equal(30, UserData.GetGold());
            Assert.Equal(0, UserData.GetItemAmount("energyStones_red"));
            Assert.Equal(0, PlayerPrefs.GetInt("levels_completed"));
        }

        [Theory]
        [InlineData(99, "GameOver", 30)]
        [InlineData(100, "LevelComplete", 130)]
        public void NothingLeftToCollectEndsTheLevelAfterTheDelayWithTimeLeft(int gold, string scene, int savedGold)
        {
            PublicUserData data = PlayLevel(1);
            data.gold = gold;
            // With every collectible removed, the level ends between 50 and 65 frames later. 100
            // meets level 1's goal and saves 30 + 100 = 130, while 99 does not and leaves 30.
            foreach (Collectible collectible in Object.FindObjectsOfType<Collectible>())
            {
                Object.DestroyImmediate(collectible.gameObject);
            }

            EngineHost.Frames(50);
            Assert.Equal("Game", Application.loadedLevelName);

            EngineHost.Frames(15);
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.Equal(savedGold, UserData.GetGold());
        }

        [Fact]
        public void CountdownActivatesOnlyTheCurrentLevelAndHoldsTheLevelTimer()
        {
            World.Load("Game");
            PlayerPrefs.SetInt("current_level", 5);
            LevelManager manager = World.Find<LevelManager>("LevelManager");

            // Two frames in, level5 is the only active level object.
            EngineHost.Frames(2);
            Assert.Equal(new[] { "level5" }, manager.Levels.Where(l => l.activeSelf).Select(l => l.name));

            // During the countdown the time scale is 0, so the level timer is held. Afterwards it
            // is 1, level 5 shows a goal of / 140, and six more frames run the timer out.
            EngineHost.Frames(6, 0.5f);
            Assert.Equal(0f, Time.timeScale);

            EngineHost.Frames(130, 0.5f);
            Assert.Equal("Game", Application.loadedLevelName);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("/ 140", World.Find<UILabel>("GoldToCollectLabel").text);

            EngineHost.Frames(6, 0.5f);
            Assert.Equal("GameOver", Application.loadedLevelName);
        }

        [Fact]
        public void SpawnerPlacesItemsOnDistinctCellsWithinLimitsAndWorthUpToOneAndAHalfGoals()
        {
            for (int run = 0; run < 3; run++)
            {
                PlayLevel(40);
                SpawnObjects spawner = World.Find<SpawnObjects>("Spawner");
                List<GameObject> valued = spawner.Golds_tiny.Concat(spawner.Golds_med).Concat(spawner.Golds_big).Concat(spawner.Relicts).ToList();
                HashSet<(float, float)> cells = new HashSet<(float, float)>();

                foreach (GameObject item in valued.Concat(spawner.Rocks_tiny).Concat(spawner.Rocks_med).Concat(spawner.Rocks_big))
                {
                    Vector3 p = item.transform.position;
                    (float x, float y) cell = (Mathf.Round(p.x), Mathf.Round(p.y));
                    // Each item must lie within 0.1001 of a whole-number cell, inside the first
                    // and thirteenth horizontal limits and the seventh and first vertical ones.
                    // HashSet.Add returns false for a second item on the same cell.
                    Assert.True(Mathf.Abs(p.x - cell.x) <= 0.1001f && Mathf.Abs(p.y - cell.y) <= 0.1001f);
                    Assert.InRange(cell.x, LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]);
                    Assert.InRange(cell.y, LevelsData.verticalSpawnLimits[6], LevelsData.verticalSpawnLimits[0]);
                    Assert.True(cells.Add(cell));
                }

                Assert.NotEmpty(spawner.Relicts);
                // Valuable prices must sum to 490 to 735, where 735 = 1.5 × 490.
                Assert.InRange(valued.Sum(g => g.GetComponent<Collectible>().price), 490, 735);
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task SpawnerPlacesNoValuablesWhenTheGoldGoalIsZero()
        {
            World.Load("Game");
            PlayerPrefs.SetInt("current_level", 5);
            GameObject level = World.Find<LevelManager>("LevelManager").Levels[4];
            // The goal of level5 (index 4) is zeroed before any frame runs, so the spawner already
            // sees 0 on its first pass.
            level.GetComponent<LevelObjectives>().goldToCollect = 0;

            // Frames run on another task under a ten-second limit, so a spawner that never
            // finishes fails with a timeout instead of hanging the run.
            await System.Threading.Tasks.Task.Run(() => EngineHost.Frames(3)).WaitAsync(System.TimeSpan.FromSeconds(10));
            SpawnObjects spawner = level.transform.FindChild("Spawner").GetComponent<SpawnObjects>();
            Assert.Empty(spawner.Golds_tiny.Concat(spawner.Golds_med).Concat(spawner.Golds_big).Concat(spawner.Relicts));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ChallengePutsOneCollectibleOnEachAnchor()
        {
            PlayLevel(1);
            Challenge challenge = GameObject.Find("level1").GetComponent<Challenge>();

            // Objects are matched to anchors by index, and each must exist and sit exactly on its
            // anchor.
            Assert.Equal(challenge.Anchors.Length, challenge.ChallengeObjects.Count);
            for (int i = 0; i < challenge.Anchors.Length; i++)
            {
                Assert.True(challenge.ChallengeObjects[i]);
                Assert.Equal(challenge.Anchors[i].transform.position, challenge.ChallengeObjects[i].transform.position);
            }
            Assert.Empty(EngineHost.Errors);
        }
    }
}
