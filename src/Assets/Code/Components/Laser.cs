using UnityEngine;

namespace Assets.Code.Components
{
    /// <summary>
    /// Aims at the item the hook holds and draws its beam to it once shot.
    /// </summary>
    public class Laser : MonoBehaviour
    {
        /// <summary>
        /// The item the hook holds, set and cleared by Collectible.
        /// </summary>
        public Transform target;

        /// <summary>
        /// The beam is on.
        /// </summary>
        public bool shotTheBastard;

        private LineRenderer lineRend;

        void Start()
        {
            lineRend = GetComponent<LineRenderer>();
        }

        void Update()
        {
            // The beam goes off with its target.
            if (!target)
            {
                shotTheBastard = false;
            }

            lineRend.enabled = shotTheBastard;
            if (shotTheBastard)
            {
                lineRend.SetPosition(0, transform.position);
                lineRend.SetPosition(1, target.position);
            }
        }
    }
}
