/*
 * Keeps one PlayerManager alive across scene loads. The first instance to wake becomes the shared
 * static reference and writes default player prefs if none exist. Any later copy removes itself.
 */
using UnityEngine;

namespace Assets.Code.Core
{
    public class PlayerManager : MonoBehaviour
    {
        public static PlayerManager playerManager = null;
        
        void Awake()
        {
            if (playerManager == null)
            {
                playerManager = this;
                DontDestroyOnLoad(gameObject);
                LoadData();
            }
            else
            {
                // DestroyImmediate removes the duplicate at once rather than at frame end, so the
                // static reference keeps pointing at the first instance.
                DestroyImmediate(gameObject);
            }
        }

        /// <summary>
        /// With nothing stored, writes the new player's record: area 1 open, at level 1.
        /// </summary>
        void LoadData()
        {
            if (!PlayerPrefs.HasKey("current_level"))
            {
                PlayerPrefs.SetInt("area1_unlocked", 1);
                PlayerPrefs.SetInt("current_level", 1);
            }
        }

        void SpawnPlayer()
        {

        }
    }
}
