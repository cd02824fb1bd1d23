/*
 * Holds an array of ship sprites set in the Inspector; no behaviour.
 */
using UnityEngine;

namespace Assets.Code.Components
{
    public class ShipAnim : MonoBehaviour
    {

        public Sprite[] shipSprites;

    }
}
