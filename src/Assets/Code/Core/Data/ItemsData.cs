using Assets.Code.Components;
using Assets.Code.UI;

namespace Assets.Code.Core.Data
{
    /// <summary>
    /// Prices and weights of the collectibles, the luck power-ups' price rises and the time the
    /// extra-time power-up adds. A weight divides the hook's pull speed, so it is at least 1.
    /// </summary>
    public static class ItemsData
    {
        #region Luck
        private const int luckRocksIncrease = 10;
        private const int luckGoldIncrease = 25;
        private const int luckBoxIncrease = 50;
        #endregion

        #region Prices
        /// <summary>
        /// Gold price of a tiny gold nugget.
        /// </summary>
        public static int GetPrice_Gold_tiny() { return 20; }

        /// <summary>
        /// Gold price of a medium gold nugget.
        /// </summary>
        public static int GetPrice_Gold_med() { return 50; }

        /// <summary>
        /// Gold price of a big gold nugget.
        /// </summary>
        public static int GetPrice_Gold_big() { return 100; }

        /// <summary>
        /// Gold price of a tiny rock.
        /// </summary>
        public static int GetPrice_Rock_tiny() { return 5; }

        /// <summary>
        /// Gold price of a medium rock.
        /// </summary>
        public static int GetPrice_Rock_med() { return 10; }

        /// <summary>
        /// Gold price of a big rock.
        /// </summary>
        public static int GetPrice_Rock_big() { return 20; }

        /// <summary>
        /// Gold price of a diamond or relic.
        /// </summary>
        public static int GetPrice_Diamond() { return 250; }

        /// <summary>
        /// Gold price of every kind of scrap.
        /// </summary>
        public static int GetPrice_ScrapType0() { return 15; }

        /// <summary>
        /// Gold price of a box.
        /// </summary>
        public static int GetBoxPrice() { return 60; }
        #endregion

        #region Weights
        /// <summary>
        /// Weight of a tiny gold nugget.
        /// </summary>
        public static int GetWeight_Gold_tiny() { return 1; }

        /// <summary>
        /// Weight of a medium gold nugget.
        /// </summary>
        public static int GetWeight_Gold_med() { return 2; }

        /// <summary>
        /// Weight of a big gold nugget.
        /// </summary>
        public static int GetWeight_Gold_big() { return 3; }

        /// <summary>
        /// Weight of a tiny rock.
        /// </summary>
        public static int GetWeight_Rock_tiny() { return 2; }

        /// <summary>
        /// Weight of a medium rock.
        /// </summary>
        public static int GetWeight_Rock_med() { return 3; }

        /// <summary>
        /// Weight of a big rock.
        /// </summary>
        public static int GetWeight_Rock_big() { return 4; }

        /// <summary>
        /// Weight of a diamond or relic.
        /// </summary>
        public static int GetWeight_Diamond() { return 1; }

        /// <summary>
        /// Weight of every kind of scrap.
        /// </summary>
        public static int GetWeight_ScrapTypes() { return 2; }

        /// <summary>
        /// Weight of an energy stone.
        /// </summary>
        public static int GetEnergyStoneWeight() { return 1; }

        /// <summary>
        /// Weight of a box.
        /// </summary>
        public static int GetBoxWeight() { return 2; }
        #endregion

        #region Power-ups
        /// <summary>
        /// Seconds the extra-time power-up adds to the level timer.
        /// </summary>
        public static float GetTimeToAdd() { return 10f; }

        /// <summary>
        /// Raises the price of every rock still in the level. Returns 1 when there was none, else 0.
        /// </summary>
        public static int InreaseValueOfRocks(Collectible[] collectibles, UIGameButtons uiGameButtons)
        {
            return IncreaseValueOf(Collectible.CollectibleType.RockType, luckRocksIncrease, collectibles, uiGameButtons);
        }

        /// <summary>
        /// Raises the price of every gold nugget still in the level. Returns 1 when there was none, else 0.
        /// </summary>
        public static int InreaseValueOfGold(Collectible[] collectibles, UIGameButtons uiGameButtons)
        {
            return IncreaseValueOf(Collectible.CollectibleType.GoldType, luckGoldIncrease, collectibles, uiGameButtons);
        }

        /// <summary>
        /// Raises the price of every box still in the level. Returns 1 when there was none, else 0.
        /// </summary>
        public static int InreaseValueOfBox(Collectible[] collectibles, UIGameButtons uiGameButtons)
        {
            return IncreaseValueOf(Collectible.CollectibleType.BoxType, luckBoxIncrease, collectibles, uiGameButtons);
        }

        private static int IncreaseValueOf(Collectible.CollectibleType type, int increase, Collectible[] collectibles, UIGameButtons uiGameButtons)
        {
            int found = 0;
            foreach (Collectible collectible in collectibles)
            {
                if (collectible && collectible.collectibleType == type)
                {
                    collectible.price += increase;
                    uiGameButtons.ShineEffect(collectible.transform);
                    found++;
                }
            }
            return found == 0 ? 1 : 0;
        }
        #endregion
    }
}
