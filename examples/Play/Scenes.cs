/*
 * Builds every scene of the game in code and registers it, together with the prefabs and Resources
 * assets the scripts load. Register pairs each name in Names with the builder at the same index.
 * It creates the shared prefabs in the static fields first, because CollectiblePrefab stores
 * Explosion and Aimer in every collectible and the builders read all five fields, so Register has
 * to run before any scene is loaded. Each builder runs inside the engine's LoadScene, which holds
 * back Awake until the builder returns, so references can be wired in any order within one
 * builder.
 */
using System;
using Assets.Code.Components;
using Assets.Code.Core;
using Assets.Code.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// What the Unity editor's scene and prefab files would hold, built in code: the objects the
    /// scripts find by name, their components, inspector values and references, and the assets of
    /// the Resources folder. Sprites, textures and sounds are blank placeholders.
    /// </summary>
    public static class Scenes
    {
        /// <summary>Scene names in build order; LoadLevelAsync(int) counts in this order.</summary>
        public static readonly string[] Names = { "Loading", "Map", "Game", "LevelComplete", "GameOver", "Store", "LoadingScreen", "LoadingComponent" };

        /// <summary>Prefabs referenced from the inspector.</summary>
        public static GameObject Explosion, Aimer, Fx, ShineFx, Explosive;

        /// <summary>Registers every scene builder and the Resources assets with the engine stand-in.</summary>
        public static void Register()
        {
            // Builders are matched to names by position only, so Names[i] loads with builders[i].
            Action[] builders = { Loading, Map, Game, LevelComplete, GameOver, Store, LoadingScreenScene, LoadingComponentScene };
            for (int i = 0; i < Names.Length; i++)
            {
                EngineHost.AddScene(Names[i], builders[i]);
            }

            // Explosion and Aimer are built before any collectible prefab, because
            // CollectiblePrefab copies them into each Collectible; Explosive comes after them for
            // the same reason.
            Explosion = EngineHost.Asset(Sprite("explosion"));
            Aimer = EngineHost.Asset(Sprite("aimer"));
            Aimer.AddComponent<Target>();
            Fx = EngineHost.Asset(new GameObject("fx"));
            Fx.AddComponent<TextMesh>();
            ShineFx = EngineHost.Asset(Sprite("shineFX"));
            Explosive = EngineHost.Asset(CollectiblePrefab("explosive", Collectible.CollectibleType.ExplosiveType));

            // Each Resources path gets its own prefab. The tiny gold and rock keep the
            // Collectible's default size, the med and big ones set it through configure, and the
            // relict is of the diamond type.
            EngineHost.AddResource("Collectibles/Gold/gold_tiny", CollectiblePrefab("gold_tiny", Collectible.CollectibleType.GoldType));
            EngineHost.AddResource("Collectibles/Gold/gold_med", CollectiblePrefab("gold_med", Collectible.CollectibleType.GoldType, c => c.goldType = Collectible.GoldType.Medium));
            EngineHost.AddResource("Collectibles/Gold/gold_big", CollectiblePrefab("gold_big", Collectible.CollectibleType.GoldType, c => c.goldType = Collectible.GoldType.Big));
            EngineHost.AddResource("Collectibles/Rock/rock_tiny", CollectiblePrefab("rock_tiny", Collectible.CollectibleType.RockType));
            EngineHost.AddResource("Collectibles/Rock/rock_med", CollectiblePrefab("rock_med", Collectible.CollectibleType.RockType, c => c.rockType = Collectible.RockType.Medium));
            EngineHost.AddResource("Collectibles/Rock/rock_big", CollectiblePrefab("rock_big", Collectible.CollectibleType.RockType, c => c.rockType = Collectible.RockType.Big));
            EngineHost.AddResource("Collectibles/Relicts/relict", CollectiblePrefab("relict", Collectible.CollectibleType.DiamondType));
            EngineHost.AddResource("Helpers/locater", new GameObject("locater"));
            // The trigger object is set up fully before AddResource marks it as an asset. Its
            // circle keeps the component's default radius.
            GameObject trigger = new GameObject("explosiveTrigger");
            trigger.AddComponent<CircleCollider2D>().isTrigger = true;
            trigger.AddComponent<ExplosiveTrigger>();
            EngineHost.AddResource("Helpers/explosiveTrigger", trigger);
            GameObject goldCounter = new GameObject("goldCounter");
            goldCounter.AddComponent<AudioSource>();
            EngineHost.AddResource("Audio/goldCounter", goldCounter);
            // Asset only flags GameObjects, so the texture is stored as it is.
            EngineHost.AddResource("Textures/sample", new Texture2D { name = "sample" });
        }

        #region Helpers
        /// <summary>
        /// Position is set after parenting and is a world position, so x and y are world
        /// coordinates even for children: Mechanism at 3.5 stays at world y 3.5 although its parent
        /// Player is at y 4.
        /// </summary>
        static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent == null ? null : parent.transform;
            go.transform.position = new Vector3(x, y, 0f);
            return go;
        }

        /// <summary>
        /// Every sprite object gets its own blank Sprite instance, so no two renderers share one.
        /// </summary>
        static GameObject Sprite(string name, GameObject parent = null, float x = 0f, float y = 0f)
        {
            GameObject go = Obj(name, parent, x, y);
            go.AddComponent<SpriteRenderer>().sprite = Blank();
            return go;
        }

        static Sprite Blank()
        {
            return new Sprite { name = "blank" };
        }

        /// <summary>
        /// Returns count distinct blank sprites; a count of zero gives an empty array.
        /// </summary>
        static Sprite[] Blanks(int count)
        {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++)
            {
                sprites[i] = Blank();
            }
            return sprites;
        }

        /// <summary>
        /// Each UI component gets a child object of its own with the given name, so it appears
        /// under a path such as StoreUI/GoldLabel.
        /// </summary>
        static T Ui<T>(string name, GameObject parent) where T : Component, new()
        {
            return Obj(name, parent).AddComponent<T>();
        }

        static UILabel Label(string name, GameObject parent, string text = "")
        {
            UILabel label = Ui<UILabel>(name, parent);
            label.text = text;
            return label;
        }

        /// <summary>
        /// Every collider this helper makes is a trigger, and the radius replaces the component's
        /// default.
        /// </summary>
        static CircleCollider2D Collider(GameObject go, float radius)
        {
            CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
            collider.radius = radius;
            collider.isTrigger = true;
            return collider;
        }

        /// <summary>A stone box: red, green and blue children, each holding a UILabel child.</summary>
        static GameObject StoneBox(string name, GameObject parent, string labelName)
        {
            // All three labels share labelName, so only the parent tells them apart, e.g.
            // LockedInfoArea1/greenStone/Goal.
            GameObject box = Obj(name, parent);
            foreach (string stone in new[] { "redStone", "greenStone", "blueStone" })
            {
                Label(labelName, Obj(stone, box));
            }
            return box;
        }

        static void PlayerManager()
        {
            // Every scene builds its own object with this name holding a PlayerManager.
            Obj("PlayerManager").AddComponent<PlayerManager>();
        }

        /// <summary>A collectible prefab: blank sprites and collider sizes for every kind.</summary>
        static GameObject CollectiblePrefab(string name, Collectible.CollectibleType type, Action<Collectible> configure = null)
        {
            // All sprite and size values are filled whatever the type, so a copy that is later
            // switched to another type, as the energy stones in Game are, still finds what it
            // needs. The gold, rock and scrap size arrays have as many entries as their sprite
            // arrays: three, three and five.
            GameObject go = Sprite(name);
            Collider(go, 0.4f);
            Collectible c = go.AddComponent<Collectible>();
            c.collectibleType = type;
            c.goldSprites = Blanks(3);
            c.goldCollierSize = new[] { 0.25f, 0.35f, 0.45f };
            c.rockSprites = Blanks(3);
            c.rockCollierSize = new[] { 0.25f, 0.35f, 0.45f };
            c.diamondSprite = Blank();
            c.diamondColliderSize = 0.3f;
            c.scrapSprites = Blanks(5);
            c.scrapCollierSize = new[] { 0.3f, 0.3f, 0.3f, 0.3f, 0.3f };
            c.energyStoneSprites = Blanks(3);
            c.energyStoneColliderSize = 0.25f;
            c.boxSprite = Blank();
            c.boxColliderSize = 0.35f;
            c.explosiveSprite = Blank();
            c.explosiveColliderSize = 0.35f;
            c.randomRotations = new[] { 0f, 15f, -15f, 30f, -30f };
            // These read the static prefab fields, which are still null if Register has not set
            // them yet.
            c.explosion = Explosion;
            c.Aimer = Aimer;
            // configure runs last, so it can override any value set above.
            configure?.Invoke(c);
            return EngineHost.Asset(go);
        }

        /// <summary>An instance of a prefab that the scene places in a level.</summary>
        static GameObject Placed(GameObject prefab, string name, GameObject level, float x, float y)
        {
            // Instantiate copies the prefab with its field values. The copy is then renamed, which
            // drops the (Clone) suffix, and moved under the level.
            GameObject go = UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);
            go.name = name;
            go.transform.parent = level.transform;
            return go;
        }

        /// <summary>An older Gold, Rock or Relict item in a level: a blank sprite and a trigger collider.</summary>
        static T Older<T>(string name, GameObject level, float x, float y) where T : Component, new()
        {
            // Unlike Placed, these items are built directly in the level rather than copied from a
            // prefab.
            GameObject go = Sprite(name, level, x, y);
            Collider(go, 0.4f);
            return go.AddComponent<T>();
        }
        #endregion

        #region Scenes
        static void Loading()
        {
            PlayerManager();
            // Loading_L goes on to the Map scene; its slider and text are children of its own
            // object.
            Loading_L loading = Obj("Loading").AddComponent<Loading_L>();
            loading.LevelScene = "Map";
            loading.LoadingSlider = Ui<Slider>("LoadingSlider", loading.gameObject);
            loading.LoadingText = Ui<Text>("LoadingText", loading.gameObject);
            loading.LevelLoadingText = new[] { "Heavy items come up slower.", "Energy stones open new areas.", "Power-ups are sold in the store." };
        }

        static void Map()
        {
            PlayerManager();
            AreaAccessSystem areas = Obj("AreaAccessSystem").AddComponent<AreaAccessSystem>();
            // Four areas. The button, lock and locked-info box of area i sit at index i - 1 and
            // are named area1 to area4. The info boxes are also exposed one by one as
            // LockedInfoArea1 to LockedInfoArea4.
            areas.AreaButtons = new UIButton[4];
            areas.Locks = new UISprite[4];
            GameObject[] infos = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                areas.AreaButtons[i] = Ui<UIButton>(string.Format("area{0}_button", i + 1), areas.gameObject);
                areas.Locks[i] = Ui<UISprite>(string.Format("area{0}_lock", i + 1), areas.gameObject);
                infos[i] = StoneBox(string.Format("LockedInfoArea{0}", i + 1), areas.gameObject, "Goal");
            }
            areas.LockedInfoArea1 = infos[0];
            areas.LockedInfoArea2 = infos[1];
            areas.LockedInfoArea3 = infos[2];
            areas.LockedInfoArea4 = infos[3];

            // Only levels 1, 2, 3, 10 and 11 get a map button. Each is named levelN_button and has
            // a Number label showing N plus three stone sprites, the blue one stored in
            // blueSprite.
            foreach (int level in new[] { 1, 2, 3, 10, 11 })
            {
                GameObject button = Obj(string.Format("level{0}_button", level));
                button.AddComponent<UIButton>();
                StoneInLevel stones = button.AddComponent<StoneInLevel>();
                stones.number = Label("Number", button, level.ToString());
                stones.redStone = Ui<UISprite>("RedStone", button);
                stones.greenStone = Ui<UISprite>("GreenStone", button);
                stones.blueSprite = Ui<UISprite>("BlueStone", button);
            }
        }

        static void Game()
        {
            PlayerManager();
            // One camera serves both as the game camera and as CameraShake's uiCam.
            Camera camera = Obj("Camera", null, 0f, 0f).AddComponent<Camera>();
            camera.gameObject.AddComponent<CameraShake>().uiCam = camera;
            UIManager uiManager = Obj("UIManager").AddComponent<UIManager>();
            Horizon horizon = Obj("Horizon", null, 0f, 3.5f).AddComponent<Horizon>();

            TouchInputDetection fireArea = Obj("FireArea").AddComponent<TouchInputDetection>();
            // Screen size is read once, while the scene is built. Screen y counts up from the
            // bottom, so the area is the lower three quarters of the screen, e.g. 0 to 450 pixels
            // high on a 600-pixel-high screen.
            fireArea.area = new Rect(0f, 0f, Screen.width, Screen.height * 0.75f);
            fireArea.cam = camera;

            // The player, its mechanism and both hooks; the hooks rest at (x, 3).
            GameObject player = Sprite("Player", null, 0f, 4f);
            player.AddComponent<AudioSource>();
            Collider(player, 1.5f);
            GameObject mechanism = Obj("Mechanism", player, 0f, 3.5f);
            HookMechanism hookMech = mechanism.AddComponent<HookMechanism>();
            Obj("hook_locater", mechanism, 0f, 3f);
            // Both hooks start at the hook_locater point, (0, 3); the claw's slot, hook and probe
            // sit just below it, down to y 2.4.
            GameObject hookNormal = Sprite("hookNormal", mechanism, 0f, 3f);
            Collider(hookNormal, 0.25f);
            HookNormal claw = hookNormal.AddComponent<HookNormal>();
            claw.hookMech = hookMech;
            Obj("Slot", hookNormal, 0f, 2.7f);
            Collider(Obj("hook", hookNormal, 0f, 2.8f), 0.1f);
            GameObject probeObject = Obj("Probe", hookNormal, 0f, 2.4f);
            Collider(probeObject, 0.3f);
            probeObject.AddComponent<Probe>().hook = claw;
            // The magnet hook starts inactive, so the normal hook, first in hooks and also set as
            // hook, is the one in use.
            GameObject hookMagnet = Sprite("hookMagnet", mechanism, 0f, 3f);
            Collider(hookMagnet, 0.35f);
            hookMagnet.AddComponent<LineRenderer>();
            hookMagnet.AddComponent<Attractor>().attract = true;
            hookMagnet.SetActive(false);
            hookMech.hooks = new[] { hookNormal, hookMagnet };
            hookMech.hook = hookNormal;
            hookMech.tDetection = fireArea;

            PlayerController controller = player.AddComponent<PlayerController>();
            controller.horizon = horizon;
            controller.hookMech = hookMech;
            controller.tDetection = fireArea;
            // MoveCheck is a sprite child of the player, 0.6 above it.
            controller.moveCheck = Sprite("MoveCheck", player, 0f, 4.6f).GetComponent<SpriteRenderer>();

            // HookAnchor and Follower start at the mechanism's height, 3.5.
            GameObject hookAnchor = Obj("HookAnchor", null, 0f, 3.5f);
            Orientor orientor = Obj("Orientor").AddComponent<Orientor>();
            orientor.player = player.transform;
            orientor.orient = hookAnchor.transform;
            orientor.follower = Obj("Follower", null, 0f, 3.5f).transform;
            GameObject ship = Sprite("Ship", null, 0f, 4.3f);
            // ShipAnim gets two blank frames.
            ship.AddComponent<ShipAnim>().shipSprites = Blanks(2);
            ShipOrientation shipOrientation = ship.AddComponent<ShipOrientation>();
            shipOrientation.orientor = orientor;
            shipOrientation.rotationBias = 0.6f;

            GameObject laserObject = Obj("Laser", null, 0f, 4.5f);
            laserObject.AddComponent<LineRenderer>();
            Laser laser = laserObject.AddComponent<Laser>();

            // Levels: inactive until LevelManager.PreLoadLevel activates the current one.
            LevelManager levelManager = Obj("LevelManager").AddComponent<LevelManager>();
            // Forty levels; Levels[n - 1] holds level n.
            levelManager.Levels = new GameObject[40];
            for (int n = 1; n <= 40; n++)
            {
                GameObject level = Obj("level" + n);
                LevelObjectives objectives = level.AddComponent<LevelObjectives>();
                // Objectives rise with the level: level 1 asks for 100 gold with a timer of 61,
                // and level 40 asks for 490 with a timer of 100.
                objectives.goldToCollect = 100 + 10 * (n - 1);
                objectives.levelTimer = 60 + n;
                // Each level has a Spawner child whose root is the level itself.
                Obj("Spawner", level).AddComponent<SpawnObjects>().root = level;
                levelManager.Levels[n - 1] = level;
            }
            Challenge challenge = levelManager.Levels[0].AddComponent<Challenge>();
            // The load finds gold_tiny because Register added it before any scene was built.
            challenge.CollectiblePrefab = (GameObject)Resources.Load("Collectibles/Gold/gold_tiny");
            // Three anchors in level 1, each further right and lower than the one before.
            challenge.Anchors = new[]
            {
                Obj("Anchor1", levelManager.Levels[0], -3.5f, -1.5f),
                Obj("Anchor2", levelManager.Levels[0], 0.5f, -3.5f),
                Obj("Anchor3", levelManager.Levels[0], 3.5f, -5.5f),
            };
            // Level 3 holds one copy of the Explosive prefab.
            Placed(Explosive, "explosive", levelManager.Levels[2], 2.5f, -2.5f);
            // Level 2 gets red, green and blue energy stones. Each is a copy of gold_tiny switched
            // to the energy-stone type. Row i of stonePoints is stone i's x and y, e.g. the red
            // one at (-4.5, -2.5).
            Collectible.EnergyStoneType[] colours = { Collectible.EnergyStoneType.Red, Collectible.EnergyStoneType.Green, Collectible.EnergyStoneType.Blue };
            float[,] stonePoints = { { -4.5f, -2.5f }, { 1.5f, -4.5f }, { 4.5f, -6.5f } };
            Collectible[] stones = new Collectible[colours.Length];
            for (int i = 0; i < colours.Length; i++)
            {
                stones[i] = Placed(challenge.CollectiblePrefab, "energyStone", levelManager.Levels[1], stonePoints[i, 0], stonePoints[i, 1]).GetComponent<Collectible>();
                stones[i].collectibleType = Collectible.CollectibleType.EnergyStoneType;
                stones[i].energyStoneType = colours[i];
            }
            // The magnet's Attractor is pointed at the red stone in level 2.
            hookMagnet.GetComponent<Attractor>().target = stones[0].transform;
            // Level 4 holds one big Gold, one medium Rock and a Relict, built directly rather than
            // copied.
            Older<Gold>("gold", levelManager.Levels[3], -2.5f, -2.5f).goldType = Gold.GoldType.Big;
            Older<Rock>("rock", levelManager.Levels[3], 2.5f, -4.5f).rockType = Rock.RockType.Medium;
            Older<Relict>("relict", levelManager.Levels[3], -4.5f, -5.5f);
            // Levels are deactivated only after their contents are placed. Because they are
            // inactive when the build ends, LoadScene skips Awake for every script inside them.
            foreach (GameObject level in levelManager.Levels)
            {
                level.SetActive(false);
            }

            GameObject hud = Obj("HUD");
            PublicUserData data = Obj("PublicUserData").AddComponent<PublicUserData>();
            data.namelabel = Label("NameLabel", hud);
            data.goldLabel = Label("GoldLabel", hud);
            data.goldToCollectLabel = Label("GoldToCollectLabel", hud);
            data.redEnergyStoneLabel = Label("RedStones", hud);
            data.greenEnergyStoneLabel = Label("GreenStones", hud);
            data.blueEnergyStoneLabel = Label("BlueStones", hud);
            data.areaLabel = Label("AreaLabel", hud);
            data.levelLabel = Label("LevelLabel", hud);
            data.levelTimerLabel = Label("TimerLabel", hud);
            data.beginTimer = Label("BeginTimer", hud);
            data.CurtainFade = Sprite("CurtainFade").GetComponent<SpriteRenderer>();
            data.levelManager = levelManager;
            data.uiManager = uiManager;
            data.hookMech = hookMech;
            data.warmupCounter = true;

            UIGameButtons buttons = Obj("UIGameButtons").AddComponent<UIGameButtons>();
            buttons.extraTime = Ui<UIButton>("ExtraTimeButton", buttons.gameObject);
            buttons.laser = Ui<UIButton>("LaserButton", buttons.gameObject);
            buttons.magneticHook = Ui<UIButton>("MagnetButton", buttons.gameObject);
            buttons.luckRocks = Ui<UIButton>("LuckRocksButton", buttons.gameObject);
            buttons.luckGold = Ui<UIButton>("LuckGoldButton", buttons.gameObject);
            buttons.luckBox = Ui<UIButton>("LuckBoxButton", buttons.gameObject);
            // Each power-up button holds its own child label named Count, so the six labels differ
            // only by their parent's name.
            buttons.extraTimeLabel = Label("Count", buttons.extraTime.gameObject);
            buttons.laserLabel = Label("Count", buttons.laser.gameObject);
            buttons.magneticHookLabel = Label("Count", buttons.magneticHook.gameObject);
            buttons.luckRocksLabel = Label("Count", buttons.luckRocks.gameObject);
            buttons.luckGoldLabel = Label("Count", buttons.luckGold.gameObject);
            buttons.luckBoxLabel = Label("Count", buttons.luckBox.gameObject);
            // The timer label is the same UILabel object PublicUserData holds, not a second one.
            buttons.timerLabel = data.levelTimerLabel;
            // Only the three luck buttons get a Forbidden sprite.
            buttons.luckRocksForbidden = Ui<UISprite>("Forbidden", buttons.luckRocks.gameObject);
            buttons.luckGoldForbidden = Ui<UISprite>("Forbidden", buttons.luckGold.gameObject);
            buttons.luckBoxForbidden = Ui<UISprite>("Forbidden", buttons.luckBox.gameObject);
            // MagnetState is an object of its own under UIGameButtons, holding a sprite and the
            // MagnetTimer label.
            buttons.magnetHookState = Obj("MagnetState", buttons.gameObject);
            Ui<UISprite>("MagnetSprite", buttons.magnetHookState);
            buttons.magnetHStateTimeLabel = Label("MagnetTimer", buttons.magnetHookState);
            buttons.fx = Fx;
            buttons.shineFX = ShineFx;
            buttons.hookMech = hookMech;
            buttons.publicUserData = data;
            buttons.laserInst = laser;

            GameObject help = Obj("HelpButton");
            help.AddComponent<UIButton>();
            // The TweenScale sits on the help button's own object, beside HelpButtonAttract.
            help.AddComponent<HelpButtonAttract>().scalingTween = help.AddComponent<TweenScale>();
        }

        static void LevelComplete()
        {
            PlayerManager();
            NextPlanetCheck check = Obj("NextPlanetCheck").AddComponent<NextPlanetCheck>();
            // These stone labels are named Needed, where the map's info boxes use Goal.
            check.AreaInfo = StoneBox("AreaInfo", check.gameObject, "Needed");
            // The field name NexAreaButton is used as it stands; the object itself is named
            // NextAreaButton.
            check.NexAreaButton = Ui<UIButton>("NextAreaButton", check.gameObject);
            check.NextAreaButtonOverlay = Ui<UISprite>("NextAreaButtonOverlay", check.gameObject);
            check.NextLevelButton = Ui<UIButton>("NextLevelButton", check.gameObject);
            check.NextLevelButtonOverlay = Ui<UISprite>("NextLevelButtonOverlay", check.gameObject);
            check.Information = Label("Information", check.gameObject, "Collect more energy stones to open the next area.");
        }

        static void GameOver()
        {
            // This scene holds nothing but its PlayerManager.
            PlayerManager();
        }

        static void Store()
        {
            PlayerManager();
            GameObject ui = Obj("StoreUI");
            StoreController store = Obj("StoreController").AddComponent<StoreController>();
            store.goldLabel = Label("GoldLabel", ui);
            store.checkOutInfo = Label("CheckOutInfo", ui);
            store.subtotal = Label("Subtotal", ui);
            store.remainder = Label("Remainder", ui);
            store.addMoneyButton = Ui<UIButton>("AddMoneyButton", ui);
            // Each row gives the object name, itemName and gold price, e.g. item_lazer sells
            // pu_lazer for 80.
            string[,] items = { { "item_time", "pu_time", "50" }, { "item_lazer", "pu_lazer", "80" }, { "item_magnet", "pu_magnet", "100" } };
            for (int i = 0; i < items.GetLength(0); i++)
            {
                StoreItem item = Obj(items[i, 0], store.gameObject).AddComponent<StoreItem>();
                item.itemName = items[i, 1];
                item.priceGold = int.Parse(items[i, 2]);
            }
            Obj("ShopPurchase").AddComponent<ShopPurchase>();
        }

        static void LoadingScreenScene()
        {
            PlayerManager();
            LoadingScreen screen = Obj("LoadingScreen").AddComponent<LoadingScreen>();
            screen.texBg = Ui<Image>("Background", screen.gameObject);
            screen.texBar = Ui<Image>("Bar", screen.gameObject);
            screen.texText = Ui<Text>("Text", screen.gameObject);
            screen.texText.text = "Loading...";
            screen.texPercent = Ui<Text>("Percent", screen.gameObject);
            // All four parts start inactive.
            foreach (Component part in new Component[] { screen.texBg, screen.texBar, screen.texText, screen.texPercent })
            {
                part.gameObject.SetActive(false);
            }
        }

        static void LoadingComponentScene()
        {
            PlayerManager();
            // The index comes from Names, so levelToLoad is 2 and follows any reordering of Names.
            Obj("LoadingComponent").AddComponent<LoadingComponent>().levelToLoad = Array.IndexOf(Names, "Game");
        }
        #endregion
    }
}
