/*
 * Drives a shop screen. It collects the child items that carry an exchange component and, every
 * other frame, totals their selected amounts times prices against the player's gold. It then shows
 * the subtotal and remainder, plus an add-money button when the remainder is not positive.
 * MakeExchange buys one item and MakeExchangeMultiple buys all of them; each deducts gold in
 * UserData and grants items only when the gold covers the cost. Start runs Inititalize before
 * FindItems fills the list that every total reads.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Code.Interfaces;
using Assets.Code.Core.Data;
namespace Assets.Code.Components
{
    public class StoreController : MonoBehaviour
    {
        public List<GameObject> ExchangeItems = new List<GameObject>();
        bool isInitialized;
        public UILabel goldLabel;
        public UILabel checkOutInfo;
        public UILabel subtotal;
        public UILabel remainder;
        public UIButton addMoneyButton;

        /// <summary>
        /// The timer counts down from this value and refreshes once it drops below 0, so a value of
        /// 1 refreshes the elements every second frame.
        /// </summary>
        int updateRate = 1;
        int timer;

        /// <summary>
        /// Tracks whether the add-money button is shown, so SetActive is only called on a change;
        /// false matches the hidden state Inititalize sets.
        /// </summary>
        bool isEnabled;

        /// <summary>
        /// Result of GetCheckoutInfo: the cost of all selected items and the gold left after it,
        /// negative when the player is short.
        /// </summary>
        struct SubtotalInfo
        {
            public int exchangeAmountTotal;
            public int remainderAmount;
        }

        void Start()
        {
            Inititalize();
            FindItems();
        }

        /// <summary>
        /// Checks each UI reference in turn and stops at the first missing one with a warning,
        /// leaving isInitialized false and the labels unset.
        /// </summary>
        private void Inititalize()
        {
            if (!goldLabel)
            {
                Debug.LogWarning("Gold UILabel is not assigned");
                return;
            }
            if (!addMoneyButton)
            {
                Debug.LogWarning("AddMoney UIButton is not assigned");
                return;
            }

            if (!checkOutInfo)
            {
                Debug.LogWarning("CheckOutInfo UILabel is not assigned");
                return;
            }
            if (!subtotal)
            {
                Debug.LogWarning("Subtotal UILabel is not assigned");
                return;
            }
            if (!remainder)
            {
                Debug.LogWarning("Remainder UILabel is not assigned");
                return;
            }
            subtotal.text = "0";
            remainder.text = "0";
            addMoneyButton.gameObject.SetActive(false);
            int curGold = UserData.GetGold();
            goldLabel.text = string.Format("Gold: {0}", curGold);
            checkOutInfo.text = string.Format("Subtotal:\nRemainder:");

            timer = updateRate;

            isInitialized = true;
        }

        void Update()
        {
            timer--;
            if (timer < 0)
            {
                timer = updateRate;
                UpdateElements();
            }
        }

        public void FindItems()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // Only direct children are searched, and a child is kept when it carries any
                // component implementing IExchangeble.
                if(transform.GetChild(i).GetComponent(typeof(IExchangeble)))
                {
                    ExchangeItems.Add(transform.GetChild(i).gameObject);
                }
            }
        }

        public void UpdateElements()
        {
            goldLabel.text = string.Format("Gold: {0}", UserData.GetGold());
            SubtotalInfo sub = new SubtotalInfo();
            // SubtotalInfo is a struct, so each call works on its own copy of the empty value, and
            // both calls compute the same totals from scratch.
            int preExchangeAmount = GetCheckoutInfo(sub).exchangeAmountTotal;
            int preRemainderAmount = GetCheckoutInfo(sub).remainderAmount;
            subtotal.text = preExchangeAmount.ToString();
            remainder.text = preRemainderAmount.ToString();

            // A positive remainder is green with the button hidden; zero is yellow and a negative
            // remainder is red, both showing the button. Example: 100 gold against a subtotal of
            // 110 gives -10, shown in red.
            if(preRemainderAmount > 0)
            {
                remainder.color = new Color(0f, 1f, 0f, 1f);
                AddMoneyButton(false);
            }
            if(preRemainderAmount == 0)
            {
                remainder.color = new Color(1f, 1f, 0f, 1f);
                AddMoneyButton(true);
            }
            if(preRemainderAmount < 0)
            {
                remainder.color = new Color(1f, 0f, 0f, 1f);
                AddMoneyButton(true);
            }
        }

        private void AddMoneyButton(bool b)
        {
            if(b && !isEnabled)
            {
                isEnabled = true;
                addMoneyButton.gameObject.SetActive(true);
            }
            if(!b && isEnabled)
            {
                isEnabled = false;
                addMoneyButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Buys the selected amount of one item only if the gold covers amount times price; the
        /// selection is reset to 0 either way.
        /// </summary>
        public void MakeExchange(GameObject itemObj)
        {
            
            int preGold = UserData.GetGold();
            int preExchangeAmount = itemObj.GetComponent<StoreItem>().selectedAmount;
            int prePrice = itemObj.GetComponent<StoreItem>().priceGold;
            string preItemName = itemObj.GetComponent<StoreItem>().itemName;
            int exchangeTotal = preExchangeAmount * prePrice;
            if(preGold >= exchangeTotal)
            {
                UserData.ReduceGold(exchangeTotal);
                UserData.AddItemToUser(preItemName, preExchangeAmount);
            } else
            {
                Debug.Log("Not enough gold");
            }
            itemObj.GetComponent<StoreItem>().selectedAmount = 0;
        }

        /// <summary>
        /// All or nothing: the whole cost is summed first, and nothing is deducted or granted
        /// unless the gold covers it. Dictionary.Add throws if two items share an itemName.
        /// </summary>
        public void MakeExchangeMultiple()
        {
            int exchangeTotal = 0;
            int userGoldAmount = UserData.GetGold();
            Dictionary<string, int> exchangeItems = new Dictionary<string, int>();
            foreach(GameObject itemObj in ExchangeItems)
            {
                // this item
                int exchangeAmount = itemObj.GetComponent<StoreItem>().selectedAmount;
                int price = itemObj.GetComponent<StoreItem>().priceGold;
                string item = itemObj.GetComponent<StoreItem>().itemName;
                int thisExchange = exchangeAmount * price;
                // this in list for removing
                exchangeItems.Add(item, exchangeAmount);
                // total for deduction
                exchangeTotal += thisExchange;

            }
            if (userGoldAmount >= exchangeTotal)
            {
                UserData.ReduceGold(exchangeTotal);
                foreach(KeyValuePair<string, int> pair in exchangeItems)
                {
                    UserData.AddItemToUser(pair.Key, pair.Value);
                }
                // after we add je items to user, we reset the amount in el interface
                foreach (GameObject itemObj in ExchangeItems)
                {
                    itemObj.GetComponent<StoreItem>().selectedAmount = 0;
                }
            }
            else
            {
                // The selections are kept as they were when the gold is short.
                Debug.Log("Not enough gold");
            }
        }

        /// <summary>
        /// Sums amount times price per item name, counting only the first item with a given name,
        /// and sets the remainder to gold minus the running total. With no items the loop never
        /// runs, so both fields stay 0.
        /// </summary>
        private SubtotalInfo GetCheckoutInfo(SubtotalInfo sub)
        {
            int userGoldAmount = UserData.GetGold();
            Dictionary<string, int> exchangeItems = new Dictionary<string, int>();
            foreach (GameObject itemObj in ExchangeItems)
            {
                // this item
                int exchangeAmount = itemObj.GetComponent<StoreItem>().selectedAmount;
                int price = itemObj.GetComponent<StoreItem>().priceGold;
                string item = itemObj.GetComponent<StoreItem>().itemName;
                int thisExchange = exchangeAmount * price;
                // this in list for removing
                if(!exchangeItems.ContainsKey(item))
                {
                    exchangeItems.Add(item, exchangeAmount);
                    // total for deduction
                    sub.exchangeAmountTotal += thisExchange;
                    sub.remainderAmount = userGoldAmount - sub.exchangeAmountTotal;
                }
            }
            return sub;
        }
    }
}
