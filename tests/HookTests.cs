/*
 * Drives the Game scene through the hook's cycle (firing, opening, diving, pulling an item back
 * and paying for it) and checks energy stones, delivery into saved gold, ship tilt and explosives.
 * The Level helper loads the scene, writes any prefs before the countdown runs, removes spawned
 * collectibles and parents new items under the active level object. Each test then fires with a
 * click at (640, 200) and polls with Level.Until. Until never fails by itself, so a stalled hook
 * shows up in the next assertion.
 */
using System.Linq;
using Assets.Code.Components;
using Assets.Code.Core.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    static class Level
    {
        public static HookMechanism Mech => World.Find<HookMechanism>("Mechanism");

        public static PublicUserData Data => World.Find<PublicUserData>("PublicUserData");

        /// <summary>
        /// Looks up the active level object from the current_level pref on every access, so it
        /// follows a pref written in Begin.
        /// </summary>
        public static Transform Current => GameObject.Find("level" + PlayerPrefs.GetInt("current_level")).transform;

        /// <summary>Plays the current level's countdown, then clears what was spawned and keeps what the scene placed in the level.</summary>
        public static void Begin(params (string key, int value)[] stored)
        {
            World.Load("Game");
            // Prefs are written after the scene loads but before any frame runs, so the countdown
            // already reads them, for example current_level 2 selecting level2.
            foreach ((string key, int value) in stored)
            {
                PlayerPrefs.SetInt(key, value);
            }
            EngineHost.Frames(215);
            Transform level = Current;
            // Items whose parent is not the active level are the spawned ones. DestroyImmediate
            // removes them at once, so later lookups no longer see them.
            foreach (Collectible c in Object.FindObjectsOfType<Collectible>().Where(c => c.transform.parent != level))
            {
                Object.DestroyImmediate(c.gameObject);
            }
            // One relict is kept at (-6, -6), away from the items the tests place near x = 0. This
            // leaves the level something to collect, since LevelTests shows a level with nothing
            // left ends after a short delay.
            Place("Relicts/relict", -6f, -6f);
        }

        public static GameObject Place(string path, float x, float y)
        {
            return Place((GameObject)Resources.Load("Collectibles/" + path), x, y);
        }

        public static GameObject Place(GameObject prefab, float x, float y)
        {
            GameObject item = Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);
            item.transform.parent = Current;
            return item;
        }

        public static void Until(System.Func<bool> done)
        {
            // Polls for at most 900 frames; on timeout it simply returns.
            for (int i = 0; i < 900 && !done(); i++)
            {
                EngineHost.Frames(1);
            }
        }
    }

    public class HookTests
    {
        [Fact]
        public void FiredHookOpensBeforeTheGoldGrabsItComesBackSlowerAndPaysItsPrice()
        {
            Level.Begin();
            GameObject gold = Level.Place("Gold/gold_big", 0f, -1f);
            HookMechanism mech = Level.Mech;
            Transform hook = mech.hooks[0].transform;
            HookNormal claw = hook.GetComponent<HookNormal>();
            EngineHost.Frames(1);

            EngineHost.Click(640f, 200f);
            // The claw must be open while the gold still sits at its placed y of -1, so it opens
            // during the dive and not on contact.
            Level.Until(() => claw.isOpen);
            Assert.True(mech.dive);
            Assert.Equal(-1f, gold.transform.position.y);

            Level.Until(() => mech.pull);
            // While pulling, speedDenom holds the hooked item's weight and the loaded hook rises
            // by speed/3/60 in one frame, checked to four places.
            Assert.Equal(ItemsData.GetWeight_Gold_big(), mech.speedDenom);
            float y = hook.position.y;
            EngineHost.Frames(1);
            Assert.Equal(mech.speed / 3f / 60f, hook.position.y - y, 4);

            // !gold becomes true once the gold object is destroyed; from then on the empty hook
            // rises by the full speed/60 in one frame.
            Level.Until(() => !gold);
            y = hook.position.y;
            EngineHost.Frames(1);
            Assert.Equal(mech.speed / 60f, hook.position.y - y, 4);

            Level.Until(() => !mech.grab);
            Assert.Equal(ItemsData.GetPrice_Gold_big(), Level.Data.gold);
            Assert.False(claw.isOpen);
        }

        [Fact]
        public void DeliveredEnergyStoneAddsToTheRunsStonesAndNotToGold()
        {
            // Level 2 supplies energyStone_Blue, and the player is moved to its x at y 4 so the
            // shot reaches it.
            Level.Begin(("current_level", 2));
            GameObject stone = GameObject.Find("energyStone_Blue");
            GameObject.Find("Player").transform.position = new Vector3(stone.transform.position.x, 4f, 0f);
            EngineHost.Frames(1);

            EngineHost.Click(640f, 200f);
            Level.Until(() => !stone);
            EngineHost.Frames(5);

            PublicUserData data = Level.Data;
            // Only blueStoneToAdd rises and gold stays 0, so stones are counted apart from the
            // run's gold.
            Assert.Equal((0, 0, 1, 0), (data.redStoneToAdd, data.greenStoneToAdd, data.blueStoneToAdd, data.gold));
            Assert.Equal("1", data.blueEnergyStoneLabel.text);
        }

        [Fact]
        public void OlderGoldRockAndRelictFollowTheHookAndPayIntoSavedGoldAtThePlayer()
        {
            // Level 4 places objects named gold, rock and relict, expected to weigh as a big gold,
            // a medium rock and a diamond.
            Level.Begin(("current_level", 4));
            int saved = UserData.GetGold();
            (string name, int weight)[] items = { ("gold", ItemsData.GetWeight_Gold_big()), ("rock", ItemsData.GetWeight_Rock_med()), ("relict", ItemsData.GetWeight_Diamond()) };
            foreach ((string name, int weight) in items)
            {
                GameObject item = GameObject.Find(name);
                GameObject.Find("Player").transform.position = new Vector3(item.transform.position.x, 4f, 0f);
                EngineHost.Frames(1);

                EngineHost.Click(640f, 200f);
                Level.Until(() => Level.Mech.pull);
                Assert.Equal(weight, Level.Mech.speedDenom);
                Level.Until(() => !Level.Mech.grab);
                Assert.False(item);
            }

            // All three prices land in saved gold read before the run, while the run's gold stays
            // 0.
            Assert.Equal(saved + ItemsData.GetPrice_Gold_big() + ItemsData.GetPrice_Rock_med() + ItemsData.GetPrice_Diamond(), UserData.GetGold());
            Assert.Equal(0, Level.Data.gold);
        }

        [Fact]
        public void ShipTiltsOneWayWithThePlayerRightOfCentreAndTheOtherWayLeftOfIt()
        {
            World.Load("Game");
            Transform player = GameObject.Find("Player").transform;
            // The ship turns by 0.6 of the angle at the swing centre (0, 0.6) between the hook
            // anchor (0, 3.5) and the follower above the player (3, 3.5).
            float expected = (float)System.Math.Sin(0.6 * System.Math.Atan2(3, 3.5 - 0.6));
            Transform ship = GameObject.Find("Ship").transform;

            player.position = new Vector3(3f, 4f, 0f);
            EngineHost.Frames(2);
            // Tilt is read as the x of the ship's rotated up vector: atan2(3, 2.9) ≈ 0.8024 rad,
            // times 0.6 ≈ 0.481, whose sine is about 0.463.
            float right = (ship.rotation * Vector3.up).x;
            player.position = new Vector3(-3f, 4f, 0f);
            EngineHost.Frames(2);
            float left = (ship.rotation * Vector3.up).x;

            Assert.Equal(expected, right, 4);
            Assert.Equal(-right, left, 4);
        }

        [Fact]
        public void HookedExplosiveDestroysTheCollectiblesRegisteredInItsTriggerAndItself()
        {
            Level.Begin();
            GameObject explosive = Level.Place(Play.Scenes.Explosive, 0f, -1f);
            Level.Place(Play.Scenes.Explosive, 6f, -6f);
            GameObject[] inside = { Level.Place("Gold/gold_tiny", 1f, -1f), Level.Place("Rock/rock_big", -1f, -1.8f) };
            GameObject outside = Level.Place("Gold/gold_big", 3.5f, -1f);
            // Seventy frames pass before the medium gold is placed at (-1, -0.2), about as close
            // as the inside items, and it must still survive.
            EngineHost.Frames(70);
            GameObject late = Level.Place("Gold/gold_med", -1f, -0.2f);
            EngineHost.Frames(1);

            EngineHost.Click(640f, 200f);
            Level.Until(() => Level.Mech.pull);
            EngineHost.Frames(22);
            Target[] aimers = Object.FindObjectsOfType<Target>();
            // Twenty-two frames into the pull there is one Target per registered item. Ordered by
            // descending x, these are the tiny gold at x = 1 then the big rock at x = -1, and each
            // sits on its target.
            Assert.Equal(inside.Select(i => i.transform), aimers.Select(a => a.target).OrderByDescending(t => t.position.x));
            Assert.All(aimers, a => Assert.Equal(a.target.position, a.transform.position));

            // Forty more frames finish the blast: registered items and the hooked explosive are
            // gone, while the gold at x = 3.5 and the late gold remain.
            EngineHost.Frames(40);
            Assert.All(inside, i => Assert.False(i));
            Assert.False(explosive);
            Assert.True(outside);
            Assert.True(late);
        }
    }
}
