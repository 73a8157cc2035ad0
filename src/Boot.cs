using System;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using VacuumShaders.CurvedWorld.Demo;

/// <summary>
/// The start. Builds in code what the scenes and prefabs hold, with blank placeholder art, loads
/// them into the engine and hands over to the console front end. The game first runs the level
/// tool so that the map pieces are saved as prefabs for CreateMap.
/// </summary>
public static class Boot
{
    static SoundMnanger buttonSound;

    static Boot()
    {
        SceneManager.scenes["game"] = BuildGame;
        SceneManager.scenes["maptool"] = BuildMapTool;
        SceneManager.scenes["runner"] = BuildRunner;
    }

    static void Main(string[] args)
    {
        if (args.Length == 0 || args[0] == "game")
        {
            Launch();
        }
        else
        {
            SceneManager.LoadScene(args[0]);
        }
        ConsoleHost.Run(Console.In);
    }

    public static void Launch()
    {
        SceneManager.LoadScene("maptool");
        MapTool mapTool = GameObject.Find("MapTool").GetComponent<MapTool>();
        do
        {
            Engine.Frame();
        }
        while (Engine.Busy(mapTool));
        mapTool.CreatePrefab();
        SceneManager.LoadScene("game");
    }

    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        GameObject made = new GameObject(name, types);
        made.transform.SetParent(parent, false);
        return made;
    }

    static GameObject Make(string name, Transform parent, Vector3 position, params Type[] types)
    {
        GameObject made = Make(name, parent, types);
        made.transform.localPosition = position;
        return made;
    }

    /// <summary>Sets serialized fields by name, as the scene file would.</summary>
    static T Set<T>(T target, params object[] namesAndValues)
    {
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, namesAndValues[i + 1]);
        }
        return target;
    }

    static GameObject Prefab(GameObject root)
    {
        return PrefabUtility.SaveAsPrefabAsset(root, "Assets/Prefabs/" + root.name + ".prefab");
    }

    static GameObject Hidden(GameObject made)
    {
        made.SetActive(false);
        return made;
    }

    static Animation Animated(Transform parent, string[] names, float[] lengths, bool[] loops)
    {
        Animation ani = Make(parent.name + "Model", parent).AddComponent<Animation>();
        for (int i = 0; i < names.Length; i++)
        {
            ani.AddClip(new AnimationClip { name = names[i], length = lengths[i], isLooping = loops[i] }, names[i]);
        }
        return ani;
    }

    static GameObject Ui(string name, GameObject parent, params Type[] types)
    {
        Type[] all = new Type[types.Length + 1];
        all[0] = typeof(RectTransform);
        types.CopyTo(all, 1);
        return Make(name, parent == null ? null : parent.transform, all);
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(buttonSound.PlayBtnSe);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static void BuildGame()
    {
        GameManager gameManager = Make("GameManager", null).AddComponent<GameManager>();
        SoundMnanger sound = buttonSound = Make("Sound", null).AddComponent<SoundMnanger>();
        foreach (string source in new[] { "bgm", "btnSe", "effecthit", "effectjump", "speedupsfx", "dogCreateSe", "clear_30" })
        {
            AudioSource audio = Make(source, sound.transform).AddComponent<AudioSource>();
            audio.clip = new AudioClip { name = source, length = source == "bgm" ? 60 : 0.5f };
            Set(sound, source, audio);
        }
        AdsManager ads = Make("Ads", null).AddComponent<AdsManager>();
        Set(ads, "banner_android_ID", "banner-unit", "reward_android_ID", "reward-unit", "native_android_ID", "interstitial-unit");
        Make("FireBase", null, typeof(FireBaseInit));
        CurvedWorld_Controller world = Make("CurvedWorld", null).AddComponent<CurvedWorld_Controller>();
        CameraTracking tracking = Make("Main Camera", null, typeof(Camera)).AddComponent<CameraTracking>();
        Make("posCamera", null, new Vector3(0, 3, -10), typeof(Camera));

        CreateMap createMap = Make("CreateMap", null).AddComponent<CreateMap>();
        GameObject endMap = Make("EndMap", null, typeof(StageClearTrigger), typeof(BoxCollider));
        Set(endMap.GetComponent<StageClearTrigger>(), "gameManager", gameManager);
        BoxCollider goal = endMap.GetComponent<BoxCollider>();
        goal.isTrigger = true;
        goal.center = new Vector3(0, -1.5f, 0);
        goal.size = new Vector3(6, 3, 1);
        GameObject baseMap = Make("BaseMap", null);
        Set(createMap, "gameManager", gameManager, "easyMapLength", 5, "normalMapLength", 12, "hardMapLength", 3,
            "baseMap", baseMap, "mapP", Make("MapParent", null).transform, "endMap", endMap);

        GameObject babies = Make("Babies", endMap.transform, new Vector3(0, -2, 2));
        GameObject[] babyCorgi = new GameObject[10];
        for (int i = 0; i < babyCorgi.Length; i++)
        {
            babyCorgi[i] = Hidden(Make("Baby" + (i + 1), babies.transform, typeof(BabyState)));
            Set(babyCorgi[i].GetComponent<BabyState>(), "gameManager", gameManager);
            Animated(babyCorgi[i].transform,
                new[] { "Little_charms_00", "Little_charms_01", "Little_charms_02", "Run_00_cycle", "Little_eat_cycle", "Little_eat_00" },
                new[] { 2f, 2f, 2f, 0.8f, 1f, 1f }, new[] { true, true, true, true, true, true });
        }
        GameObject[] meatType = new GameObject[4];
        for (int i = 0; i < meatType.Length; i++)
        {
            meatType[i] = Make("MeatType" + (i + 1), endMap.transform);
        }

        GameObject dog = Make("Corgi", null, typeof(Rigidbody), typeof(BoxCollider), typeof(Player2));
        dog.tag = "Player";
        dog.GetComponent<BoxCollider>().size = new Vector3(0.6f, 1, 0.6f);
        Animated(dog.transform, new[] { "jump", "Run_00_cycle", "Die_00", "Idle_00" }, new[] { 1f, 0.8f, 1.2f, 1f }, new[] { false, true, false, true });
        Set(dog.GetComponent<Player2>(), "meat", Make("Meat", dog.transform));

        GameObject canvas = Ui("Canvas", null, typeof(UIManager));
        UIManager ui = canvas.GetComponent<UIManager>();
        GameObject touchArea = Btn("TouchArea", canvas, ui.StartGame).gameObject;
        GameObject title = Ui("Title", canvas);
        Set(Label("TouchToStart", title, "Touch to start").gameObject.AddComponent<FadeObject>(), "timer", 1f);
        Btn("StageMenuButton", title, ui.StageMenu);
        Button soundBtn = Btn("SoundButton", title, ui.SetSoundMute);
        Btn("StoreButton", title, ui.OpenStore);
        Text stageText = Label("StageText", canvas, "");
        GameObject playUI = Hidden(Ui("PlayUI", canvas));
        GameObject pauseBut = Btn("PauseButton", playUI, ui.Pause).gameObject;
        GameObject dogUI = Hidden(Ui("DogUI", canvas, typeof(Image), typeof(ShowGoalDistance)));
        Set(dogUI.GetComponent<ShowGoalDistance>(), "dog", Ui("DogIcon", dogUI, typeof(Image)).GetComponent<Image>(), "createMap", createMap);
        GameObject hand = Hidden(Ui("Hand", playUI, typeof(HandMove)));
        Set(hand.GetComponent<HandMove>(), "hand", Ui("HandImage", hand, typeof(Image)).GetComponent<Image>());

        GameObject pauseMenu = Hidden(Ui("PauseMenu", canvas));
        Btn("ResumeButton", pauseMenu, ui.ClosePause);
        Btn("PauseHomeButton", pauseMenu, ui.Home);
        Btn("PauseSoundButton", pauseMenu, ui.SetSoundMute);
        Slider slider = Ui("SensitivitySlider", pauseMenu, typeof(Slider)).GetComponent<Slider>();
        slider.onValueChanged.AddListener(value => ui.SetSensitivity());

        GameObject stageMenu = Hidden(Ui("StageMenu", canvas, typeof(StageSelect)));
        Button[] stageButtons = new Button[30];
        for (int i = 0; i < stageButtons.Length; i++)
        {
            stageButtons[i] = Btn("Stage" + (i + 1), stageMenu, null);
            stageButtons[i].image.sprite = Blank("stage_open");
        }
        Btn("CloseStageMenu", stageMenu, ui.CloseStageMenu);
        Set(stageMenu.GetComponent<StageSelect>(), "uIManager", ui, "bttn", stageButtons,
            "btnSprites", new[] { Blank("stage_open"), Blank("stage_locked"), Blank("stage30_open"), Blank("stage30_locked") });

        GameObject[] buttonSet = new GameObject[4];
        buttonSet[0] = Hidden(Ui("ClearPanel", canvas));
        Button nextStageBut = Btn("NextStageButton", buttonSet[0], ui.NextStage);
        Btn("ClearHomeButton", buttonSet[0], ui.Home);
        buttonSet[1] = Hidden(Ui("ContinuePanel", canvas, typeof(ContinueTimer)));
        buttonSet[2] = Hidden(Ui("RetryPanel", canvas));
        Set(buttonSet[1].GetComponent<ContinueTimer>(), "timer", 3f, "nextSetObj", buttonSet[2],
            "image", Ui("ContinueFill", buttonSet[1], typeof(Image)).GetComponent<Image>(), "text", Label("ContinueCount", buttonSet[1], ""));
        Button countinueBut = Btn("ContinueButton", buttonSet[1], ads.ShowReward);
        Btn("SkipButton", buttonSet[1], ui.CancelAD);
        Button resetBut = Btn("RetryButton", buttonSet[2], ui.ReSetStage);
        Btn("RetryHomeButton", buttonSet[2], ui.Home);
        buttonSet[3] = Hidden(Ui("AllClearPanel", canvas));
        Btn("AllClearHomeButton", buttonSet[3], ui.Home);
        Text testText = Label("TestText", canvas, "");
        Fade fade = Ui("Fade", canvas, typeof(FadeImage), typeof(Fade)).GetComponent<Fade>();

        Set(ui, "gameManager", gameManager, "soundMnanger", sound, "titleMenuGameobject", title, "stageMenuGameobject", stageMenu,
            "fade", fade, "screenTouchObject", touchArea, "playUI", playUI, "dogUI", dogUI, "handObj", hand, "pauseMenu", pauseMenu,
            "pauseBut", pauseBut, "soundBtn", soundBtn, "soundImage", soundBtn.image, "resetBut", resetBut, "countinueBut", countinueBut,
            "nextStageBut", nextStageBut, "buttonSet", buttonSet, "soundSprite", new[] { Blank("sound_on"), Blank("sound_off") },
            "slider", slider, "testText", testText, "stageText", stageText);
        Set(gameManager, "uIManager", ui, "adsManager", ads, "soundMnanger", sound, "world_Controller", world,
            "playerOrigin", Prefab(dog), "babyCorgi", babyCorgi, "createMap", createMap, "cameraTracking", tracking,
            "goalDistance", dogUI.GetComponent<ShowGoalDistance>(), "babyMeat", Make("BabyMeat", null), "meatType", meatType,
            "end_Star", Make("EndStar", endMap.transform), "currentMap", baseMap, "babyAniTime", 1.6f);
        Set(ads, "uIManager", ui);
    }

    static GameObject Piece(string name, Vector3 size)
    {
        GameObject piece = Make(name, null, typeof(BoxCollider));
        piece.GetComponent<BoxCollider>().size = size;
        return Prefab(piece);
    }

    static GameObject Rock(string name)
    {
        GameObject rock = Make(name, null, typeof(BoxCollider));
        rock.GetComponent<BoxCollider>().size = new Vector3(0.8f, 1, 0.8f);
        Make("Model", rock.transform);
        return Prefab(rock);
    }

    static void BuildMapTool()
    {
        GameObject quad = Make("Quad", null, typeof(MapElement));
        GameObject obstacles = Make("Obstacles", quad.transform, new Vector3(-2.5f, 0, 0));
        BoxCollider trigger = Make("NextTrigger", obstacles.transform, new Vector3(2.5f, 0.5f, 0.5f), typeof(BoxCollider), typeof(MoveTrigger2)).GetComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(6, 3, 1);
        Set(Make("MapTool", null).AddComponent<MapTool>(), "baseQuad", Prefab(quad),
            "baseRock1", Rock("Rock1"), "baseRock2", Rock("Rock2"), "baseRock3", Rock("Rock3"),
            "baseWoodH3", Piece("WoodH3", new Vector3(3, 0.5f, 0.5f)), "baseWoodH4", Piece("WoodH4", new Vector3(4, 0.5f, 0.5f)),
            "baseWoodV3", Piece("WoodV3", new Vector3(0.5f, 0.5f, 3)), "baseWoodV4", Piece("WoodV4", new Vector3(0.5f, 0.5f, 4)),
            "baseJump", Prefab(Make("JumpPad", null)), "moveRockStart", Piece("move_rock", new Vector3(0.8f, 0.8f, 0.8f)),
            "moveRockEnd", Piece("RockEnd", new Vector3(0.5f, 0.5f, 0.5f)));
        Make("Player", null, typeof(Rigidbody)).GetComponent<Rigidbody>().useGravity = false;
    }

    static void BuildRunner()
    {
        Make("CurvedWorld", null).AddComponent<CurvedWorld_Controller>()._V_CW_Bend_Y = 2;
        Make("SceneManager", null, typeof(Runner_SceneManager));
        for (int i = 1; i <= 3; i++)
        {
            Make("Car" + i, null, typeof(Rigidbody), typeof(Runner_Car));
        }
        for (int i = 1; i <= 2; i++)
        {
            Make("Chunk" + i, null, new Vector3(0, 0, 50 * i), typeof(Runner_Chunk));
        }
        Follow follow = Make("Follower", Make("Mover", null, new Vector3(0, 0, 40)).transform).AddComponent<Follow>();
        follow.followX = follow.followY = follow.followZ = true;
        Make("Camera", null, typeof(Camera), typeof(CameraPan));
        Map map = Make("Map", null).AddComponent<Map>();
        for (int i = 0; i < map.map.Length; i++)
        {
            map.map[i] = Make("Piece" + i, map.transform);
        }
        GameObject merged = Make("temp", null, typeof(temp));
        Mesh tile = new Mesh { vertices = new[] { new Vector3(-0.5f, 0, -0.5f), new Vector3(0.5f, 0, -0.5f), new Vector3(-0.5f, 0, 0.5f), new Vector3(0.5f, 0, 0.5f) } };
        for (int i = 0; i < 70; i++)
        {
            Make("Tile" + i, merged.transform, typeof(MeshFilter)).GetComponent<MeshFilter>().sharedMesh = tile;
        }
    }
}
