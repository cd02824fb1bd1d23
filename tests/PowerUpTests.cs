/*
 * Tests each power-up through the in-level button panel. Each test seeds stored counts in
 * PlayerPrefs with Level.Begin and fires button handlers by name through Press. It then advances
 * the engine with EngineHost.Frames or Level.Until, and checks the timer label, the stored counts,
 * item prices and which hook is active. Seconds turns the timer label back into a number, so time
 * changes can be compared.
 */
using System.Linq;
using Assets.Code.Components;
using Assets.Code.Core.Data;
using Assets.Code.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PowerUpTests
    {
        [Fact]
        public void ExtraTimeAddsItsSecondsToTheTimerSpendsOneAndTheLabelsShowTheCounts()
        {
            // The six counts differ so that a label wired to the wrong key would show the wrong
            // number.
            Level.Begin(("pu_time", 2), ("pu_lazer", 3), ("pu_magnet", 4), ("pu_luck_rock", 5), ("pu_luck_gold", 6), ("pu_luck_box", 7));
            UIGameButtons buttons = World.Find<UIGameButtons>("UIGameButtons");
            UILabel[] labels = { buttons.extraTimeLabel, buttons.laserLabel, buttons.magneticHookLabel, buttons.luckRocksLabel, buttons.luckGoldLabel, buttons.luckBoxLabel };
            Assert.Equal(new[] { "2", "3", "4", "5", "6", "7" }, labels.Select(l => l.text));
            // Lets the level settle before the baseline is read, so the timer is already running
            // when compared.
            EngineHost.Frames(30);
            int before = Seconds();

            Press("UseTime");
            EngineHost.Frames(40);

            // The timer keeps counting down during the 40 frames, so the gain may be one second
            // short of GetTimeToAdd.
            Assert.InRange(Seconds() - before, ItemsData.GetTimeToAdd() - 1, ItemsData.GetTimeToAdd());
            Assert.Equal(1, PlayerPrefs.GetInt("pu_time"));
            Assert.Equal("1", buttons.extraTimeLabel.text);
        }

        [Fact]
        public void WithNoneStoredOrNoBoxInTheLevelNoPowerUpSpendsOrChangesAnything()
        {
            // Only the box luck has a stock, and the level holds gold and rock but no box, so
            // every press should find nothing to act on.
            Level.Begin(("pu_luck_box", 1));
            HookMechanism mech = Level.Mech;
            Collectible gold = Level.Place("Gold/gold_big", 0f, -1f).GetComponent<Collectible>();
            Collectible rock = Level.Place("Rock/rock_big", 3f, -3f).GetComponent<Collectible>();
            EngineHost.Frames(1);
            // Pressed with no magnet stored, so the normal hook must stay in use, as checked
            // below.
            Press("ActivateMagnetHook");
            EngineHost.Frames(2);
            EngineHost.Click(640f, 200f);
            // Waits until the hook is pulling, so the laser press happens while something could be
            // held.
            Level.Until(() => mech.pull);
            int before = Seconds();

            foreach (string button in new[] { "UseTime", "ShotObject", "IncreasePriceForRocks", "IncreasePriceForGold", "IncreasePriceForBox" })
            {
                Press(button);
            }
            EngineHost.Frames(25);

            Assert.Same(mech.hooks[0], mech.hook);
            // At most one second of the 25 frames has ticked away, which shows no time was added.
            Assert.InRange(Seconds(), before - 1, before);
            Assert.False(World.Find<Laser>("Laser").shotTheBastard);
            // 100 and 20 are the unchanged prices of the big gold and big rock, and the luck tests
            // below compare against them.
            Assert.Equal((100, 20), (gold.price, rock.price));
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 1 }, new[] { "pu_time", "pu_lazer", "pu_magnet", "pu_luck_rock", "pu_luck_gold", "pu_luck_box" }.Select(k => PlayerPrefs.GetInt(k)));
        }

        [Fact]
        public void LaserMakesTheHeldItemChargeAndExplodeAndClosesTheClaw()
        {
            Level.Begin(("pu_lazer", 1));
            GameObject gold = Level.Place("Gold/gold_big", 0f, -4f);
            HookMechanism mech = Level.Mech;
            Laser laser = World.Find<Laser>("Laser");
            EngineHost.Frames(1);
            EngineHost.Click(640f, 200f);
            // laser.target becomes true once the claw holds the gold, which is the only moment
            // ShotObject should act.
            Level.Until(() => laser.target);

            Press("ShotObject");
            EngineHost.Frames(30);
            Assert.Equal(0, PlayerPrefs.GetInt("pu_lazer"));
            Assert.True(laser.GetComponent<LineRenderer>().enabled);
            // Shows the held item shrinking and turning redder while it charges, before it
            // explodes.
            Assert.True(gold.transform.localScale.x < 1f && gold.GetComponent<SpriteRenderer>().color.r < 1f);

            // Waits until the gold object has been destroyed.
            Level.Until(() => !gold);
            Assert.False(mech.hooks[0].GetComponent<HookNormal>().isOpen);
            Assert.True(mech.pull);
            // speedDenom 1 means the empty claw is pulled back without any item's slowdown.
            Assert.Equal(1, mech.speedDenom);
            Level.Until(() => !mech.grab);
            // The exploded item earns nothing, so the level's gold stays at zero.
            Assert.Equal(0, Level.Data.gold);
            Assert.False(laser.GetComponent<LineRenderer>().enabled);
        }

        [Fact]
        public void LuckPowerUpsRaiseRockGoldAndBoxPricesOncePerLevel()
        {
            Level.Begin(("pu_luck_rock", 2), ("pu_luck_gold", 2), ("pu_luck_box", 2));
            Collectible rock = Level.Place("Rock/rock_big", 3f, -3f).GetComponent<Collectible>();
            Collectible gold = Level.Place("Gold/gold_big", -3f, -3f).GetComponent<Collectible>();
            // The tiny gold is retyped as a box so that the box luck has a target without a
            // separate prefab.
            Collectible box = Level.Place("Gold/gold_tiny", 3f, -5f).GetComponent<Collectible>();
            box.collectibleType = Collectible.CollectibleType.BoxType;
            EngineHost.Frames(1);

            // Each luck is pressed twice with two stored, to show that the second press neither
            // raises the price again nor spends a second charge.
            for (int i = 0; i < 2; i++)
            {
                Press("IncreasePriceForRocks");
                Press("IncreasePriceForGold");
                Press("IncreasePriceForBox");
            }

            // Rock goes from 20 to 30 and gold from 100 to 125, compared with the base prices seen
            // in the test above.
            Assert.Equal((30, 125, 110), (rock.price, gold.price, box.price));
            Assert.Equal(new[] { 1, 1, 1 }, new[] { "pu_luck_rock", "pu_luck_gold", "pu_luck_box" }.Select(k => PlayerPrefs.GetInt(k)));
        }

        [Fact]
        public void MagnetHookDrawsATouchedItemHomeAndSwapsBackOnlyOnceTheHookIsAtRest()
        {
            Level.Begin(("pu_magnet", 1));
            GameObject gold = Level.Place("Gold/gold_big", 0f, -2f);
            // Placed off the straight-down path at x = 3, so the first throw cannot touch it.
            GameObject deep = Level.Place("Gold/gold_tiny", 3f, -6.5f);
            HookMechanism mech = Level.Mech;
            UIGameButtons buttons = World.Find<UIGameButtons>("UIGameButtons");
            EngineHost.Frames(1);

            Press("ActivateMagnetHook");
            EngineHost.Frames(2);
            // The magnet hook replaces the normal one at once, and the normal hook object is
            // deactivated.
            Assert.Same(mech.hooks[1], mech.hook);
            Assert.False(mech.hooks[0].activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("pu_magnet"));

            EngineHost.Click(640f, 200f);
            Level.Until(() => !gold);
            // The big gold drawn home is worth 100.
            Assert.Equal(100, Level.Data.gold);

            // Waits for the magnet's remaining-time label to reach its last step; the icon is then
            // drawn faded, with alpha around 0.2.
            Level.Until(() => buttons.magnetHStateTimeLabel.text == ": 1");
            Assert.InRange(buttons.magnetHookState.transform.GetChild(0).GetComponent<UISprite>().color.a, 0.18f, 0.28f);
            // Moves the deep item under the hook's path so that the second throw catches it.
            deep.transform.position = new Vector3(0f, -6.5f, 0f);
            EngineHost.Click(640f, 200f);
            Level.Until(() => !buttons.magnetHookState.activeSelf);
            EngineHost.Frames(5);
            // The magnet state has ended, but the hook is still out grabbing, so the magnet hook
            // stays in place.
            Assert.True(mech.grab);
            Assert.Same(mech.hooks[1], mech.hook);

            Level.Until(() => !mech.grab);
            EngineHost.Frames(2);
            // The swap back to the normal hook happens only after the grab ends.
            Assert.Same(mech.hooks[0], mech.hook);
            Assert.True(mech.hooks[0].activeSelf);
            Assert.False(mech.hooks[1].activeSelf);
            Level.Until(() => !deep);
            // 120 less the earlier 100 means the tiny gold was worth 20.
            Assert.Equal(120, Level.Data.gold);
        }

        /// <summary>
        /// Calls the named handler on the components of the GameObject called UIGameButtons, just
        /// as a UI button would.
        /// </summary>
        static void Press(string method)
        {
            GameObject.Find("UIGameButtons").SendMessage(method);
        }

        /// <summary>
        /// Reads the timer label as minutes:seconds, so "1:05" gives 1 * 60 + 5 = 65; any other
        /// format makes int.Parse throw.
        /// </summary>
        static int Seconds()
        {
            string[] parts = Level.Data.levelTimerLabel.text.Split(':');
            return int.Parse(parts[0]) * 60 + int.Parse(parts[1]);
        }
    }
}
