// The example's scenes, built in code as Unity's scene files would hold them: named objects,
// the scripts on them and the scripts' public fields set as a scene sets them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene of the example in code. Builders maps every scene name to the method that
/// builds it. Menu wires the menu panels and their buttons. RunScene holds what all play scenes
/// share, SectionScene adds falling sections on top of it, and the scene methods add their own
/// extras. Small helpers make named, tagged and placed objects and wire buttons. Set writes a mode
/// script's fields by name, so one builder serves mode scripts that declare different fields.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each key is a scene that some built button loads: the difficulty buttons load "Game", the
    /// death and pause buttons "Menu", CoolButton "Special" and the modes menu the other seven. The
    /// section scenes differ only by the mode script given as the type argument.
    /// </summary>
    public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>
    {
        { "Menu", Menu },
        { "Game", Game },
        { "Spikes", () => SectionScene<PlayerCollisionManagerAndGenerationManager>() },
        { "Classic", () => SectionScene<PlayerCollisionManagerAndGenerationManager1>() },
        { "Legacy", Legacy },
        { "Special", () => SectionScene<SpecialGamemode>() },
        { "SpecialOG", () => SectionScene<SpecialGamemodeOG>() },
        { "Math", MathScene },
        { "Quiz", Quiz },
        { "Boss", Boss },
    };

    /// <summary>
    /// Camel turns each name into the start of field names, e.g. "BlueBubble" gives
    /// blueBubbleEquipButton and blueBubbleEquipCheck on InventoryManager and blueBubbleSprite on
    /// PlayerControls; "Eye" is the one equip button that starts interactable.
    /// </summary>
    static readonly string[] skins = { "Eye", "Peppermint", "Star", "Static", "BlueBubble", "RedBubble", "YellowBubble", "Rock", "Metal", "Rainbow", "ReverseRainbow" };

    /// <summary>
    /// Makes a named, tagged object at (x, y) with z 0; a null parent gives a null transform
    /// through ?., so the object has no parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y);
        go.transform.parent = parent?.transform;
        return go;
    }

    // An object that others touch: it has a collider for the 2D and the 3D messages.
    static GameObject Solid(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, tag, x, y);
        go.AddComponent<Collider2D>();
        go.AddComponent<Collider>();
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, bool interactable = true)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        button.interactable = interactable;
        return button;
    }

    /// <summary>
    /// A Button with a Button1 on the same object: show is the panel a press brings up and hide the
    /// one it puts away, both null for buttons that quit or load a scene.
    /// </summary>
    static Button1 MenuButton(string name, GameObject parent, GameObject show, GameObject hide)
    {
        Button1 menuButton = Btn(name, parent).gameObject.AddComponent<Button1>();
        // Button1 takes the Button that Btn just added to its own object.
        menuButton.button = menuButton.GetComponent<Button>();
        menuButton.UIToAppear = show;
        menuButton.OtherMenu0 = hide;
        return menuButton;
    }

    /// <summary>
    /// MenuButton with no panels, set to load the named scene on a press; the name is meant to be a
    /// key of Builders.
    /// </summary>
    static Button1 SceneButton(string name, GameObject parent, string scene)
    {
        Button1 sceneButton = MenuButton(name, parent, null, null);
        sceneButton.sceneLoadButton = true;
        sceneButton.SceneToLoad = scene;
        return sceneButton;
    }

    static UnpauseButton PauseButton(string name, GameObject parent)
    {
        UnpauseButton pauseButton = Btn(name, parent).gameObject.AddComponent<UnpauseButton>();
        pauseButton.button = pauseButton.GetComponent<Button>();
        return pauseButton;
    }

    // Sets a script's field by name where the script has it, as a scene's saved values do.
    static void Set(object script, string field, object value)
    {
        // GetField finds only a public field of this name; when there is none, info is null and ?.
        // skips the whole call, arguments included, so the script is left as it is.
        System.Reflection.FieldInfo info = script.GetType().GetField(field);
        // IConvertible values such as numbers and strings are converted to the field's type, so
        // Set(mode, "lives", 5) works for an int or a float field; objects such as GameObjects
        // pass as they are.
        info?.SetValue(script, value is IConvertible ? Convert.ChangeType(value, info.FieldType) : value);
    }

    static string Camel(string name)
    {
        // Lower-cases only the first character: "ReverseRainbow" gives "reverseRainbow". An empty
        // name would throw, and no skin name is empty.
        return char.ToLower(name[0]) + name.Substring(1);
    }

    /// <summary>
    /// Each MenuButton here hides the panel it sits on and shows another, and every back button
    /// shows MainMenu again.
    /// </summary>
    static void Menu()
    {
        GameObject mainMenu = Obj("MainMenu");
        GameObject difficultyMenu = Obj("DifficultyMenu");
        GameObject modesMenu = Obj("ModesMenu");
        GameObject shopMenu = Obj("ShopMenu");
        GameObject saveSlot = Obj("SaveSlot");

        MenuButton("PlayButton", mainMenu, difficultyMenu, mainMenu);
        MenuButton("ShopButton", mainMenu, shopMenu, mainMenu);
        MenuButton("ModesButton", mainMenu, modesMenu, mainMenu);
        MenuButton("LoadButton", mainMenu, saveSlot, mainMenu);
        MenuButton("QuitButton", mainMenu, null, null).quitButton = true;
        Button1 cool = SceneButton("CoolButton", mainMenu, "Special");
        // CoolButton starts disabled, activateCoolButton holds its Button, and a press loads the
        // Special scene.
        cool.button.interactable = false;
        cool.gameObject.AddComponent<activateCoolButton>().button = cool.button;
        inputField nameField = Obj("NameField", mainMenu).AddComponent<inputField>();
        nameField.button = nameField.gameObject.AddComponent<InputField>();
        nameField.actualButton = Btn("SaveButton", mainMenu);
        // The name field starts with level 1 and dif 0.
        nameField.level = 1;
        nameField.dif = 0;

        foreach (string level in new[] { "Easy", "Medium", "Hard", "Impossible" })
        {
            // Every difficulty button loads Game and carries its level as a string, e.g. "Hard".
            DifficultyButton difficultyButton = Btn(level, difficultyMenu).gameObject.AddComponent<DifficultyButton>();
            difficultyButton.button = difficultyButton.GetComponent<Button>();
            difficultyButton.SceneToLoad = "Game";
            difficultyButton.difficultyLevel = level;
        }
        MenuButton("BackButton", difficultyMenu, mainMenu, difficultyMenu);

        // One button per mode scene, named after it: BossButton loads Boss.
        foreach (string scene in new[] { "Boss", "Math", "Quiz", "Spikes", "Classic", "Legacy", "SpecialOG" })
        {
            SceneButton(scene + "Button", modesMenu, scene);
        }
        MenuButton("ModesBackButton", modesMenu, mainMenu, modesMenu);

        InventoryManager inventory = Obj("Inventory").AddComponent<InventoryManager>();
        inventory.isMenu = true;
        ShopButtons shop = shopMenu.AddComponent<ShopButtons>();
        shop.inventoryManager = inventory;
        // Chained assignment: the shop and the inventory hold the same coin Text and the same four
        // purchase Buttons.
        shop.coinText = inventory.coinText = Label("coinText", shopMenu);
        shop.peppermintButton = inventory.peppermintPurchaseButton = Btn("PeppermintBuy", shopMenu);
        shop.rainbowButton = inventory.rainbowsPurchaseButton = Btn("RainbowBuy", shopMenu);
        shop.bubbleButton = inventory.bubblesPurchaseButton = Btn("BubbleBuy", shopMenu);
        shop.elementsButton = inventory.elementalsPurchaseButton = Btn("ElementsBuy", shopMenu);
        inventory.peppermintPurchaseText = Label("PeppermintPurchaseText", shopMenu, "125");
        inventory.rainbowsPurchaseText = Label("RainbowPurchaseText", shopMenu, "333");
        inventory.bubblesPurchaseText = Label("BubblePurchaseText", shopMenu, "400");
        inventory.elementalsPurchaseText = Label("ElementsPurchaseText", shopMenu, "199");
        Dictionary<string, Button> equipButtons = new Dictionary<string, Button>();
        foreach (string skin in skins)
        {
            // Only Eye starts interactable; each Button is kept by skin name for the groups below.
            Button equip = equipButtons[skin] = Btn(skin + "Equip", shopMenu, skin == "Eye");
            // C# makes the foreach variable new on each pass, so every listener equips its own
            // skin.
            equip.onClick.AddListener(() => inventory.equip(skin));
            // Writes e.g. rockEquipButton and rockEquipCheck by name; a name InventoryManager
            // lacks is skipped by Set.
            Set(inventory, Camel(skin) + "EquipButton", equip);
            Set(inventory, Camel(skin) + "EquipCheck", Obj(skin + "Check", shopMenu));
        }
        // Three bubbles, two elementals (Rock, Metal) and two rainbows; Eye, Peppermint, Star and
        // Static are in no group.
        inventory.BubbleEquipButtons = new[] { equipButtons["BlueBubble"], equipButtons["RedBubble"], equipButtons["YellowBubble"] };
        inventory.ElementalEquipButtons = new[] { equipButtons["Rock"], equipButtons["Metal"] };
        inventory.RainbowEquipButtons = new[] { equipButtons["Rainbow"], equipButtons["ReverseRainbow"] };
        MenuButton("ShopBackButton", shopMenu, mainMenu, shopMenu);

        loadSavesForScreen slot = saveSlot.AddComponent<loadSavesForScreen>();
        slot.levelText = Label("levelText", saveSlot);
        slot.difficultyText = Label("difficultyText", saveSlot);
        slot.nameText = Label("nameText", saveSlot);
        MenuButton("SaveSlotBackButton", saveSlot, mainMenu, saveSlot);

        GameObject menuBalls = Obj("MenuBalls");
        MenuBallSpawn spawner = menuBalls.AddComponent<MenuBallSpawn>();
        // Spawn points at (-3, 6) and (3, 6), under MenuBalls.
        spawner.ballSpawnPoints = new[] { Obj("BallSpawnLeft", menuBalls, x: -3, y: 6), Obj("BallSpawnRight", menuBalls, x: 3, y: 6) };
        spawner.ballPrefab = Engine.Prefab(Obj("Ball", tag: "Ball"));
        // The Ball prefab gets DestroyAfterTime with a timer of 2.
        spawner.ballPrefab.AddComponent<DestroyAfterTime>().timer = 2;

        // Only MainMenu stays active when the scene starts; the buttons above turn the other
        // panels on.
        foreach (GameObject menu in new[] { difficultyMenu, modesMenu, shopMenu, saveSlot })
        {
            menu.SetActive(false);
        }
    }

    // What every run scene holds: the texts and screens, the pause menu, the bounds, the falling
    // spike and the Player with its controls and the mode's script, whose shared fields are set here.
    static T RunScene<T>(bool legacyControls = false) where T : MonoBehaviour, new()
    {
        GameObject aliveScreen = Obj("AliveScreen");
        GameObject deathScreen = Obj("DeathScreen");
        GameObject pauseMenu = Obj("PauseMenu");
        // This coin label sits on the alive screen and is also given to the mode script, so both
        // write to one label.
        InventoryManager inventory = Obj("Inventory").AddComponent<InventoryManager>();
        inventory.coinText = Label("coinText", aliveScreen);

        SceneButton("DeathMenuButton", deathScreen, "Menu");
        UnpauseButton resume = PauseButton("ResumeButton", pauseMenu);
        // Resume shows the alive screen and hides the pause menu, the same show and hide pair that
        // MenuButton sets.
        resume.UIToAppear = aliveScreen;
        resume.OtherMenu0 = pauseMenu;
        UnpauseButton toMenu = PauseButton("PauseMenuButton", pauseMenu);
        toMenu.sceneLoadButton = true;
        toMenu.SceneToLoad = "Menu";
        PauseButton("PauseQuitButton", pauseMenu).quitButton = true;

        // Built as a live object at y 8, then passed to Engine.Prefab for the mode's
        // fallingSpikePrefab; its DestroySpikes waits 5 and holds the beep, a red streak and the
        // Spike child with its Rigidbody2D.
        GameObject fallingSpike = Obj("FallingSpike", y: 8);
        DestroySpikes spikeTimer = fallingSpike.AddComponent<DestroySpikes>();
        spikeTimer.beep = fallingSpike.AddComponent<AudioSource>();
        spikeTimer.redStreak = Obj("RedStreak", fallingSpike, "streak", y: 8);
        spikeTimer.fallingSpike = Solid("Spike", fallingSpike, "Spike", y: 8);
        spikeTimer.spikeRB = spikeTimer.fallingSpike.AddComponent<Rigidbody2D>();
        spikeTimer.waitTime = 5;

        GameObject player = Solid("Player", tag: "Player");
        SpriteRenderer playerSprite = player.AddComponent<SpriteRenderer>();
        player.AddComponent<Rigidbody2D>();
        // Legacy controls get only isTest; the pause menu, sprite renderer and skin sprites go to
        // PlayerControls alone.
        if (legacyControls)
        {
            player.AddComponent<PlayerControlsLegacy>().isTest = true;
        }
        else
        {
            PlayerControls controls = player.AddComponent<PlayerControls>();
            controls.isTest = true;
            controls.playerSprite = playerSprite;
            controls.pauseMenu = pauseMenu;
            foreach (string skin in skins)
            {
                // e.g. staticSprite gets a Sprite named "Static".
                Set(controls, Camel(skin) + "Sprite", new Sprite { name = skin });
            }
        }
        // The mode script sits on the Player beside the controls, so its gameObject is the Player;
        // each field below is set only where the mode declares it.
        T mode = player.AddComponent<T>();
        // Boss sets lives to 3 after this returns.
        Set(mode, "lives", 5);
        Set(mode, "lifeText", Label("lifeText", aliveScreen));
        Set(mode, "scoreText", Label("scoreText", aliveScreen));
        Set(mode, "coinText", inventory.coinText);
        Set(mode, "finalScoreText", Label("finalScoreText", deathScreen));
        Set(mode, "insalt", Label("insalt", deathScreen));
        Set(mode, "AliveScreen", aliveScreen);
        Set(mode, "DeathScreen", deathScreen);
        Set(mode, "playerSprite", playerSprite);
        Set(mode, "playerRigidbody", player.GetComponent<Rigidbody2D>());
        Set(mode, "fallingSpikePrefab", Engine.Prefab(fallingSpike));
        // The bounds are 10 apart, at x -5 and 5, at the spike's height of 8.
        Set(mode, "leftBound", Obj("LeftBound", x: -5, y: 8));
        Set(mode, "rightBound", Obj("RightBound", x: 5, y: 8));
        // The alive screen stays shown; the death screen and pause menu start hidden.
        deathScreen.SetActive(false);
        pauseMenu.SetActive(false);
        return mode;
    }

    // A run scene with the falling sections: the section, platform and coin prefabs, and section "0".
    static T SectionScene<T>(bool legacyControls = false) where T : MonoBehaviour, new()
    {
        T mode = RunScene<T>(legacyControls);
        GameObject section = Obj("Section");
        // Eight (x, y) pairs in order: SpawnPoint1 is at (-4, -1), SpawnPoint2 at (4, -7).
        float[][] spawnPoints = { new[] { -4f, -1f }, new[] { 4f, -7f }, new[] { -2f, -2f }, new[] { 2f, -3f }, new[] { -3f, -4f }, new[] { 0f, -5f }, new[] { 3f, -5f }, new[] { -1f, -6f } };
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            Obj("SpawnPoint" + (i + 1), section, "PlatformSpawnPoint", spawnPoints[i][0], spawnPoints[i][1]);
        }
        // Below the platform spawn points: the spawn location at y -10 and a solid trigger at y
        // -8.
        Obj("SectionSpawnLocation", section, "SectionSpawnLocation", y: -10);
        Solid("SectionSpawnTrigger", section, "SectionSpawnTrigger", y: -8);
        // The result is not kept; the mode fields below point at the section object itself.
        Engine.Prefab(section);

        // Five normal, four rotating, four spiky and five bouncy platform prefabs; only the spiky
        // ones have a Spike.
        Set(mode, "normalPlatforms", Platforms("NormalPlatform", 5, false));
        Set(mode, "rotatePlatforms", Platforms("RotatePlatform", 4, false));
        Set(mode, "spikyPlatforms", Platforms("SpikyPlatform", 4, true));
        Set(mode, "bouncyPlatforms", Platforms("BouncyPlatform", 5, false));
        GameObject coin = Obj("CoinPickup");
        Solid("Coin", coin, "Coin");
        Set(mode, "coin", Engine.Prefab(coin));

        // A copy of the section at the origin, named "0", is the first section in play.
        GameObject first = UnityEngine.Object.Instantiate(section, new Vector3(0, 0), Quaternion.identity);
        first.name = "0";
        // templateSection and realSection both point at the section object, not at the copy "0".
        Set(mode, "templateSection", section);
        Set(mode, "realSection", section);
        // The root check keeps the spawn location under the copy "0" and not the one under the
        // section object; First throws if none matches.
        Set(mode, "trueSpawnLocation", GameObject.FindGameObjectsWithTag("SectionSpawnLocation").First(go => go.transform.root == first.transform));
        return mode;
    }

    /// <summary>
    /// Makes count prefabs named name1 to name{count}, e.g. NormalPlatform1 to NormalPlatform5,
    /// each tagged EntirePlatform with a solid DistanceCheck child; spiky ones add a solid Spike
    /// child at y 0.5. A count of 0 gives an empty array.
    /// </summary>
    static GameObject[] Platforms(string name, int count, bool spiky)
    {
        return Enumerable.Range(1, count).Select(i =>
        {
            GameObject platform = Obj(name + i, tag: "EntirePlatform");
            Solid("DistanceCheck", platform, "platformDistanceCheck");
            if (spiky)
            {
                Solid("Spike", platform, "Spike", y: 0.5f);
            }
            return Engine.Prefab(platform);
        }).ToArray();
    }

    static void Game()
    {
        SectionScene<GameController>();
        // A ClearZone with DestroyIfTouching is added to the section scene.
        Obj("ClearZone").AddComponent<DestroyIfTouching>();
    }

    static void Legacy()
    {
        // true puts PlayerControlsLegacy on the Player.
        SectionScene<Legacy6>(true);
        Solid("THETHING", tag: "THETHING", y: -30);
        // This ClearZone takes the 3D script; Solid gives THETHING both kinds of collider.
        Obj("ClearZone").AddComponent<DestroyIfTouching3D>();
    }

    static void MathScene()
    {
        Math math = SectionScene<Math>();
        // Math sits on the Player, so the sound objects are put under the Player.
        MathTexts(math, math.gameObject);
    }

    static void Quiz()
    {
        // Quiz skips RunScene: its Player has only MathProblems, a Rigidbody2D and the question
        // texts and sounds, with no screens, spike or controls.
        GameObject player = Obj("Player", tag: "Player");
        MathProblems quiz = player.AddComponent<MathProblems>();
        quiz.playerRigidbody = player.AddComponent<Rigidbody2D>();
        MathTexts(quiz, player);
    }

    // The question texts and the two sounds that Math and MathProblems share.
    static void MathTexts(MonoBehaviour script, GameObject player)
    {
        // Each label is named after the field it fills, and Set skips any field the script lacks,
        // so Math and MathProblems share this.
        GameObject questionScreen = Obj("QuestionScreen");
        Set(script, "text", Label("QuestionText", questionScreen));
        foreach (string text in new[] { "answeredText", "number4Text", "number3Text", "number2Text", "number1Text", "number0Text" })
        {
            Set(script, text, Label(text, questionScreen));
        }
        Set(script, "m_RightAnswer", Obj("RightAnswerSound", player).AddComponent<AudioSource>());
        Set(script, "r_WrongAnswer", Obj("WrongAnswerSound", player).AddComponent<AudioSource>());
    }

    static void Boss()
    {
        BossControl boss = RunScene<BossControl>();
        // Replaces the 5 lives that RunScene set.
        boss.lives = 3;
        boss.dialogs = new[] { "Ouch!", "You will pay.", "Grr!", "Stop that!", "I lose..." };
        // The score label becomes the health text: the same object renamed HealthText, so Boss has
        // no separate score label.
        boss.healthTxt = boss.scoreText.gameObject;
        boss.healthTxt.name = "HealthText";
        boss.kingSpike = Solid("KingSpike", tag: "KingSpike", y: -16);
        boss.crosshair = Obj("Crosshair", tag: "Crosshair");
        // The crosshair's aim follows the Player, which holds BossControl.
        boss.crosshair.AddComponent<CrosshairAim>().player = boss.gameObject;
        boss.dialogueObj = Obj("DialogueBox");
        boss.dialogue = Label("DialogueText", boss.dialogueObj);
        boss.winScreen = Obj("WinScreen");
        boss.superAwesomeTrail = Obj("SuperAwesomeTrail", boss.gameObject);
        boss.music = Obj("Music").AddComponent<AudioSource>();
        // The music starts playing while the scene is built.
        boss.music.Play();
        boss.groundSpike = Engine.Prefab(Solid("GroundSpike", tag: "Spike"));

        // The power-up falls as itself: fallingSpike and spikeRB point at the power-up object, not
        // at a child as in RunScene's falling spike.
        GameObject powerUp = Solid("PowerUp", tag: "bossPowerUp", y: 8);
        BossPowerUpManager powerUpTimer = powerUp.AddComponent<BossPowerUpManager>();
        powerUpTimer.redStreak = Obj("RedStreak", powerUp, "streak", y: 8);
        powerUpTimer.fallingSpike = powerUp;
        powerUpTimer.spikeRB = powerUp.AddComponent<Rigidbody2D>();
        powerUpTimer.waitTime = 5;
        boss.fallingPowerPrefab = Engine.Prefab(powerUp);

        // Built as the falling spike is, but timed by FallingPlatform; its prefab goes to
        // homingPrefab.
        GameObject homing = Obj("HomingSpike", y: 8);
        FallingPlatform homingTimer = homing.AddComponent<FallingPlatform>();
        homingTimer.beep = homing.AddComponent<AudioSource>();
        homingTimer.redStreak = Obj("RedStreak", homing, "streak", y: 8);
        homingTimer.fallingSpike = Solid("Spike", homing, "Spike", y: 8);
        homingTimer.fallingSpike.AddComponent<Rigidbody2D>();
        homingTimer.waitTime = 5;
        boss.homingPrefab = Engine.Prefab(homing);

        // These four start hidden.
        foreach (GameObject hidden in new[] { boss.crosshair, boss.dialogueObj, boss.winScreen, boss.superAwesomeTrail })
        {
            hidden.SetActive(false);
        }
    }
}
