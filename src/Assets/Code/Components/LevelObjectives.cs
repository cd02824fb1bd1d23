using UnityEngine;

namespace Assets.Code.Components
{
    /// <summary>
    /// A level's goal and time, and the collectibles still in play.
    /// </summary>
    public class LevelObjectives : MonoBehaviour
    {
        /// <summary>
        /// Gold needed to win the level.
        /// </summary>
        public int goldToCollect;

        /// <summary>
        /// Seconds the level lasts.
        /// </summary>
        public float levelTimer;

        /// <summary>
        /// The collectibles still in play, refreshed every frame.
        /// </summary>
        [HideInInspector]
        public Collectible[] Collectibles = new Collectible[0];

        void Update()
        {
            Collectibles = FindObjectsOfType<Collectible>();
        }
    }
}
