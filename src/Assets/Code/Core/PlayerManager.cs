using UnityEngine;

namespace Assets.Code.Core
{
    /// <summary>
    /// Keeps a single instance alive across scene loads; a duplicate created by reloading the first
    /// scene destroys itself in Awake.
    /// </summary>
    public class PlayerManager : MonoBehaviour
    {
        public static PlayerManager playerManager = null;
        
        void Awake()
        {
            if (playerManager == null)
            {
                playerManager = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);
            }
        }

        void LoadData()
        {

        }

        void SpawnPlayer()
        {

        }
    }
}
