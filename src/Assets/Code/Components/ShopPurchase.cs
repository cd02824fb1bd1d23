/*
 * Logs the given product id and starts an in-app purchase for it through Unibiller.
 */
using UnityEngine;

namespace Assets.Code.Components
{
    public class ShopPurchase : MonoBehaviour
    {
        public void BuyCoins(string id)
        {
            Debug.Log("IAP ID: " + id);
            Unibiller.initiatePurchase(id, "");
        }

        void Start()
        {
        }
    }
}
