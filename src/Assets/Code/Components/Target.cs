using UnityEngine;

namespace Assets.Code.Components
{
    /// <summary>
    /// An aimer that stays on its target.
    /// </summary>
    public class Target : MonoBehaviour
    {
        /// <summary>
        /// The object aimed at.
        /// </summary>
        public Transform target;

        void Update()
        {
            if (target)
            {
                transform.position = target.position;
            }
        }
    }
}
