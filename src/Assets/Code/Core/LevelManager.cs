using System.Collections;
using UnityEngine;

namespace Assets.Code.Core
{
    /// <summary>
    /// Holds the level objects of the game scene, activates the one being played and loads
    /// scenes.
    /// </summary>
    public class LevelManager : MonoBehaviour
    {
        /// <summary>
        /// The level objects, named level1 to level40.
        /// </summary>
        public GameObject[] Levels;

        /// <summary>
        /// Activates the level named by current_level and leaves the others inactive; ends once
        /// the activated level has started.
        /// </summary>
        public IEnumerator PreLoadLevel()
        {
            string currentLevel = string.Format("level{0}", PlayerPrefs.GetInt("current_level"));

            foreach (GameObject level in Levels)
            {
                level.SetActive(level.name == currentLevel);
            }

            yield return null;
        }

        /// <summary>
        /// Loads the named scene.
        /// </summary>
        public void LoadScene(string sceneName)
        {
            Application.LoadLevel(sceneName);
        }
    }
}
