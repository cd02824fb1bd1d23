/*
 * Tests the store scene: building a basket of power-ups, buying one item or the whole basket, the
 * coin purchase path, and saving level earnings into stored data. OpenStore loads the scene and
 * sets the starting gold. Click sends a handler message to a named object and then runs two
 * frames, so the labels and the saved values have refreshed before the asserts. AssertBasket
 * checks the four basket indicators together.
 */
using System;
using System.IO;
using Assets.Code.Components;
using Assets.Code.Core.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoreTests
    {
        static StoreController OpenStore(int gold)
        {
            World.Load("Store");
            // The gold is set after the scene loads, and the two frames then let the store read it
            // into its labels.
            PlayerPrefs.SetInt("gold", gold);
            EngineHost.Frames(2);
            return World.Find<StoreController>("StoreController");
        }

        static void Click(string target, string method, object argument = null)
        {
            GameObject.Find(target).SendMessage(method, argument);
            EngineHost.Frames(2);
        }

        static void AssertBasket(StoreController store, string subtotal, string remainder, Color colour, bool addMoney)
        {
            Assert.Equal(subtotal, store.subtotal.text);
            Assert.Equal(remainder, store.remainder.text);
            Assert.Equal(colour, store.remainder.color);
            Assert.Equal(addMoney, store.addMoneyButton.gameObject.activeSelf);
        }

        [Fact]
        public void PickingAmountsUpdatesSubtotalRemainderColourAndAddMoneyButton()
        {
            StoreController store = OpenStore(100);
            Assert.Equal("Gold: 100", store.goldLabel.text);
            // Colour rule checked here: green while gold is left over, yellow at exactly zero, red
            // below zero. The add-money button shows only at zero or below.
            AssertBasket(store, "0", "100", new Color(0f, 1f, 0f), false);

            // Two time items make a subtotal of 100, so each one costs 50.
            Click("item_time", "IncreaseAmount");
            Click("item_time", "IncreaseAmount");
            AssertBasket(store, "100", "0", new Color(1f, 1f, 0f), true);

            Click("item_time", "IncreaseAmount");
            AssertBasket(store, "150", "-50", new Color(1f, 0f, 0f), true);

            Click("item_time", "DecreaseAmount");
            Click("item_time", "DecreaseAmount");
            // The laser amount is already zero, so this decrease must leave the subtotal unchanged
            // and log no error.
            Click("item_lazer", "DecreaseAmount");
            AssertBasket(store, "50", "50", new Color(0f, 1f, 0f), false);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void MakeExchangeBuysWithEnoughGoldAndNothingWithTooLittle()
        {
            OpenStore(160);
            GameObject lazer = GameObject.Find("item_lazer");
            Click("item_lazer", "IncreaseAmount");
            Click("item_lazer", "IncreaseAmount");
            // Two lasers use up all 160 gold, so one laser costs 80; a successful buy also clears
            // the item's selection.
            Click("StoreController", "MakeExchange", lazer);
            Assert.Equal(0, UserData.GetGold());
            Assert.Equal(2, UserData.GetItemAmount("pu_lazer"));
            Assert.Equal(0, lazer.GetComponent<StoreItem>().selectedAmount);

            Click("item_lazer", "IncreaseAmount");
            // One more laser costs 80 against 0 gold, so neither the gold nor the stock may
            // change.
            Click("StoreController", "MakeExchange", lazer);
            Assert.Equal(0, UserData.GetGold());
            Assert.Equal(2, UserData.GetItemAmount("pu_lazer"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void MakeExchangeMultipleBuysTheWholeBasketOrNothing()
        {
            OpenStore(150);
            Click("item_time", "IncreaseAmount");
            Click("item_magnet", "IncreaseAmount");
            Click("item_magnet", "IncreaseAmount");
            // The basket costs 50 + 2 * 100 = 250, more than the 150 gold, so nothing is bought
            // and the selections are kept.
            Click("StoreController", "MakeExchangeMultiple");
            Assert.Equal(150, UserData.GetGold());
            Assert.Equal(0, UserData.GetItemAmount("pu_time"));
            Assert.Equal(0, UserData.GetItemAmount("pu_magnet"));
            Assert.Equal(2, World.Find<StoreItem>("item_magnet").selectedAmount);

            Click("item_magnet", "DecreaseAmount");
            // With 50 + 100 = 150 the basket fits exactly; both items are bought and both
            // selections are cleared.
            Click("StoreController", "MakeExchangeMultiple");
            Assert.Equal(0, UserData.GetGold());
            Assert.Equal(1, UserData.GetItemAmount("pu_time"));
            Assert.Equal(1, UserData.GetItemAmount("pu_magnet"));
            Assert.Equal(0, World.Find<StoreItem>("item_time").selectedAmount);
            Assert.Equal(0, World.Find<StoreItem>("item_magnet").selectedAmount);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void BuyCoinsGoesToUnibillWhichAnswersUnpaid()
        {
            OpenStore(30);
            // Console output is captured to read the purchase log. The finally block puts the
            // original writer back even if the click throws.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Click("ShopPurchase", "BuyCoins", "some_id");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("purchase of some_id was not paid", log.ToString());
            // An unpaid purchase leaves the gold untouched.
            Assert.Equal(30, UserData.GetGold());
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void SaveEarningsAddsToSavedDataAndMarksOnlyFoundColours()
        {
            World.Load("Store");
            PlayerPrefs.SetInt("gold", 10);
            PlayerPrefs.SetInt("energyStones_red", 1);
            // Adds 40 gold and the red, green and blue stone counts 2, 0 and 1. It is called
            // directly, so no frames are needed before reading.
            UserData.SaveEarnings("2", "15", 40, 2, 0, 1);

            Assert.Equal(50, UserData.GetGold());
            // The red stones are added to the stored 1 rather than replacing it.
            Assert.Equal(3, UserData.GetItemAmount("energyStones_red"));
            Assert.Equal(0, UserData.GetItemAmount("energyStones_green"));
            Assert.Equal(1, UserData.GetItemAmount("energyStones_blue"));
            Assert.Equal("P", LevelsData.ReadStonesState("2", "15", "red"));
            // A colour with a zero count gets no mark for these two keys, while found colours are
            // marked "P".
            Assert.Equal("", LevelsData.ReadStonesState("2", "15", "green"));
            Assert.Equal("P", LevelsData.ReadStonesState("2", "15", "blue"));
        }
    }
}
