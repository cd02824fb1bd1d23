using System.Collections;
using UnityEngine;

namespace Assets.Code.Components
{
    /// <summary>
    /// The normal hook's claw: opens when the probe sees a collectible ahead, closes when the hook
    /// is back at rest or on demand, and sends the hook back when it touches an item.
    /// </summary>
    public class HookNormal : MonoBehaviour
    {
        /// <summary>
        /// The claw is open or opening.
        /// </summary>
        public bool isOpen;

        /// <summary>
        /// How far the claw is open, from 0 shut to 1 open.
        /// </summary>
        [HideInInspector]
        public float openAmount;

        /// <summary>
        /// The mechanism that moves this hook.
        /// </summary>
        public HookMechanism hookMech;

        /// <summary>
        /// Opens the claw by step each frame until it is open, unless it is closed meanwhile.
        /// </summary>
        public IEnumerator OpenSpecial(Collider2D detected, float step)
        {
            while (openAmount < 1f)
            {
                openAmount = Mathf.Clamp01(openAmount + step);

                yield return null;

                if (!isOpen)
                {
                    yield break;
                }
            }
        }

        /// <summary>
        /// Shuts the claw at once.
        /// </summary>
        public void CloseOnDemand()
        {
            isOpen = false;
            openAmount = 0f;
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.tag == "Collectible" || other.gameObject.tag == "Explosive")
            {
                hookMech.TurnBack();
            }
        }
    }
}
