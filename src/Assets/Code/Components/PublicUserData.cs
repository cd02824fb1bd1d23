/*
 * Tracks the player's gold, energy stones and level timer during a level, and drives the heads-up
 * labels and the switch to the win or loss scene. Start runs Initialize, which finds the level and
 * UI managers and picks the objectives of the saved current level. It then starts a coroutine that
 * waits for the level preload, reads the active level's time limit and gold goal, can run a
 * countdown with game time frozen, and finally sets isCounting. Each frame, Update refreshes the
 * labels every third frame, ticks the timer, and checks for loss and then for completion; these
 * checks only act once isCounting is set. Pickups such as Relict and Rock raise syncGoldUI to ask
 * for the gold label to animate.
 */
using Assets.Code.Core.Data;
using System.Collections;
using UnityEngine;

namespace Assets.Code.Components
{
    public class PublicUserData : MonoBehaviour
    {
        [ShowOnly]
        public string playerName = "Unnamed";
        [ShowOnly]
        public int gold;
        [ShowOnly]
        public int goldToCollect;
        [ShowOnly]
        public float levelTimeLimit;
        [ShowOnly]
        public int redEnergyStones;
        [ShowOnly]
        public int greenEnergyStones;
        [ShowOnly]
        public int blueEnergyStones;

        /// <summary>
        /// Stones earned this level but not yet saved. UpdateLabels adds them to the stored totals
        /// for display, LevelLost zeroes them, and LevelComplete passes them to
        /// UserData.SaveEarnings.
        /// </summary>
        [HideInInspector]
        public int redStoneToAdd;
        [HideInInspector]
        public int greenStoneToAdd;
        [HideInInspector]
        public int blueStoneToAdd;

        public float uiValueUpdateDelay = 1.0f;

        public UILabel namelabel;
        public UILabel goldLabel;
        public UILabel goldToCollectLabel;
        public UILabel redEnergyStoneLabel;
        public UILabel greenEnergyStoneLabel;
        public UILabel blueEnergyStoneLabel;
        public UILabel areaLabel;
        public UILabel levelLabel;
        public UILabel levelTimerLabel;
        public UILabel beginTimer;
        public SpriteRenderer CurtainFade;

        /// <summary>
        /// Set only after the level data and the optional countdown are done; the timer, loss and
        /// win checks all wait on it.
        /// </summary>
        private bool isCounting = false;
        private float levelTimer;
        /// <summary>
        /// Labels refresh when updateTimer exceeds this value, so with 2 they refresh every third
        /// frame.
        /// </summary>
        private int frames = 2;
        private int updateTimer;
        private float counter = 0;
        private bool setup;
        private float startTime;
        private float endTime;
        /// <summary>
        /// Length of the pre-level countdown, in real seconds.
        /// </summary>
        private float secondsToWait = 3.5f;

        public bool warmupCounter;

        /// <summary>
        /// Raised by pickups. While it is set, UpdateLabels steps the gold label toward gold, and
        /// both loss and win are held back until the label catches up.
        /// </summary>
        [HideInInspector]
        public bool syncGoldUI;
        /// <summary>
        /// One-shot request to redraw the stone labels; UpdateLabels clears it after a single
        /// redraw.
        /// </summary>
        [HideInInspector]
        public bool syncStones;

        public Code.Core.LevelManager levelManager;
        public Code.UI.UIManager uiManager;
        public GameObject goldCounter;
        public HookMechanism hookMech;

        private LevelObjectives levelObjectives;
        private GameObject activeLevel;

        /// <summary>
        /// Counts Update calls, not seconds, once every collectible is gone and gold is still short
        /// of the goal.
        /// </summary>
        private int gameoverDelay = 60;
        /// <summary>
        /// Number of Update calls to wait after the win condition holds before leaving the scene.
        /// </summary>
        private int levelCompleteDelay = 60;

        private void Start()
        {
            Initialize();
        }

        private void Update()
        {
            // updateTimer counts 1, 2, 3; at 3 it exceeds frames, so the labels refresh and the
            // counter resets to 0.
            updateTimer += 1;
            if (updateTimer > frames)
            {
                UpdateLabels();

                updateTimer = 0;
            }

            // The timer, loss and win checks run every frame, apart from the label throttle.
            UpdateLevelCounter();
            LevelLost();
            LevelComplete();
        }

        private void Initialize()
        {
            // Each manager is looked up only when it is not assigned. If either is missing, the
            // method stops before any label is set.
            if (!levelManager)
            {
                levelManager = FindObjectOfType<Code.Core.LevelManager>();
                if (!levelManager)
                {
                    Debug.LogWarning("Level Manager is not present in the scene");
                    return;
                }
            }

            if (!uiManager)
            {
                uiManager = FindObjectOfType<Code.UI.UIManager>();
                if (!uiManager)
                {
                    Debug.LogWarning("UI Manager is not present in the scene");
                    return;
                }
            }

            // The saved level number as text, to be compared with level object names once the
            // letters of "level" are trimmed off.
            string currentLvl = PlayerPrefs.GetInt("current_level").ToString();

            for (int i = 0; i < levelManager.Levels.Length; i++)
            {
                // Trim strips any l, e or v from both ends, so "level12" becomes "12". The
                // objectives of the matching level are kept for LevelLost and LevelComplete.
                string levelNumb = levelManager.Levels[i].name.Trim(new char[] { 'l', 'e', 'v', 'e', 'l' });

                if (currentLvl == levelNumb)
                {
                    levelObjectives = levelManager.Levels[i].GetComponent<LevelObjectives>();
                }
            }

            // The coroutine finishes after this method returns, so the gold-goal label written
            // below is later overwritten with the active level's goal.
            StartCoroutine(InitializeLevelSpecificData());

            goldLabel.text = string.Format("{0}", gold);
            goldToCollectLabel.text = string.Format(" / {0}", goldToCollect);

            // The stone labels start from the stored totals; earned stones are added only when
            // syncStones is raised.
            redEnergyStoneLabel.text = string.Format("{0}", UserData.GetItemAmount("energyStones_red"));
            greenEnergyStoneLabel.text = string.Format("{0}", UserData.GetItemAmount("energyStones_green"));
            blueEnergyStoneLabel.text = string.Format("{0}", UserData.GetItemAmount("energyStones_blue"));
        }

        private IEnumerator InitializeLevelSpecificData()
        {
            // Level data is read only after the level manager's PreLoadLevel coroutine completes.
            yield return levelManager.PreLoadLevel();

            for (int i = 0; i < levelManager.Levels.Length; i++)
            {
                // Only an active level object supplies the time limit, the gold goal and the
                // level-number label.
                if (levelManager.Levels[i].gameObject.activeSelf == true)
                {
                    activeLevel = levelManager.Levels[i];

                    char[] trimChars = { 'l', 'e', 'v', 'e', 'l' };
                    string levelLabelNumb = levelManager.Levels[i].name.Trim(trimChars);
                    levelLabel.text = levelLabelNumb;
                    Debug.Log(levelManager.Levels[i].name);

                    // For time Gauge
                    levelTimer = activeLevel.GetComponent<LevelObjectives>().levelTimer;
                    levelTimeLimit = levelTimer;

                    // Coins To Collect
                    goldToCollect = activeLevel.GetComponent<LevelObjectives>().goldToCollect;
                    goldToCollectLabel.text = string.Format("/ {0}", goldToCollect);

                    // PlayerTime displayed for level bar
                    System.TimeSpan t = System.TimeSpan.FromSeconds(activeLevel.GetComponent<LevelObjectives>().levelTimer);
                    // Shows minutes and two-digit seconds; for example, 95 seconds shows 1:35.
                    levelTimerLabel.text = string.Format("{0}:{1:D2}", t.Minutes, t.Seconds);

                    yield return null;
                }

                // This check sits inside the loop. The first call runs the countdown; later calls
                // return at once because setup stays true and endTime has passed, and each leaves
                // timeScale at 1.
                if (warmupCounter)
                {
                    yield return StartCoroutine(StartCountDown(beginTimer));
                    beginTimer.gameObject.SetActive(false);
                }
            }

            isCounting = true;
        }

        /// <summary>
        /// Freezes game time with timeScale 0 and counts down in real time, which timeScale does
        /// not affect, so the countdown still advances while gameplay is paused.
        /// </summary>
        private IEnumerator StartCountDown(UILabel timerLabel)
        {
            if (!setup)
            {
                Time.timeScale = 0.0f;
                startTime = Time.realtimeSinceStartup;
                endTime = startTime + secondsToWait;
                counter = endTime - startTime;

                setup = true;
            }

            if (setup)
            {
                while (Time.realtimeSinceStartup < endTime)
                {
                    counter = endTime - Time.realtimeSinceStartup;
                    // Rounded to whole seconds for display; for example, 2.3 seconds left shows 2.
                    counter = Mathf.RoundToInt(counter);
                    timerLabel.text = counter.ToString();
                    yield return null;
                }
                // Restores normal game speed once the real-time end is reached.
                Time.timeScale = 1.0f;
            }
        }

        private void UpdateLabels()
        {
            if (syncGoldUI)
            {
                if (goldCounter == null)
                {
                    // A counter sound object is loaded from Resources and kept only while the gold
                    // label is animating.
                    goldCounter = Instantiate((GameObject)Resources.Load("Audio/goldCounter"));
                }

                // The label text itself holds the displayed amount and is parsed back on each
                // step.
                int shownGold = Mathf.CeilToInt(int.Parse(goldLabel.text));
                // Moves a quarter of the remaining gap, rounded up. From 0 toward 100 it shows 25,
                // 44, 58, and so on; rounding up lets it land exactly on 100, which ends the sync.
                shownGold = Mathf.CeilToInt(Mathf.Lerp(shownGold, gold, 0.25f));
                goldLabel.text = string.Format("{0}", shownGold);

                if (shownGold == gold)
                {
                    syncGoldUI = false;

                    Destroy(goldCounter);
                }
            }

            if (syncStones)
            {
                // Cleared first so that the stone labels are redrawn once per request.
                syncStones = false;

                redEnergyStoneLabel.text = string.Format("{0}", UserData.GetItemAmount("energyStones_red") + redStoneToAdd);
                greenEnergyStoneLabel.text = string.Format("{0}", UserData.GetItemAmount("energyStones_green") + greenStoneToAdd);
                blueEnergyStoneLabel.text = string.Format("{0}", UserData.GetItemAmount("energyStones_blue") + blueStoneToAdd);
            }
        }

        private void UpdateLevelCounter()
        {
            // The timer runs only while the hook mechanism allows control and after level setup is
            // done.
            if (hookMech.canControl && isCounting)
            {
                // The label is drawn before the decrement, and the timer is clamped at zero so the
                // end checks see exactly 0.
                System.TimeSpan t = System.TimeSpan.FromSeconds(levelTimer);
                levelTimerLabel.text = string.Format("{0}:{1:D2}", t.Minutes, t.Seconds);
                levelTimer -= Time.deltaTime;
                if (levelTimer <= 0f)
                {
                    levelTimer = 0.0f;
                }
            }
        }

        /// <summary>
        /// Re-runs the full setup, including a new level-data coroutine.
        /// </summary>
        public void ResetPlayerUserData()
        {
            Initialize();
        }

        void LevelLost()
        {
            if (isCounting)
            {
                // Time has run out, gold is below the goal and no gold animation is pending:
                // earned stones are cleared and the GameOver scene loads.
                if (levelTimer <= 0f && gold < goldToCollect && !syncGoldUI)
                {
                    isCounting = false;
                    levelTimer = 0.0f;

                    redStoneToAdd = 0;
                    greenStoneToAdd = 0;
                    blueStoneToAdd = 0;

                    Debug.Log("Too late!");
                    levelManager.LoadScene("GameOver");
                }

                 // Every collectible has been taken but gold is still short: after gameoverDelay
                 // Update calls (60 by default), the GameOver scene loads.
                 if (levelObjectives.Collectibles.GetLength(0) == 0 && !syncGoldUI && gold < goldToCollect)
                 {
                    gameoverDelay--;
                    if (gameoverDelay <= 0)
                    {
                        levelManager.LoadScene("GameOver");
                    }
                 }
            }
        }

        void LevelComplete()
        {
            if (isCounting)
            {
                // Win when time has run out and the gold goal is met.
                if (levelTimer <= 0f && gold >= goldToCollect && !syncGoldUI)
                {
                    string levelGroup = string.Empty;

                    // Maps the level number to a group of ten: 1–10 gives "1", 11–20 "2", 21–30
                    // "3" and 31–40 "4". For example, "level23" becomes "23" and group "3";
                    // numbers above 40 leave the group empty.
                    string levelNum = activeLevel.name.Trim(new char[] { 'l', 'e', 'v', 'e', 'l' });
                    if (int.Parse(levelNum) < 11)
                    {
                        levelGroup = "1";
                    }
                    else if (int.Parse(levelNum) > 10 && int.Parse(levelNum) < 21)
                    {
                        levelGroup = "2";
                    }
                    else if (int.Parse(levelNum) > 20 && int.Parse(levelNum) < 31)
                    {
                        levelGroup = "3";
                    }
                    else if (int.Parse(levelNum) > 30 && int.Parse(levelNum) < 41)
                    {
                        levelGroup = "4";
                    }

                    // The scene change and saving wait levelCompleteDelay Update calls (60 by
                    // default) after the win condition first holds.
                    levelCompleteDelay--;
                    if (levelCompleteDelay <= 0)
                    {
                        isCounting = false;
                        levelTimer = 0.0f;
                   
                        Debug.Log("Good job!");
                        levelManager.LoadScene("LevelComplete");

                        // Saves gold and earned stones under the group and the level number shown
                        // in levelLabel, then advances progress.
                        UserData.SaveEarnings(levelGroup, levelLabel.text, gold, redStoneToAdd, greenStoneToAdd, blueStoneToAdd);
                        UserData.IncrementProgress();
                    }
                } 
                else if (levelObjectives.Collectibles.GetLength(0) == 0 && gold >= goldToCollect && !syncGoldUI)
                {
                    // Second win path: every collectible is gone and the goal is met before time
                    // runs out; it uses the same grouping, delay and saving as above.
                    string levelGroup = string.Empty;

                    string levelNum = activeLevel.name.Trim(new char[] { 'l', 'e', 'v', 'e', 'l' });

                    if (int.Parse(levelNum) < 11)
                    {
                        levelGroup = "1";
                    }
                    else if (int.Parse(levelNum) > 10 && int.Parse(levelNum) < 21)
                    {
                        levelGroup = "2";
                    }
                    else if (int.Parse(levelNum) > 20 && int.Parse(levelNum) < 31)
                    {
                        levelGroup = "3";
                    }
                    else if (int.Parse(levelNum) > 30 && int.Parse(levelNum) < 41)
                    {
                        levelGroup = "4";
                    }

                    levelCompleteDelay--;
                    if (levelCompleteDelay <= 0)
                    {
                        isCounting = false;
                        levelTimer = 0.0f;
                   
                        Debug.Log("Good job!");
                        levelManager.LoadScene("LevelComplete");

                        Debug.Log(string.Format("{0} : {1} : {2}", levelGroup, levelLabel.text, string.Empty));

                        UserData.SaveEarnings(levelGroup, levelLabel.text, gold, redStoneToAdd, greenStoneToAdd, blueStoneToAdd);
                        UserData.IncrementProgress();
                    }
                }
            }
        }

        public void AddTime()
        {
            // Adds the item-defined bonus time to the remaining level time.
            levelTimer += ItemsData.GetTimeToAdd();
        }
    }
}
