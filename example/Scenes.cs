using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Builds in code the two scenes that the game loads by index: 0 the menu, 1 the game.
// Engine scenes are not written; art is a blank placeholder (named sprites and materials).
public static class Scenes
{
    public const int Bridges = 3;

    public static void Register()
    {
        Host.Scenes[0] = Menu;
        Host.Scenes[1] = Game;
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Transform Point(string name, float x, float y, float z)
    {
        Transform point = Make(name, null).transform;
        point.position = new Vector3(x, y, z);
        return point;
    }

    static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

    static void Menu()
    {
        Transform canvas = Make("Canvas", null).transform;
        MenuManager menu = Add<MenuManager>("Menu");
        menu.MoneyPanel = Make("MoneyPanel", canvas);
        menu.MoneyText = Add<Text>("MoneyText", menu.MoneyPanel.transform);

        Transform shop = Make("Shop", canvas).transform;
        menu.Bars = new Image[2];
        menu.ButtonBuyUpgrades = new GameObject[2];
        menu.UpgradeCostIcon = new GameObject[2];
        menu.UpgradeCostText = new Text[2];
        for (int i = 0; i < 2; i++)
        {
            menu.Bars[i] = Add<Image>("Bar" + i, shop);
            menu.ButtonBuyUpgrades[i] = Make("BuyUpgrade" + i, shop);
            menu.UpgradeCostIcon[i] = Make("CostIcon" + i, shop);
            menu.UpgradeCostText[i] = Add<Text>("CostText" + i, shop);
        }

        menu.MapPanel = Make("MapPanel", canvas);
        Sprite[] statusSprites = Sprites("CanBuy", "CantBuy", "Chosen", "Available");
        menu.medalSprites = Sprites("Medal1", "Medal2", "Medal3", "Medal4");
        menu.bridgeSprites = new BridgeSprites[Bridges];
        menu.BridgeMedals = new Image[Bridges];
        menu.medals = new MenuManager.Medals[Bridges];
        menu.LevelPanels = new GameObject[Bridges];
        for (int b = 0; b < Bridges; b++)
        {
            menu.bridgeSprites[b] = Make("Bridge" + b, menu.MapPanel.transform, typeof(Image), typeof(BridgeSprites)).GetComponent<BridgeSprites>();
            menu.bridgeSprites[b].StatusSprites = statusSprites;
            menu.BridgeMedals[b] = Add<Image>("BridgeMedal" + b, menu.MapPanel.transform);
            menu.medals[b] = new MenuManager.Medals { MedalsInMission = new int[3] };
            menu.LevelPanels[b] = Hidden(Make("LevelPanel" + b, canvas));
        }
        menu.windowLoading = Hidden(Make("LoadingWindow", canvas));

        NoMoneyWindow window = Make("NoMoneyWindow", canvas, typeof(NoMoneyWindow), typeof(Animation)).GetComponent<NoMoneyWindow>();
        window.panel = Hidden(Make("NoMoneyPanel", window.transform));
        window.priceText = Add<Text>("PriceText", window.panel.transform);

        Make("BootLoader", null, typeof(BootLoader));
        Make("CheatPanel", canvas, typeof(CheatHub));
        MusicManager music = Add<MusicManager>("Music");
        music.MusicSources = new[] { Hidden(Make("Music0", music.transform)), Hidden(Make("Music1", music.transform)) };
        // A prefab waits under an inactive holder, as an asset would.
        Add<initiate>("Spawner").prefab = new[] { Make("Prefab", Hidden(Make("Prefabs", null)).transform) };
    }

    static void Game()
    {
        Transform canvas = Make("Canvas", null).transform;
        GameManager game = Add<GameManager>("Game");
        game.ConstructingReward = 200;
        game.CommonGUI = Make("CommonGUI", canvas);
        game.moneyText = Add<Text>("MoneyText", game.CommonGUI.transform);
        game.TruckGUI = Make("TruckGUI", canvas);
        game.TruckArrowGUI = Make("TruckArrowGUI", canvas);
        game.CraneGUI = Make("CraneGUI", canvas);
        game.WinPanel = Hidden(Make("WinPanel", canvas));
        game.moneyTextReward = Add<Text>("RewardText", game.WinPanel.transform);
        game.moneyTextTotal = Add<Text>("TotalText", game.WinPanel.transform);
        game.Medals = Enumerable.Range(1, 4).Select(i => Hidden(Make("Medal" + i, game.WinPanel.transform))).ToArray();
        game.CameraFinal = Hidden(Make("CameraFinal", null, typeof(Camera)));
        FlyingText flying = Make("FlyingReward", canvas, typeof(RectTransform), typeof(Text), typeof(FlyingText)).GetComponent<FlyingText>();
        flying.myRect = (RectTransform)flying.transform;
        flying.PosTo = new Vector2(0, 100);
        game.FlyingTextCraneReward = Hidden(flying.gameObject);
        Make("CheatPanel", canvas, typeof(CheatHub));

        GameObject terrain = Make("Terrain", null, typeof(Collider));
        terrain.tag = "Terrain";
        terrain.layer = 8;
        terrain.transform.position = new Vector3(0, -0.5f, 0);
        terrain.GetComponent<Collider>().size = new Vector3(2000, 1, 2000);

        GameObject truck = Make("Truck", null, typeof(Rigidbody), typeof(Collider), typeof(Renderer), typeof(ColorizeVehicle));
        truck.GetComponent<Renderer>().sharedMaterials = new[] { new Material { name = "Paint" }, new Material { name = "Glass" } };
        truck.GetComponent<ColorizeVehicle>().AvailableMaterials = new[] { new Material { name = "Red" }, new Material { name = "Blue" }, new Material { name = "Yellow" } };
        RCCCarCamera carCamera = Add<RCCCarCamera>("CarCamera", truck.transform);
        carCamera.playerCar = truck.transform;

        GameObject spaceCrane = Hidden(Make("SpaceCrane", null, typeof(Rigidbody), typeof(Collider), typeof(SpaceCraneAnimationControl)));
        SpaceCraneAnimationControl looks = spaceCrane.GetComponent<SpaceCraneAnimationControl>();
        looks.LegsAnimator = Add<Animator>("Legs", spaceCrane.transform);
        looks.StrelaAnimation = Add<Animation>("Strela", spaceCrane.transform);
        SpaceCraneWheelsTextureAnimationControl wheel = Make("Wheel", spaceCrane.transform, typeof(Renderer), typeof(SpaceCraneWheelsTextureAnimationControl)).GetComponent<SpaceCraneWheelsTextureAnimationControl>();
        wheel.WheelRenderer = wheel.GetComponent<Renderer>();
        wheel.WheelRenderer.sharedMaterials = new[] { new Material { name = "Tyre" } };
        wheel.MyWheel = wheel.transform;

        GameObject targetPointer = Hidden(Make("TargetPointer", null, typeof(DrivingMissionTargetPointer)));
        CanvasMap map = Make("Minimap", game.TruckGUI.transform, typeof(RectTransform), typeof(CanvasMap)).GetComponent<CanvasMap>();
        map.Map = (RectTransform)map.transform;
        map.Map.sizeDelta = new Vector2(200, 200);
        map.GreenFlagPoint = (RectTransform)Make("TruckMarker", map.transform, typeof(RectTransform)).transform;
        map.RedFlagPoint = (RectTransform)Make("TargetMarker", map.transform, typeof(RectTransform)).transform;
        map.kx = map.ky = 0.5f;
        map.dx = map.dy = 100;
        map.RedFlag = targetPointer;
        PointToTarget arrow = Add<PointToTarget>("Arrow", game.TruckArrowGUI.transform);
        arrow.target = targetPointer.transform;
        arrow.Truck = truck.transform;

        TowerCraneControls crane = Add<TowerCraneControls>("Crane");
        crane.Hook = Make("Hook", crane.transform, typeof(Collider), typeof(SetHookPointer)).transform;
        crane.Hook.position = new Vector3(0, 20, 10);
        crane.HookGrabPoint = Make("GrabPoint", crane.Hook).transform;
        SetHookPointer hookPointer = crane.Hook.GetComponent<SetHookPointer>();
        hookPointer.HookPointer = Make("HookPointer", crane.transform);
        hookPointer.TerrainOnly = 1 << terrain.layer;
        MoveArrowToHook hookArrow = Add<MoveArrowToHook>("HookArrow", crane.transform);
        hookArrow.transform.position = crane.Hook.position;
        hookArrow.MoveHere = crane.Hook;
        LookAtHook craneCamera = Make("CraneCamera", crane.transform, typeof(Camera), typeof(LookAtHook)).GetComponent<LookAtHook>();
        craneCamera.transform.position = new Vector3(-20, 30, -20);
        craneCamera.target = crane.Hook.gameObject;
        craneCamera.offset = new Vector3(0, -2, 0);
        Add<LookAter>("Spotlight", crane.transform).Target = crane.Hook;

        ConstructionManager construction = Add<ConstructionManager>("Construction");
        construction.redMaterial = new Material { name = "Red" };
        construction.PiecePointer = Hidden(Make("PiecePointer", null)).transform;

        MissionManager missions = Add<MissionManager>("Missions");
        missions.Truck = truck;
        missions.Crane = crane.gameObject;
        missions.RccCarCamera = carCamera;
        missions.pointToTarget = arrow;
        missions.TargetPointer = targetPointer;
        missions.bridges = new MissionManager.Bridges[Bridges];
        missions.constructedBridges = new MissionManager.ConstructedBridges[Bridges];
        for (int b = 0; b < Bridges; b++)
        {
            float x = 300 * b;
            Mission[] mission = new Mission[3];
            for (int m = 0; m < 3; m++)
            {
                mission[m] = Add<Mission>("Bridge" + b + "Mission" + m);
                mission[m].activateTheseObjects = new[] { Hidden(Make("Props" + b + m, null)) };
                mission[m].MissionInfoText = Hidden(Add<Text>("Info" + b + m, canvas).gameObject);
            }
            for (int m = 0; m < 2; m++)
                mission[m].drivingMission = new Mission.DrivingMission
                {
                    StartPoints = new[] { Point("Start" + b + m + "a", x, 0, 0), Point("Start" + b + m + "b", x + 10, 0, 0) },
                    FinishPoint = Point("Finish" + b + m, x, 0, 60),
                };
            mission[0].drivingMission.Cargo = Hidden(Make("Cargo" + b, truck.transform));
            mission[1].drivingMission.CustomVehicle = spaceCrane;
            mission[2].missionType = Mission.MissionType.construction;
            mission[2].constructionMission = new Mission.ConstructionMission
            {
                CraneSpawnPoint = Point("CraneSpawn" + b, x, 0, 100),
                PartsSpawnPoint = Point("PartsSpawn" + b, x + 15, 0, 100),
                BridgeParts = new[] { Part("Part" + b + "0", x - 3), Part("Part" + b + "1", x + 3) },
                PieceMultiplier = 2,
            };
            missions.bridges[b] = new MissionManager.Bridges { name = "Bridge" + b, mission = mission };
            missions.constructedBridges[b] = new MissionManager.ConstructedBridges
            {
                name = "Bridge" + b,
                Pieces = new[] { Hidden(Make("Built" + b + "0", null)), Hidden(Make("Built" + b + "1", null)) },
            };
        }
    }

    // A bridge part in its place, 6 wide, waiting for its construction mission.
    static GameObject Part(string name, float x)
    {
        GameObject part = Hidden(Make(name, null, typeof(Renderer), typeof(Collider), typeof(ConstructionPiece)));
        part.transform.position = new Vector3(x, 6, 120);
        part.GetComponent<Renderer>().size = part.GetComponent<Collider>().size = new Vector3(6, 1, 4);
        part.GetComponent<Renderer>().sharedMaterials = new[] { new Material { name = "Concrete" } };
        part.GetComponent<ConstructionPiece>().enabled = false;
        return part;
    }
}
