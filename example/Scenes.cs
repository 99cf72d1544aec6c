/*
 * Builds the two scenes for Engine.Load. Menu makes the prefab assets, the kept ObjectSaver and
 * GlobalObserver with their per-truck and per-type tables, the menu UI and the truck picker. Game
 * makes the car, the MainCamera object that carries most controllers, the screens, the level
 * toggles and the buttons wired to controller methods. Both methods run while Engine is building,
 * so fields can be filled after AddComponent; nothing is woken until the method returns. Sounds
 * and Popup are built in each scene because the menu's copies are not kept and are removed by the
 * load.
 */
using System;
using System.Collections.Generic;
using Brasavik.Game.Shared;
using UnityEngine;
using UnityEngine.UI;
using ValreVik;

/// <summary>
/// The two scenes as their scene files would hold them: objects, components, inspector values,
/// references and button wiring. Data only; the game's scripts do the rest.
/// </summary>
public static class Scenes
{
    public static void Menu()
    {
        // Prefabs: assets outside the scenes, kept by ObjectSaver for the game scene.
        GameObject target = Prefab<Target>("TargetPrefab"), pole = Prefab<Target>("PolePrefab");
        GameObject bigTarget = Prefab<Target>("BigTargetPrefab"), fuel = Prefab<TargetOil>("FuelPrefab");
        pole.GetComponent<Target>().isPole = true;
        bigTarget.GetComponent<Target>().ScoreNumber = 5;
        // This is the only entry put into Engine.resources, so Resources.Load finds this clip
        // under Sounds/bonus and nothing else.
        Engine.resources["Sounds/bonus"] = Clip("bonus");

        // ObjectSaver and GlobalObserver call DontDestroyOnLoad in their Awake, so these objects
        // and their lists carry over into the game scene, which does not build them again.
        ObjectSaver saver = Add<ObjectSaver>("ObjectSaver");
        saver.NeedDisableEffects = true;
        saver.OILPrefab = fuel;
        // The order matters: the choose menu's level number indexes this list, so level 0 spawns
        // the plain target, level 1 the pole and level 2 the big target.
        saver.targetPrefabs.AddRange(new[] { target, pole, bigTarget });
        GlobalObserver observer = Add<GlobalObserver>("GlobalObserver");
        // Each list gets one entry per truck index and enum member. For example, i = 2 gives 60
        // fuel, the Middle price class costing 1000, a truck locked until bought, and a Large
        // reward of 30.
        for (int i = 0; i < 4; i++)
        {
            saver.oilListAtNumericOnTracktors.Add(new OilCounter { maxOil = 40 + 10 * i });
            saver.truckSNDList.Add(new truckSound { idleClip = Clip("idle" + i), gasClip = Clip("gas" + i), hornClip = Clip("horn" + i) });
            // Only truck 0 starts unlocked, since lockedAtStart is i > 0.
            saver.TruckSelectorList.Add(new TruckCall { numerickValue = i, thisCoastLockType = (CoastLockType)i, lockedAtStart = i > 0 });
            observer.randoList.Add(new RANDO { type = (RANDOType)i, Revard = 10 * (i + 1) });
            observer.coastList.Add(new CoastLock { type = (CoastLockType)i, value = 500 * i });
        }
        Add<NativeFeatues>("NativeFeatues");
        Sounds();

        MainMenuControll menu = Add<MainMenuControll>("MainMenu");
        menu._Do = Button("Play");
        menu._More = Button("More");
        menu._PrivPolice = Button("Privacy");
        menu.URL_PrivatePolice = "https://example.com/privacy";
        menu.LoadObject = Obj("Loading", null, false);
        menu.loadingBar = Add<Image>("LoadingBar", menu.LoadObject);
        menu.loadingBar.fillAmount = 0;
        Add<Text>("MoreText", menu._More.gameObject).color = Color.white;
        menu._More.gameObject.AddComponent<switchColorButtonText>();

        MoneyHandler money = Add<MoneyHandler>("Money");
        money.moneyTextCount = Add<Text>("MoneyText", money.gameObject);
        money.addMoneyButton = Button("AddMoney", money.gameObject);

        TracktorsSwitcher picker = Add<TracktorsSwitcher>("TruckPicker");
        picker.HideUI = Obj("HideUI", picker.gameObject);
        picker.left = Button("Left", picker.HideUI);
        picker.right = Button("Right", picker.HideUI);
        picker.unlock = Button("Unlock", picker.HideUI);
        picker.okey = Button("Okey", picker.HideUI);
        // Back hangs on the picker itself rather than on HideUI, so it stays active when HideUI is
        // switched off; the other four buttons and the price text go with HideUI.
        picker.back = Button("Back", picker.gameObject);
        picker.coastTruckText = Add<Text>("Cost", picker.HideUI);
        // The cast holds because every object's transform is a RectTransform in this engine.
        picker.WorldRect = (RectTransform)Obj("WorldRect").transform;
        picker.EndPositionY = -300;
        picker.staticalSP = Sprite("selector_static");
        picker.selectedSP = Sprite("selector_selected");
        picker.imageSelectorList = new List<Image>();
        // Truck i and Selector i are added at the same index, so both lists line up with the
        // numerickValue of each TruckSelectorList entry.
        for (int i = 0; i < 4; i++)
        {
            picker.TrckList.Add(Obj("Truck" + i, picker.WorldRect.gameObject));
            picker.imageSelectorList.Add(Add<Image>("Selector" + i, picker.HideUI));
        }

        LocalizeText title = Add<Text>("Title").gameObject.AddComponent<LocalizeText>();
        title.text_en = "Truck NEWLINE Driver";
        title.text_ru = "Водитель NEWLINE грузовика";
        LocalizeImage flag = Add<Image>("Flag").gameObject.AddComponent<LocalizeImage>();
        flag.engSprite = Sprite("flag_en");
        flag.ruSprite = Sprite("flag_ru");
        Popup();
    }

    public static void Game()
    {
        CarController car = Add<CarController>("Car");
        car.gameObject.tag = "cam";
        // With the RANDO table built in Menu, a Medium car maps to a reward of 20.
        car.thisRANDOType = RANDOType.Medium;
        // ResetPosition records the car's build-time position and rotation when the car is woken
        // after the load.
        car.gameObject.AddComponent<ResetPosition>();
        car.gameObject.AddComponent<AudioSource>().clip = Clip("engine");
        // A plain Collider lets the car be the other object in a touch command against a spawned
        // trigger.
        car.gameObject.AddComponent<Collider>();
        car.LightTruck = Obj("Light", car.gameObject);
        car.actualBody = Obj("Body", car.gameObject);
        GameObject inside = Obj("InsideCamera", car.gameObject);
        inside.AddComponent<Camera>().enabled = false;

        // The start and choose screens begin inactive, so their components get no Awake until they
        // are activated. The game screen, its child menu and the tutor menu begin active.
        GameObject startScreen = Obj("StartScreen", null, false), chooseMenu = Obj("ChooseMenu", null, false);
        GameObject gameScreen = Obj("GameScreen"), gameMenu = Obj("GameMenu", gameScreen), tutorMenu = Obj("TutorMenu");
        tutorMenu.AddComponent<TutorActivation>().Text = Add<Text>("TutorText", tutorMenu);

        GameObject mainCamera = Obj("MainCamera");
        mainCamera.AddComponent<Camera>();
        // Most controllers share the MainCamera object. The order they are added here is the order
        // that GetComponent and Program's Send search them.
        MainController main = mainCamera.AddComponent<MainController>();
        ScreenController screens = mainCamera.AddComponent<ScreenController>();
        screens.startScreen = startScreen;
        screens.chooseMenu = chooseMenu;
        screens.gameScreen = gameScreen;
        screens.gameMenu = gameMenu;
        screens.tutorMenu = tutorMenu;
        main.cameraFollow = mainCamera.AddComponent<CameraFolowTarger>();
        main.cameraFollow.target = car.transform;
        main.targeting = mainCamera.AddComponent<ScanTarget>();
        main.targeting.ActualCount = Add<Text>("ActualCount", gameScreen);
        Add<Text>("Counter", gameScreen).gameObject.AddComponent<TexttargetCount>();
        main.cameraIn = inside;
        main.needLightTruck = true;
        main.filledImage = Add<Image>("FuelGauge", gameScreen);
        main.iconSteer = Obj("Arrows", gameScreen);
        main.iconWheel = Add<Wheel>("Wheel", gameScreen).gameObject;
        main.iconWheel.AddComponent<Image>();
        main.iconWheel.transform.position = new Vector3(100, 100, 0);
        main.buttonWhellType = Add<Image>("DriveType", gameScreen);
        main.buttonWhellType.gameObject.AddComponent<Button>().onClick.AddListener(main.AddType);
        main.wheelOnSprite = Sprite("wheel_on");
        main.wheelOffSprite = Sprite("wheel_off");
        main.accOnSprite = Sprite("acc_on");
        main.accOffSprite = Sprite("acc_off");
        main.arrowOnSprite = Sprite("arrow_on");
        main.arrowOffSprite = Sprite("arrow_off");

        Button("StartButton", startScreen, screens.StartGame);
        Button("MoreGames", startScreen, screens.More);
        ChoosemenuHandler chooser = chooseMenu.AddComponent<ChoosemenuHandler>();
        // Three levels whose numbers match the indices of targetPrefabs; only level 2 starts with
        // Islock and CheckForReinstal set.
        for (int i = 0; i < 3; i++)
        {
            Toogle level = Add<Toogle>("Level" + i, chooseMenu);
            level.number = i;
            level.Islock = i == 2;
            level.CheckForReinstal = i == 2;
            level.LockImage = Obj("Lock" + i, level.gameObject);
            level.Selectimage = Obj("Selected" + i, level.gameObject, false);
            chooser.toogles.Add(level);
        }
        Button("PlayButton", chooseMenu, main.StartGame);
        Button("BackButton", gameMenu, main.Back);
        Button("Horn", gameScreen, main.beepButton);
        Button("Engine", gameScreen, main.CheckEnngine);
        Button("Lever", gameScreen, main.CheckLever);
        Button("ChangeCam", gameScreen, main.ChangeCam);

        // Its Awake takes this object's position as the first spawn zone for both targets and
        // fuel.
        Add<GenerateRessources>("Generator");
        PoolObj pool = Add<PoolObj>("Pool");
        pool.template = Engine.Asset("SkidPrefab");
        pool.size = 5;
        Add<DemoFPSCounter>("FPS");
        GameObject effects = Obj("Effects");
        effects.AddComponent<AmplifyColorEffect>();
        effects.AddComponent<AmplifyBloom.AmplifyBloomEffect>();
        effects.AddComponent<DisablePostEffects>();
        Sounds();
        Popup();
    }

    /// <summary>
    /// Each sound is an AudioSource on an object named like the sound.
    /// </summary>
    static void Sounds()
    {
        foreach (string sound in new[] { "click", "coin_add", "item", "fuel" })
            Add<AudioSource>(sound).clip = Clip(sound);
    }

    static void Popup()
    {
        popup p = Add<popup>("Popup");
        // Every panel starts inactive, and only the close button sits outside them. noMoneyMessage
        // is inside addMoneyPanel, so it shows only with that panel.
        p.addMoneyPanel = Obj("AddMoneyPanel", p.gameObject, false);
        p.noMoneyMessage = Obj("NoMoneyMessage", p.addMoneyPanel);
        p.fuelPanel = Obj("FuelPanel", p.gameObject, false);
        p.lockedPanel = Obj("LockedPanel", p.gameObject, false);
        p.lockedText = Add<Text>("LockedText", p.lockedPanel);
        p.buyPanel = Obj("BuyPanel", p.gameObject, false);
        p.priceText = Add<Text>("Price", p.buyPanel);
        p.buyButton = Button("Buy", p.buyPanel);
        p.closeButton = Button("Close", p.gameObject);
    }

    /// <summary>
    /// The parent is set before SetActive so activeInHierarchy is judged under the right parent.
    /// During a scene build, SetActive sends nothing.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
            g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static Button Button(string name, GameObject parent = null, Action onClick = null)
    {
        Button button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Assets are in Engine.objects but get no Awake or updates until Instantiate copies them. The
    /// trigger Collider is copied along, so spawned targets and fuel take touch commands.
    /// </summary>
    static GameObject Prefab<T>(string name) where T : Component, new()
    {
        GameObject prefab = Engine.Asset(name);
        prefab.AddComponent<T>();
        prefab.AddComponent<Collider>().isTrigger = true;
        return prefab;
    }

    static Sprite Sprite(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
