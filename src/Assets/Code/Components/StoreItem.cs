using UnityEngine;
using Assets.Code.Interfaces;

namespace Assets.Code.Components
{
    /// <summary>
    /// An item on sale in the store, with the amount the player has picked.
    /// </summary>
    public class StoreItem : MonoBehaviour, IExchangeble
    {
        /// <summary>
        /// The amount picked for the basket.
        /// </summary>
        public int selectedAmount;

        /// <summary>
        /// Gold price of one.
        /// </summary>
        public int priceGold;

        /// <summary>
        /// The saved item's name, e.g. pu_time.
        /// </summary>
        public string itemName;

        /// <summary>
        /// The + button: picks one more.
        /// </summary>
        public void IncreaseAmount()
        {
            selectedAmount++;
        }

        /// <summary>
        /// The - button: picks one less, not below 0.
        /// </summary>
        public void DecreaseAmount()
        {
            if (selectedAmount > 0)
            {
                selectedAmount--;
            }
        }
    }
}
