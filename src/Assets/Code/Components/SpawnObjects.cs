/*
 * Spawns a level's collectibles once at start. It turns the level's gold goal into counts of
 * relicts, of gold in three sizes and of rocks in three sizes. It then instantiates each as a
 * prefab from Resources at a random whole-number cell. Start runs the steps in a fixed order: Init
 * creates the lists and finds LevelObjectives, PlaceParents creates the containers the placements
 * attach to, and OffsetAll only moves what the placement methods already put in the lists. All
 * placement methods share the Locations list, so no two objects of any kind start on the same
 * cell.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Assets.Code.Core.Data;
using Assets.Code.Core;
namespace Assets.Code.Components
{
    public class SpawnObjects : MonoBehaviour
    {
        public enum Difficulty { Easy, Hard }

        byte gold_tiny_max = 3;
        byte gold_tiny_min = 1;
        byte gold_med_max = 2;
        byte gold_med_min = 1;
        byte gold_big_max = 3;
        byte gold_big_min = 2;

        byte rock_tiny_max = 3;
        byte rock_tiny_min = 1;
        byte rock_med_max = 1;
        byte rock_med_min;
        byte rock_big_max = 1;
        byte rock_big_min;

        /// <summary>
        /// Set in the Inspector or, if left empty, taken from the parent object by Init; its
        /// goldToCollect drives the spawn counts.
        /// </summary>
        public LevelObjectives levelObjectives;
        public Difficulty difficulty;

        #region public vars
        GameObject goldParent;

        public List<GameObject> Golds_tiny;
        public List<GameObject> Golds_med;
        public List<GameObject> Golds_big;

        GameObject rockParent;
        public List<GameObject> Rocks_tiny;
        public List<GameObject> Rocks_med;
        public List<GameObject> Rocks_big;

        public List<GameObject> Relicts;
        GameObject relictsParent;

        public GameObject root;
        #endregion

        /// <summary>
        /// Set only when Init finds LevelObjectives; while it is false Start skips every spawning
        /// step.
        /// </summary>
        bool isInitialized;
        int goldGoal;
        /// <summary>
        /// The total gold value the chosen items may reach: the goal plus half, truncated.
        /// </summary>
        int availableGold;
        /// <summary>
        /// Running sum of the prices of everything chosen so far; it starts at zero and is not
        /// reset, as Start runs once.
        /// </summary>
        int addGoldFlow;

        /// <summary>
        /// Counts chosen by DetermineTargetGoldAmount and read by the placement loops; as bytes,
        /// each holds at most 255.
        /// </summary>
        byte goldTinyToSpawn;
        byte goldMedToSpawn;
        byte goldBigToSpawn;
        byte rockTinyToSpawn;
        byte rockMedToSpawn;
        byte rockBigToSpawn;
        byte relictsToSpawn;

        /// <summary>
        /// Container for the marker grid; unlike the other containers it is not placed under root.
        /// </summary>
        GameObject locaterParent;

        #region file paths
        /// <summary>
        /// Prefab paths passed to Resources.Load, relative to a Resources folder.
        /// </summary>
        string goldTinyPath = "Collectibles/Gold/gold_tiny";
        string goldMedPath = "Collectibles/Gold/gold_med";
        string goldBigPath = "Collectibles/Gold/gold_big";
        string rockTinyPath = "Collectibles/Rock/rock_tiny";
        string rockMedPath = "Collectibles/Rock/rock_med";
        string rockBigPath = "Collectibles/Rock/rock_big";

        string relictPath = "Collectibles/Relicts/relict";
        #endregion

        #region debug
        public GameObject loc;
        /// <summary>
        /// Every cell already taken by any spawned object, stored as whole-number coordinates
        /// recorded before OffsetAll moves the objects.
        /// </summary>
        List<Vector2> Locations = new List<Vector2>();
        /// <summary>
        /// Every marker object created by SpawnTheLocators.
        /// </summary>
        List<GameObject> SpawnLocators = new List<GameObject>();
        string locaterPath = "Helpers/locater";
        #endregion
        void Start()
        {
            // Init must run first: it creates the lists the placement methods fill, and if it
            // fails nothing else runs.
            Init();
            if(isInitialized)
            {
                DetermineTargetGoldAmount();
                PlaceParents();
                PlaceGold();
                PlaceStones();
                PlaceRelicts();
                // Runs after all placements, so the jitter never affects the duplicate check,
                // which compares the unshifted cells.
                OffsetAll();
                // Needs locaterParent, which PlaceParents creates.
                SpawnTheLocators();
            }
        }
        #region Determiniting target and notable secondary values
        /// <summary>
        /// Fills the spawn counts from the gold goal by taking the most valuable items first while
        /// the remaining budget covers their price, so the chosen total never exceeds
        /// availableGold. Example with a goal of 100 and prices of, say, 100 for a relict, 20 big,
        /// 10 med and 5 tiny: availableGold is 150; the first pass takes one relict (100), two big
        /// (140) and one med (150); startIncrement becomes 150, still below 183, so a second pass
        /// adds nothing and lifts it to 300, ending the loop.
        /// </summary>
        void DetermineTargetGoldAmount()
        {
            goldGoal = levelObjectives.goldToCollect;
            // The cast truncates, so a goal of 15 gives 22.
            availableGold = (int)(goldGoal * 1.5f); // +50% for free flow
           
            // default values
            int gold_tiny = ItemsData.GetPrice_Gold_tiny();
            int gold_med = ItemsData.GetPrice_Gold_med();
            int gold_big = ItemsData.GetPrice_Gold_big();
            int relict = ItemsData.GetPrice_Diamond();

            // Each gold size can be taken at most three times per pass.
            int lowCap = 3;
            int topSectionGold = 33;
          
            switch (difficulty)
            {
                case Difficulty.Easy:
                    {
                        int startIncrement = addGoldFlow;
                        // Each pass adds the running total again, so startIncrement grows quickly
                        // and the loop ends once it passes availableGold plus 33, or after a pass
                        // in which nothing fits the budget, when startIncrement would not grow.
                        while(startIncrement < availableGold + topSectionGold)
                        {
                            // Runs once, so at most one relict is taken per pass.
                            for (int i = 0; i < 1; i++)
                            {
                                if (availableGold - addGoldFlow >= relict)
                                {
                                    relictsToSpawn++;
                                    addGoldFlow += relict;
                                }
                            }
                            for (int i = 0; i < lowCap; i++)
                            {
                                if (availableGold - addGoldFlow >= gold_big)
                                {
                                    goldBigToSpawn++;
                                    addGoldFlow += gold_big;
                                }
                            }
                            for (int i = 0; i < lowCap; i++)
                            {
                                if (availableGold - addGoldFlow >= gold_med)
                                {
                                    goldMedToSpawn++;
                                    addGoldFlow += gold_med;
                                }
                            }
                            for (int i = 0; i < lowCap; i++)
                            {
                                if (availableGold - addGoldFlow >= gold_tiny)
                                {
                                    goldTinyToSpawn++;
                                    addGoldFlow += gold_tiny;
                                }
                            }
                            
                            startIncrement += addGoldFlow;
                            // addGoldFlow is a running total, so this stops the loop only when
                            // nothing has been affordable at all, such as when a goal of 0 leaves
                            // a budget smaller than every price; startIncrement would otherwise
                            // never grow.
                            if (addGoldFlow == 0)
                            {
                                break;
                            }
                        }
                        // stones preferences
                        rockBigToSpawn = goldTinyToSpawn;
                        // Rock counts mirror the gold counts in reverse size order: as many big
                        // rocks as tiny gold (set just above), as many medium rocks as medium
                        // gold, and as many tiny rocks as big gold.
                        rockMedToSpawn = goldMedToSpawn;
                        rockTinyToSpawn = goldBigToSpawn;
                        break;
                    }
                case Difficulty.Hard:
                    {
                        break;
                    }
            }

        }
        #endregion
        #region SetUp
        /// <summary>
        /// Looks for LevelObjectives on the direct parent when none was assigned and returns before
        /// setting isInitialized if that fails. Otherwise it replaces every list with a new empty
        /// one, dropping anything assigned in the Inspector.
        /// </summary>
        void Init()
        {
            if (!levelObjectives)
            {
                levelObjectives = transform.parent.GetComponent<LevelObjectives>();
                if(!levelObjectives)
                {
                    Debug.Log("LevelObjectives was not assigned");
                    return;
                }
            }

            Golds_tiny = new List<GameObject>();
            Golds_med = new List<GameObject>();
            Golds_big = new List<GameObject>();
            Rocks_tiny = new List<GameObject>();
            Rocks_med = new List<GameObject>();
            Rocks_big = new List<GameObject>();
            Relicts = new List<GameObject>();

            isInitialized = true;
        }
        #endregion

        #region locator for debug
        /// <summary>
        /// Lays a grid of marker prefabs over the spawn area, one per whole-number cell. Example:
        /// if the horizontal limits at indices 0 and 12 were -6 and 6, width is 13 columns; if the
        /// vertical limits at indices 0 and 6 were -1 and -8, height is 7 and rows run from y = -1
        /// down to y = -7.
        /// </summary>
        void SpawnTheLocators()
        {
            int width = (int)(Mathf.Abs(LevelsData.horizontalSpawnLimits[0]) + Mathf.Abs(LevelsData.horizontalSpawnLimits[12]))+1;
            int height = (int)Mathf.Abs(LevelsData.verticalSpawnLimits[6]) - (int)Mathf.Abs(LevelsData.verticalSpawnLimits[0]);
            for (int i = 0; i < width; i++)
            {
                // j counts down from 0, so rows go downward from the vertical limit at index 0.
                for (int j = 0; j > -height; j--)
                {
                    GameObject obj = Instantiate(Resources.Load(locaterPath), new Vector2(LevelsData.horizontalSpawnLimits[0] + i, LevelsData.verticalSpawnLimits[0] + j), Quaternion.identity) as GameObject;
                    obj.name = "locater # " + i + ", " + j; 
                    obj.transform.parent = locaterParent.transform;
                    SpawnLocators.Add(obj);
                }
            }
        }
        #endregion

        #region Spawning
        /// <summary>
        /// Creates the empty containers at the origin; the gold, rock and relict containers go
        /// under root, so root must be assigned.
        /// </summary>
        void PlaceParents()
        {
            goldParent = new GameObject("_gold_root");
            goldParent.transform.position = Vector2.zero;
            goldParent.transform.parent = root.transform;

            rockParent = new GameObject("_rock_root");
            rockParent.transform.position = Vector2.zero;
            rockParent.transform.parent = root.transform;

            relictsParent = new GameObject("_relict_root");
            relictsParent.transform.position = Vector2.zero;
            relictsParent.transform.parent = root.transform;

            locaterParent = new GameObject("_locaters_root");
            locaterParent.transform.position = Vector2.zero;
            
        }
        void PlaceGold()
        {
            #region placing golds
            // Each object is first instantiated at a random cell. Random.Range with floats
            // includes both limits, and the int cast truncates toward zero, so coordinates are
            // whole numbers.
            for (int i = 0; i < goldTinyToSpawn; i++)
            {
                int hor_coordinate = (int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]);
                int ver_coordinate = (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]);
                GameObject obj = Instantiate(Resources.Load(goldTinyPath), new Vector2(hor_coordinate, ver_coordinate), Quaternion.identity) as GameObject;
                obj.name = string.Format("gold tiny {0}", i);
                obj.transform.parent = goldParent.transform;
                Vector2 curLocation = obj.GetComponent<Transform>().position;
                // Rerolls until the cell is free across all kinds. Positions are whole numbers, so
                // exact matching in Contains works. The loop only ends while free cells remain, so
                // the total number of objects cannot exceed the number of cells in the area.
                while(Locations.Contains(curLocation))
                {
                    curLocation = new Vector2((int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]), (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]));
                    Debug.Log("dicing " + obj.name);
                }
                obj.transform.position = curLocation;
                Golds_tiny.Add(obj);
                // Recording the cell here makes every later object, including rocks and relicts,
                // avoid it.
                Locations.Add(obj.transform.position);
            }
            // Same scheme as the tiny gold, with its own name numbering starting at 0.
            for (int i = 0; i < goldMedToSpawn; i++)
            {
                int hor_coordinate = (int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]);
                int ver_coordinate = (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]);
                GameObject obj = Instantiate(Resources.Load(goldMedPath), new Vector2(hor_coordinate, ver_coordinate), Quaternion.identity) as GameObject;
                obj.name = string.Format("gold med {0}", i);
                obj.transform.parent = goldParent.transform;
                Vector2 curLocation = obj.GetComponent<Transform>().position;
                while (Locations.Contains(curLocation))
                {
                    curLocation = new Vector2((int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]), (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]));
                    Debug.Log("dicing " + obj.name);
                }
                obj.transform.position = curLocation;
                Golds_med.Add(obj);
                Locations.Add(obj.transform.position);
            }
            // Same scheme again for big gold.
            for (int i = 0; i < goldBigToSpawn; i++)
            {
                int hor_coordinate = (int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]);
                int ver_coordinate = (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]);
                GameObject obj = Instantiate(Resources.Load(goldBigPath), new Vector2(hor_coordinate, ver_coordinate), Quaternion.identity) as GameObject;
                obj.name = string.Format("gold big {0}", i);
                obj.transform.parent = goldParent.transform;
                Vector2 curLocation = obj.GetComponent<Transform>().position;
                while (Locations.Contains(curLocation))
                {
                    curLocation = new Vector2((int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]), (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]));
                    Debug.Log("dicing " + obj.name);
                }
                obj.transform.position = curLocation;
                Golds_big.Add(obj);
                Locations.Add(obj.transform.position);
            } 
            #endregion
        }
        /// <summary>
        /// Places the rock counts derived from the gold counts with the same random-cell and reroll
        /// scheme, so rocks also avoid every cell the gold already took.
        /// </summary>
        void PlaceStones()
        {
            byte rockTinyAmount_min = (byte)UnityEngine.Random.Range(rock_tiny_min, rock_tiny_max);
            byte rockMedAmount_min = (byte)UnityEngine.Random.Range(rock_med_min, rock_med_max);
            byte rockBigAmount_min = (byte)UnityEngine.Random.Range(rock_big_min, rock_big_max);

            #region placing rocks

            for (int i = 0; i < rockTinyToSpawn; i++)
            {
                int hor_coordinate = (int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]);
                int ver_coordinate = (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]);
                GameObject obj = Instantiate(Resources.Load(rockTinyPath), new Vector2(hor_coordinate, ver_coordinate), Quaternion.identity) as GameObject;
                obj.name = string.Format("rock tiny {0}", i);
                obj.transform.parent = rockParent.transform;
                Vector2 curLocation = obj.GetComponent<Transform>().position;
                while (Locations.Contains(curLocation))
                {
                    curLocation = new Vector2((int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]), (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]));
                    Debug.Log("dicing " + obj.name);
                }
                obj.transform.position = curLocation;
                Rocks_tiny.Add(obj);
                Locations.Add(obj.transform.position);
            }
            for (int i = 0; i < rockMedToSpawn; i++)
            {
                int hor_coordinate = (int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]);
                int ver_coordinate = (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]);
                GameObject obj = Instantiate(Resources.Load(rockMedPath), new Vector2(hor_coordinate, ver_coordinate), Quaternion.identity) as GameObject;
                obj.name = string.Format("rock med {0}", i);
                obj.transform.parent = rockParent.transform;
                Vector2 curLocation = obj.GetComponent<Transform>().position;
                while (Locations.Contains(curLocation))
                {
                    curLocation = new Vector2((int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]), (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]));
                    Debug.Log("dicing " + obj.name);
                }
                obj.transform.position = curLocation;
                Rocks_med.Add(obj);
                Locations.Add(obj.transform.position);
            }
            for (int i = 0; i < rockBigToSpawn; i++)
            {
                int hor_coordinate = (int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]);
                int ver_coordinate = (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]);
                GameObject obj = Instantiate(Resources.Load(rockBigPath), new Vector2(hor_coordinate, ver_coordinate), Quaternion.identity) as GameObject;
                obj.name = string.Format("rock big {0}", i);
                obj.transform.parent = rockParent.transform;
                Vector2 curLocation = obj.GetComponent<Transform>().position;
                while (Locations.Contains(curLocation))
                {
                    curLocation = new Vector2((int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[12]), (int)UnityEngine.Random.Range(LevelsData.verticalSpawnLimits[0], LevelsData.verticalSpawnLimits[6]));
                    Debug.Log("dicing " + obj.name);
                }
                obj.transform.position = curLocation;
                Rocks_big.Add(obj);
                Locations.Add(obj.transform.position);
            } 
            #endregion
        }

        /// <summary>
        /// Relicts use a narrower area than gold and rocks: horizontal limits at indices 0 and 1,
        /// and vertical from -5 to the limit at index 1. The reroll keeps to the same area, so that
        /// area must hold enough free cells.
        /// </summary>
        void PlaceRelicts()
        {
            #region placing relics
            for (int i = 0; i < relictsToSpawn; i++)
            {
                int hor_coordinate = (int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[1]);
                int ver_coordinate = (int)UnityEngine.Random.Range(-5f, LevelsData.verticalSpawnLimits[1]);
                GameObject obj = Instantiate(Resources.Load(relictPath), new Vector2(hor_coordinate, ver_coordinate), Quaternion.identity) as GameObject;
                obj.name = string.Format("relict {0}", i);
                obj.transform.parent = relictsParent.transform;
                Vector2 curLocation = obj.GetComponent<Transform>().position;
                while (Locations.Contains(curLocation))
                {
                    curLocation = new Vector2((int)UnityEngine.Random.Range(LevelsData.horizontalSpawnLimits[0], LevelsData.horizontalSpawnLimits[1]), (int)UnityEngine.Random.Range(-5f, LevelsData.verticalSpawnLimits[1]));
                    Debug.Log("dicing " + obj.name);
                }
                obj.transform.position = curLocation;
                Relicts.Add(obj);
                Locations.Add(obj.transform.position);
            }
            #endregion
        }

        /// <summary>
        /// Shifts every spawned object by a random amount of up to 0.1 on each axis, so they do not
        /// sit exactly on the grid. Going through Vector2 and back sets z to 0.
        /// </summary>
        void OffsetAll()
        {
            List<List<GameObject>> objMaster = new List<List<GameObject>>();

            objMaster.Add(Golds_tiny);
            objMaster.Add(Golds_med);
            objMaster.Add(Golds_big);
            objMaster.Add(Rocks_tiny);
            objMaster.Add(Rocks_med);
            objMaster.Add(Rocks_big);
            objMaster.Add(Relicts);

            foreach (List<GameObject> list in objMaster)
            {
                foreach (GameObject obj in list)
                {
                    Vector2 pos = obj.transform.position;
                    float rndX = UnityEngine.Random.Range(-0.1f, 0.1f);
                    float rndY = UnityEngine.Random.Range(-0.1f, 0.1f);
                    pos.x += rndX;
                    pos.y += rndY;
                    obj.transform.position = pos;
                }
            }
        }
        #endregion
    }
}
