// The objects of the game's two scenes, "Menu" and "Test_Playground", set up in code as Unity's scene files would hold them.
// Each object is named after the field that refers to it, else after its script's class. Art is blank placeholders.
using System.Collections.Generic;
using System.Linq;
using RealFireSmoke;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Register pairs each scene name with the method that builds its objects. The builders lay the
    /// objects out with Obj, Window, Add and Label, then link them through Set, which writes the
    /// same private serialized fields a scene file would fill.
    /// </summary>
    public static class Scenes
    {
        // The unit table. The first 8 are the starter lineup; 500 crystals buy the ninth, not the tenth.
        public static readonly (string Name, int Speed, int Time, int Price, int Damage, int Heart, float AttackTime, int Range)[] Units =
        {
            ("Swordsman", 5, 3, 100, 20, 120, 1f, 3),
            ("Archer", 4, 4, 120, 14, 80, 1.2f, 10),
            ("Spearman", 5, 3, 110, 18, 110, 1f, 4),
            ("Knight", 4, 5, 200, 25, 200, 1.2f, 3),
            ("Mage", 3, 5, 250, 30, 70, 1.5f, 9),
            ("Rogue", 7, 2, 150, 16, 90, 0.8f, 3),
            ("Cleric", 4, 4, 180, 10, 150, 1f, 6),
            ("Berserker", 6, 4, 220, 28, 140, 1f, 3),
            ("Dragon", 6, 6, 400, 40, 300, 1.5f, 6),
            ("Titan", 3, 8, 2000, 60, 600, 2f, 4),
        };

        // The product ids that Purchases knows.
        static readonly string[] ProductIds =
        {
            "no_ads", "coins_500", "coins_1000", "coins_3000", "coins_5000", "coins_10000",
            "crystals_1000", "crystals_2000", "crystals_6000", "crystals_10000", "crystals_20000",
        };

        /// <summary>
        /// Program.Main calls this before its first Host.LoadScene, so both names are registered
        /// before any scene is asked for.
        /// </summary>
        public static void Register()
        {
            Host.RegisterScene("Menu", BuildMenu);
            Host.RegisterScene("Test_Playground", BuildPlayground);
        }

        static void BuildMenu()
        {
            var info = Add<AllUnitsInfo>("AllUnitsInfo");
            // GameManager.Awake in Test_Playground fetches this object with FindObjectOfType, and
            // it is the one menu object given DontDestroyOnLoad.
            info.gameObject.AddComponent<DontDestroyOnLoad>();
            // There is one UnitInfo per table row, in table order: Swordsman gives Speed 5, Time
            // 3, Price 100, lvl1_damage 20 and lvl1_heart 120. AttackTime and Range are left out
            // here and reach the battle only through UnitPrefab.
            info.UnitsInfo = Units.Select(u => new UnitInfo { UnitSprite = Art(u.Name), Speed = u.Speed, Time = u.Time, Price = u.Price, lvl1_damage = u.Damage, lvl1_heart = u.Heart }).ToArray();

            // Start order is creation order: TutorialManager before MenuNavigationButtons, UnitsUpgrade before CoinsAndCrystals.
            var tutorial = Add<TutorialManager>("TutorialManager");
            var upgrade = Add<UnitsUpgrade>("UnitsUpgrade");
            var navigation = Add<MenuNavigationButtons>("MenuNavigationButtons");
            var coins = Add<CoinsAndCrystals>("CoinsAndCrystals");
            // Purchases shares the CoinsAndCrystals object, and every shop IAPButton below reports
            // to this one component.
            var purchases = coins.gameObject.AddComponent<Purchases>();
            var menu = Add<MenuController>("MenuController");
            var settings = Add<SettingsController>("SettingsController");
            var audio = Add<AudioManager>("AudioManager");
            var alert = Add<Alert>("Alert");
            alert.gameObject.AddComponent<Animator>();
            // Set returns its target, so calls chain. The message label is a child of the Alert's
            // object; it starts empty, so it stays out of the printout until it gets text.
            alert.Set("textMessageComponent", Label("textMessageComponent", alert.transform));

            GameObject bar = Obj("InterfaceCoinsAndMore");
            // Made with Rect so the object carries a RectTransform. These two places parent the
            // count labels and are handed to MenuNavigationButtons again below.
            RectTransform coinsPlace = Rect("CoinsTransform", bar.transform);
            RectTransform crystalsPlace = Rect("CristalsTransform", bar.transform);
            coins.Set("TextCoinsCount", Label("TextCoinsCount", coinsPlace)).Set("TextCrystalsCount", Label("TextCrystalsCount", crystalsPlace)).Set("NeedUpdateTextsOnStart", true);
            // The level and nickname labels sit directly under the bar, which, unlike the windows,
            // starts active.
            menu.Set("TextLevelNumber", Label("TextLevelNumber", bar.transform)).Set("TextNickname", Label("TextNickname", bar.transform));
            purchases.Set("Alert", alert);

            // Window makes each of these inactive, so nothing under it, labels included, is
            // printed until a script switches it on; Program.PrintChanges then reports it as
            // +UnitsWindow and the like.
            GameObject units = Window("UnitsWindow");
            GameObject shop = Window("ShopWindow");
            GameObject settingsWindow = Window("SettingsWindow");
            GameObject loading = Window("LoadingScreen");
            // MainScreenWindow is made with Obj rather than Window, so it is the one window active
            // when the menu opens. PlayerRatingWindow, FreeChestWindow and EnterNameWindow exist
            // only inside this chain.
            navigation.Set("InterfaceCoinsAndMore", bar).Set("PlayerRatingWindow", Window("PlayerRatingWindow")).Set("UnitsWindow", units)
                .Set("ShopWindow", shop).Set("SettingsWindow", settingsWindow).Set("LoadingScreen", loading)
                .Set("TEXT_LoadingProgress", Label("TEXT_LoadingProgress", loading.transform)).Set("MainScreenWindow", Obj("MainScreenWindow"))
                .Set("FreeChestWindow", Window("FreeChestWindow")).Set("EnterNameWindow", Window("EnterNameWindow"))
                .Set("CoinsTransform", coinsPlace).Set("CristalsTransform", crystalsPlace);

            GameObject canvas = Obj("canvas");
            tutorial.Set("canvas", canvas);
            // Fourteen pop-ups, popUps0 to popUps13, start active under the canvas. popUps is a
            // public field, so it is assigned without Set.
            tutorial.popUps = Enumerable.Range(0, 14).Select(i => Obj("popUps" + i, canvas.transform)).ToArray();

            var sound = Add<Slider>("SliderSound", settingsWindow.transform);
            var music = Add<Slider>("SliderMusic", settingsWindow.transform);
            // Both callbacks drop the slider value they are passed and call a handler that takes
            // no argument. Setting a slider's value from a command fires this callback as a drag
            // would, so the command line reaches these handlers too.
            sound.onValueChanged = value => settings.SliderSoundValueChanged();
            music.onValueChanged = value => settings.SliderMusicValueChanged();
            settings.Set("SliderSound", sound).Set("SliderMusic", music).Set("AudioManager", audio);
            audio.Set("Music", Add<AudioSource>("Music", audio.transform)).Set("Sound", Add<AudioSource>("Sound", audio.transform));

            // The chest buttons show the prices they pass to ShopController.
            Add<ShopController>("ShopController", shop.transform).Set("CoinsAndCrystals", coins).Set("UnitsUpgrade", upgrade);
            // These are plain Texts with no Button. Once ShopWindow is active they print as
            // GreatChestButton: 100 and so on, and only then is ShopController, being under
            // ShopWindow, an active object that commands can name.
            Label("GreatChestButton", shop.transform, "100");
            Label("MagicalChestButton", shop.transform, "250");
            Label("MythicalChestButton", shop.transform, "600");
            Label("BuyCrystals", shop.transform, "50 crystals for 100 coins");
            foreach (string id in ProductIds)
            {
                // Each product id names its own object under ShopWindow, so a command like
                // coins_500 Purchase finds it only while the shop is open. Success and failure
                // both go to the single Purchases component.
                var button = Add<IAPButton>(id, shop.transform);
                button.productId = id;
                button.onPurchaseComplete = purchases.OnPurchaseComplete;
                button.onPurchaseFailed = purchases.OnPurchaseFailed;
            }

            // Lineup and Roster are plain containers: the eight selected-unit buttons go under
            // Lineup, and one button per table row goes under Roster.
            Transform lineup = Obj("Lineup", units.transform).transform;
            Transform roster = Obj("Roster", units.transform).transform;
            var controll = Add<UnitControllMenu>("ControllMenu", units.transform);
            controll.gameObject.AddComponent<Animator>();
            Button infoButton = MakeButton("InfoOrUpgradeButton", controll.transform);
            Button selectButton = MakeButton("SelectOrUnselectButton", controll.transform);
            // Each caption takes its button's name plus .Text, so it prints as
            // InfoOrUpgradeButton.Text. It never matches the button's own name in
            // Program.Command's lookup, which takes the last active object with that name.
            Label("InfoOrUpgradeButton.Text", infoButton.transform);
            Label("SelectOrUnselectButton.Text", selectButton.transform);
            controll.Set("InfoOrUpgradeButton", infoButton).Set("SelectOrUnselectButton", selectButton)
                .Set("InfoOrUpgradeImg", Add<Image>("InfoOrUpgradeImg", controll.transform)).Set("BuyOrSelectImg", Add<Image>("BuyOrSelectImg", controll.transform))
                .Set("SpriteInfo", Art("Info")).Set("SpriteUpgrade", Art("Upgrade")).Set("SpriteSelect", Art("Select")).Set("SpriteBuy", Art("Buy"));

            // The upgrade panel is an active object carrying an Animator; its button, image and
            // nine text labels are its children.
            var panel = Add<Animator>("ApgradeAnimator", units.transform);
            Button upgradeButton = MakeButton("UpgradePriceButton", panel.transform);
            // noneUnitSprite and Alert are public and assigned directly. Set handles the private
            // serialized fields, though its binding flags reach public ones too.
            upgrade.noneUnitSprite = Art("None");
            upgrade.Alert = alert;
            // This creates eight lineup buttons, SelectedUnitButtons0 to 7, and one roster button
            // per table row, DisabledUnitsButtons0 to 9. UnitsButtons starts as an empty list, and
            // both starting prices are 100.
            upgrade.Set("ControllMenu", controll).Set("ApgradeAnimator", panel).Set("UnitsButtons", new List<UnitButton>())
                .Set("SelectedUnitButtons", Enumerable.Range(0, 8).Select(i => MakeUnitButton("SelectedUnitButtons" + i, lineup, true)).ToArray())
                .Set("DisabledUnitsButtons", Enumerable.Range(0, Units.Length).Select(i => MakeUnitButton("DisabledUnitsButtons" + i, roster, false)).ToArray())
                .Set("UpgradeUnitImage", Add<Image>("UpgradeUnitImage", panel.transform)).Set("UpgradePriceButton", upgradeButton)
                .Set("UpgradePriceText", Label("UpgradePriceText", upgradeButton.transform)).Set("CoinsCrystals", coins)
                .Set("StartPriceForUpgrade", 100).Set("StartBuyPrice", 100).Set("UpgradeDamage_COEF", 0.25f).Set("UpgradeHeart_COEF", 0.2f);
            // Each label is named after the field it fills, so once the panel's texts are set the
            // printout reads TextDamage: ..., TextPrice: ... and so on.
            foreach (string field in new[] { "UpgradeUnitName", "UpgradeUnitLevel", "TextDamage", "TextDamageAfterUpgrade", "TextHeart", "TextHeartAfterUpgrade", "TextSpeed", "TextTime", "TextPrice" })
            {
                upgrade.Set(field, Label(field, panel.transform));
            }
        }

        /// <summary>
        /// Builds the battle scene: the managers, the two spawn points and circle prefabs, one unit
        /// prefab per table row, the two castles, the eight hand cards and the fire effect.
        /// </summary>
        static void BuildPlayground()
        {
            var game = Add<GameManager>("GameManager");
            var level = Add<LevelManager>("LevelManager");
            var spawn = Add<SpawnController>("SpawnController");
            var spawner = Add<UnitSpawner>("UnitSpawner");
            // BotController comes after LevelManager, SpawnController and UnitSpawner. Under the
            // creation-order rule noted in BuildMenu, their Start methods run before its Start
            // sends the first enemy.
            var bot = Add<BotController>("BotController");
            // This scene has its own CoinsAndCrystals, made here; GameManager.EndBattle pays a
            // win's coins and crystals into it.
            var coins = Add<CoinsAndCrystals>("CoinsAndCrystals");
            game.Set("LevelManager", level).Set("CoinsAndCrystals", coins);
            GameObject botSpawnPoint = Obj("botSpawnPoint");
            // The bot spawns at x 100, z 400, beyond BotCastle at z 330, at height 2.5, the same
            // as the castles' centres.
            botSpawnPoint.transform.position = new Vector3(100, 2.5f, 400);
            spawn.Set("prefab_UnitCircle", Prefab(Obj("UnitCircle"))).Set("prefab_EnemyUnitCircle", Prefab(Obj("EnemyUnitCircle")))
                .Set("userSpawnPoint", Obj("userSpawnPoint").transform).Set("botSpawnPoint", botSpawnPoint.transform).Set("GameManager", game);
            // There is one prefab per table row, in table order. BotController's Random.Range(0,
            // Count) excludes its upper bound, so it can pick any index from 0 to 9, Titan at 9
            // included.
            spawner.listOfUnits = Units.Select(u => UnitPrefab(u.Name, u.Speed, u.Damage, u.Heart, u.AttackTime, u.Range)).ToList();
            bot.Set("LevelManager", level).Set("UnitSpawner", spawner).Set("SpawnController", spawn);

            // The lanes run at x 18 and 40: the player's castle behind their start, the bot's beyond their end.
            Castle("PlayerCastle", -30, false, game);
            Castle("BotCastle", 330, true, game);

            for (int i = 0; i < 8; i++)
            {
                // Card i reads the saved key Selected_i in CardController.Start. An empty name
                // destroys the card; a name that matches a unit prefab's sprite puts that sprite
                // on the Image added here.
                var card = Add<CardController>("Card" + i);
                card.gameObject.AddComponent<Image>();
                card.Set("SlotNumber", i).Set("SpawnController", spawn).Set("UnitSpawner", spawner);
            }

            GameObject effect = Obj("FireEffect");
            effect.AddComponent<Light>().intensity = 2;
            effect.AddComponent<RealFireLightFade>();
            // The effect object, with its Light of intensity 2 and RealFireLightFade, becomes a
            // prefab that RealFireLoopScript holds as chosenEffect.
            Add<RealFireLoopScript>("RealFireLoopScript").chosenEffect = Prefab(effect);
        }

        /// <summary>
        /// Builds one unit from a table row and makes it a prefab. For the Archer row that means
        /// healthPower 80, attackPower 14, timeToAttack 1.2, rangeAttack 10 and moveSpeed 4.
        /// </summary>
        static GameObject UnitPrefab(string name, int speed, int damage, int heart, float attackTime, int range)
        {
            GameObject unit = Obj(name);
            // Physics.SphereCast in this build tests only SphereColliders, so this radius-1 sphere
            // is what lets a cast find the unit.
            unit.AddComponent<SphereCollider>().radius = 1;
            var controller = unit.AddComponent<UnitController>();
            // The sprite is named after the unit, and that is the name CardController compares
            // with the unit saved for its slot.
            controller.UnitSprite = Art(name);
            controller.Set("healthPower", heart).Set("attackPower", damage).Set("timeToAttack", attackTime).Set("rangeAttack", range).Set("moveSpeed", speed)
                .Set("bloodFX", unit.AddComponent<ParticleSystem>()).Set("anim", unit.AddComponent<Animator>()).Set("SFX", unit.AddComponent<AudioSource>());
            return Prefab(unit);
        }

        static void Castle(string name, float z, bool isBotCastle, GameManager game)
        {
            GameObject castle = Obj(name);
            castle.tag = "Castle";
            castle.transform.position = new Vector3(29, 2.5f, z);
            // Both castles stand at x 29, so with radius 20 a castle covers x 9 to 49 at its z,
            // and both lanes, at x 18 and 40, pass inside it.
            castle.AddComponent<SphereCollider>().radius = 20;
            // Both castles share this GameManager. Its EndBattle acts only on the first castle to
            // fall, because it ignores every later call.
            castle.AddComponent<CastleController>().Set("Health", 100).Set("IsBotCastle", isBotCastle).Set("GameManager", game);
        }

        /// <summary>
        /// Each unit button carries its own Image plus children named after it with a dot, for
        /// example SelectedUnitButtons0.TextLevel, SelectedUnitButtons0.UnitImage and
        /// SelectedUnitButtons0.Slider.
        /// </summary>
        static UnitButton MakeUnitButton(string name, Transform parent, bool isSelectedUnitButton)
        {
            var button = Add<UnitButton>(name, parent);
            button.gameObject.AddComponent<Image>();
            button.isSelectedUnitButton = isSelectedUnitButton;
            return button.Set("TextCardCount", Label(name + ".TextCardCount", button.transform)).Set("TextLevel", Label(name + ".TextLevel", button.transform))
                .Set("UnitImage", Add<Image>(name + ".UnitImage", button.transform)).Set("Slider", Add<Slider>(name + ".Slider", button.transform));
        }

        // A button with its Image.
        static Button MakeButton(string name, Transform parent)
        {
            var button = Add<Button>(name, parent);
            button.gameObject.AddComponent<Image>();
            return button;
        }

        // Sets a serialized field, as a scene file does.
        static T Set<T>(this T target, string field, object value)
        {
            // The field is looked up on T, the static type at the call. A wrong field name makes
            // GetField return null, and building the scene then fails with a
            // NullReferenceException.
            typeof(T).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }

        static GameObject Obj(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            // A null parent keeps the object at the scene root.
            go.transform.SetParent(parent);
            return go;
        }

        static GameObject Window(string name)
        {
            GameObject window = Obj(name);
            window.SetActive(false);
            return window;
        }

        static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

        static RectTransform Rect(string name, Transform parent)
        {
            // The object is made with RectTransform in its component list, which makes its
            // transform a RectTransform and so makes the cast valid.
            var rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
            rect.SetParent(parent);
            return rect;
        }

        static Text Label(string name, Transform parent, string text = "")
        {
            // Program.PrintChanges skips empty Texts, so a label shows only once it has text,
            // either given here, as the shop prices are, or filled in later by a script.
            var label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        /// <summary>
        /// A blank sprite that holds only a name, and the name is what CardController matches.
        /// </summary>
        static Sprite Art(string name) => new Sprite { name = name };

        static GameObject Prefab(GameObject prefab)
        {
            // Host.MakePrefab receives the object and the same object is returned, so Set and the
            // unit list hold the registered prefab.
            Host.MakePrefab(prefab);
            return prefab;
        }
    }
}
