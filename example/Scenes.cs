// The two scenes, built in code as the engine's scene files would hold them: objects, components,
// public fields and the named children the scripts look up. Art and sounds are blank placeholders.
using System.Collections.Generic;
using MelsaVex.VRSystem;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Each public method builds one scene into the live engine, and Host registers Loader as scene 0
/// and Map as 1. The builders add components, set their public fields and create the children
/// looked up by name, all under root objects that stay inactive until Finish.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Roots made by Obj during the current build; Finish activates them in creation order and
    /// empties the list, so each scene starts with none.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    // A scene object: roots stay inactive until the whole scene is built, as a scene file loads.
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // The parent goes on before the position, so x, y and z are local to it; a root's are
        // world coordinates.
        if (parent) go.transform.parent = parent;
        else { go.SetActive(false); roots.Add(go); }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Ui(string name, Transform parent, float x = 0, float y = 0, float size = 100)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(size, size);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Picture(string name, Transform parent, bool fading = false, float x = 0, float y = 0, float size = 100)
    {
        GameObject go = Ui(name, parent, x, y, size);
        // The sprite takes the object's name; fading pictures also get a GuiImage.
        go.AddComponent<Image>().sprite = Art(name);
        if (fading) go.AddComponent<GuiImage>();
        return go;
    }

    static T Label<T>(string name, Transform parent) where T : Component
    {
        GameObject go = Ui(name, parent);
        // The Text goes on before T, so a T that reads its Text in Awake, as GuiScore does, finds
        // it.
        go.AddComponent<Text>();
        return go.AddComponent<T>();
    }

    static Sprite Art(string name)
    {
        Sprite s = new Sprite();
        s.name = name;
        return s;
    }

    static AudioClip Sound(string name)
    {
        return new AudioClip(name, 1f);
    }

    static AudioSource Speaker(GameObject go, string clip)
    {
        AudioSource a = go.AddComponent<AudioSource>();
        a.clip = Sound(clip);
        return a;
    }

    static void Finish()
    {
        // A component added under an inactive root gets its Awake only now, so the builder's field
        // values and named children are in place first. Objects from EngineHost.NewPrefab are not
        // in this list and are not activated here.
        foreach (GameObject go in roots) go.SetActive(true);
        roots.Clear();
    }

    public static void Loader()
    {
        Transform loader = Obj("SystemLoader").transform;
        loader.gameObject.AddComponent<SystemLoader>();
        Picture("TapToStartBackGround", loader, true);
        Label<GuiScore>("TapToStartText", loader);
        Picture("LoadingBackGround", loader, true);
        Picture("CompanyBackGround", loader, true);
        Label<GuiScore>("VersionText", loader);
        Finish();
    }

    // A human as the map holds it: body, collider, agent, head look, voice and the rig the scripts look up.
    static HumanType Human(GameObject go, SystemEnums.cHumanType type)
    {
        go.AddComponent<Rigidbody>();
        BoxCollider body = go.AddComponent<BoxCollider>();
        // Centre 1 m up and 2 m tall: the box spans y 0 to 2, standing on the object's origin, 0.8
        // m wide and deep.
        body.center = new Vector3(0, 1, 0);
        body.size = new Vector3(0.8f, 2f, 0.8f);
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<ViewController>();
        Speaker(go, go.name + "Hurt");
        Transform model = Obj("Model", go.transform).transform;
        model.gameObject.AddComponent<Animator>();
        Obj("Spine", model, 0, 1.2f, 0);
        // The hands sit 0.25 m either side of centre, 1.2 m up and 1 m ahead, at Spine's height.
        Obj("mixamorig:LeftHand", model, -0.25f, 1.2f, 1f);
        Obj("mixamorig:RightHand", model, 0.25f, 1.2f, 1f);
        Obj("f01", model, 0, 1, 0).AddComponent<Renderer>();
        Obj("Weapons", go.transform, 0.3f, 1.4f, 0.3f);
        // These three focus points carry the names ActorTypeExpanded's Awake fetches;
        // MainFocusShooting sits 0.4 m to the right.
        Obj("MainFocus", go.transform, 0, 1.6f, 0);
        Obj("MainFocusNormal", go.transform, 0, 1.6f, 0);
        Obj("MainFocusShooting", go.transform, 0.4f, 1.6f, 0);
        // Added after every child, so the named children exist whenever its Awake runs, also on
        // the Slender prefab, which is not a root.
        HumanType h = go.AddComponent<HumanType>();
        h.humanType = type;
        h.cameraPositionOffset = new Vector3(0, 0.2f, 0);
        h.cameraLookAtOffset = new Vector3(0, 0.1f, 0);
        return h;
    }

    static CarType Car(GameObject go)
    {
        BoxCollider body = go.AddComponent<BoxCollider>();
        body.center = new Vector3(0, 0.8f, 0);
        // Spans y 0 to 1.6 and 4 m along z, the forward axis CarType drives along.
        body.size = new Vector3(2f, 1.6f, 4f);
        go.AddComponent<Renderer>();
        Obj("MainFocus", go.transform, 0, 1, 0);
        Obj("MainFocusNormal", go.transform, 0, 1, 0);
        Obj("MainFocusShooting", go.transform, 0, 1, 0);
        CarType car = go.AddComponent<CarType>();
        car.controllableType = SystemEnums.cControllableType.landDrivable;
        car.cameraFOV = 60;
        return car;
    }

    static WeaponType Weapon(Transform container, string name, SystemEnums.cWeaponStyle style, int projectiles, float dispersion, float between, float damage, int price)
    {
        GameObject go = Obj(name, container);
        Speaker(go, name + "Shot");
        // Each weapon is a child of the container, with its shot sound and a ShootOrigin half a
        // metre ahead.
        Obj("ShootOrigin", go.transform, 0, 0, 0.5f);
        WeaponType w = go.AddComponent<WeaponType>();
        w.weaponStyle = style;
        w.numberOfProjectilesPerShoot = projectiles;
        w.dispersionFactor = dispersion;
        w.timeBetweenShoots = between;
        w.projectileDamage = damage;
        w.buyPrice = price;
        return w;
    }

    public static void Map()
    {
        // Gui
        Transform gui = Ui("GuiHandler", null, 0, 0, 1024).transform;
        Transform buttons = Ui("InputButtons", gui).transform;
        Ui("CarVehicleButtons", buttons);
        Transform actorButtons = Ui("ActorControlButtons", buttons).transform;
        Picture("ShootOrStrikeButton", actorButtons);
        Ui("EnterItemShopButton", actorButtons);
        Ui("EnterWeaponSelector", actorButtons);
        Ui("EnterOrExitVehicleButton", buttons);
        Ui("Crosshair", gui);
        Ui("DownLayer", gui);
        Ui("UpLayer", gui);
        Picture("Joystick", gui);
        Ui("MoneyScore", gui).AddComponent<Text>();
        Picture("HitReceiveBackGround", gui, true);
        Picture("DeadBackGround", gui, true);
        // VRGui is built first, as the parent; the button sits at (966, 900) inside it.
        Ui("ContinueButtonFromVR", Ui("VRGui", gui).transform, 966, 900, 100).AddComponent<VRButton>();
        Transform loading = Ui("VR_Loading", gui).transform;
        foreach (string t in new[] { "VR_LoadingBarPercentajeLeft", "VR_LoadingBarPercentajeRight", "VR_LoadingBarTextLeft", "VR_LoadingBarTextRight" })
            Ui(t, loading).AddComponent<Text>();
        Ui("VR_Crosshair", gui);
        Ui("VR_Cursor_Left", Ui("VR_Cursor", gui).transform, 0, 0, 10);
        // GuiHandler goes on before LifeBar, Clock and LoadingWheel exist; as the root is
        // inactive, its Awake waits for Finish, when they are all there.
        gui.gameObject.AddComponent<GuiHandler>();
        Ui("LifeBarFull", Ui("LifeBar", gui).transform).AddComponent<Image>();
        // The call above builds LifeBar inline without keeping it, so it is found again by name
        // under gui.
        SystemFunctions.GetTransformInChildsByName(gui, "LifeBar").gameObject.AddComponent<LifeBarHandle>();
        Ui("Clock", gui).AddComponent<Text>().gameObject.AddComponent<GuiSystemTime>();
        Picture("LoadingWheel", gui).AddComponent<GuiImageRotator>();

        // The weapon selector comes before the shop and the TotalHandler: each sets the GUI's place
        // and the time scale in its Update, and the later one has the last word in a frame.
        Transform selector = Obj("WeaponSelectorHandler").transform;
        Ui("SelectableWeapons", selector);
        selector.gameObject.AddComponent<WeaponSelectorHandler>();

        Transform shop = Obj("ItemShopHandler").transform;
        Transform items = Ui("ItemsToBuy", shop).transform;
        for (int i = 1; i <= 5; i++)
            Ui("Locked", Ui("WeaponButton_" + i, items, 200 * i - 600, 100).transform);
        Ui("UnlockButton", items);
        Picture("SelectedObject", items, true);
        foreach (string t in new[] { "SeletecWeaponNameText", "SeletecWeaponDescriptionText", "SeletecWeaponPrice", "SpecificStoreInformation" })
            Ui(t, items).AddComponent<Text>();
        shop.gameObject.AddComponent<ItemShopHandler>();

        // Handlers
        TextureHandler textures = Obj("TextureHandler").AddComponent<TextureHandler>();
        textures.strikeButtonTexture = Art("StrikeButton");
        textures.shootWeaponButtonTexture = Art("ShootWeaponButton");
        textures.invissibleTexture = Art("Invisible");

        Transform sounds = Obj("SoundHandler").transform;
        foreach (string s in new[] { "MoneyIncreaseSound", "ExplosionSound", "StrikeSound" })
            Speaker(Obj(s, sounds), s);
        SoundHandler soundHandler = sounds.gameObject.AddComponent<SoundHandler>();
        soundHandler.maleScreamAudioList.Add(Sound("MaleScream"));
        soundHandler.femaleScreamAudioList.Add(Sound("FemaleScream"));

        PhysicsHandler physics = Obj("PhysicsHandler").AddComponent<PhysicsHandler>();
        physics.FrictionLessPhyMaterial = new PhysicMaterial();
        physics.MetalPhyMaterial = new PhysicMaterial();

        Obj("TotalHandler").AddComponent<TotalHandler>().fogEnabled = true;
        Obj("VRInputHandler").AddComponent<VRInputHandler>();

        // Weapons and their projectiles
        WeaponHandler weapons = Obj("WeaponHandler").AddComponent<WeaponHandler>();
        // Bullet and rocket both carry a NormalProjectile; prefabs come from EngineHost.NewPrefab,
        // not Obj, so Finish leaves them alone.
        GameObject bullet = EngineHost.NewPrefab("Bullet");
        bullet.AddComponent<NormalProjectile>();
        weapons.bulletPrefab = bullet;
        GameObject rocket = EngineHost.NewPrefab("Rocket");
        rocket.AddComponent<NormalProjectile>();
        weapons.rocketPrefab = rocket;
        weapons.weaponFlashPrefab = EngineHost.NewPrefab("WeaponFlash");
        weapons.ExplosionPrefab = EngineHost.NewPrefab("Explosion");
        weapons.ExpansiveWavePrefab = EngineHost.NewPrefab("ExpansiveWave");
        GameObject container = EngineHost.NewPrefab("WeaponContainer");
        // Arguments: style, projectiles a shot, dispersion, time between shots, damage, price. The
        // shotgun fires 6 projectiles of 20 with dispersion 8; only the minigun has a price, 3000.
        Weapon(container.transform, "Pistol", SystemEnums.cWeaponStyle.pistol, 1, 1, 0.5f, 40, 0);
        Weapon(container.transform, "Rifle", SystemEnums.cWeaponStyle.rifle, 1, 2, 0.1f, 30, 0);
        Weapon(container.transform, "Shotgun", SystemEnums.cWeaponStyle.rifle, 6, 8, 1f, 20, 0);
        Weapon(container.transform, "Bazooka", SystemEnums.cWeaponStyle.bazooka, 1, 0, 2f, 300, 0);
        Weapon(container.transform, "Minigun", SystemEnums.cWeaponStyle.rifle, 2, 4, 0.05f, 30, 3000);
        weapons.weaponContainerPrefab = container;

        ActorHandler actors = Obj("ActorHandler").AddComponent<ActorHandler>();
        // ActorHandler's Start copies this prefab five times, inactive, and FreeNewBlood reuses
        // the copies in turn.
        actors.bloodPrefab = EngineHost.NewPrefab("Blood");
        GameObject getter = EngineHost.NewPrefab("ItemGetter");
        getter.AddComponent<SphereCollider>().isTrigger = true;
        getter.GetComponent<SphereCollider>().radius = 1.5f;
        // Gives 100 money when the main human, as main actor, enters the 1.5 m trigger;
        // GetComponent above reaches the collider just added.
        ItemGetterType item = getter.AddComponent<ItemGetterType>();
        item.itemType = SystemEnums.cItemType.money;
        item.value = 100;
        actors.itemGetterPrefab = getter;

        // Traffic: a closed loop of waypoints round the block in front of the player
        VehicleHandler vehicles = Obj("VehicleHandler").AddComponent<VehicleHandler>();
        vehicles.carPrefab = Car(EngineHost.NewPrefab("Taxi"));
        // Pairs of x and z: a rectangle 24 m wide and 28 m deep, 104 m round, with its near side
        // 12 m ahead of the player at the origin.
        float[,] loop = { { 12, 12 }, { 12, 40 }, { -12, 40 }, { -12, 12 } };
        for (int i = 0; i < 4; i++)
        {
            GameObject w = Obj("Waypoint_" + (i + 1), null, loop[i, 0], 0, loop[i, 1]);
            w.AddComponent<Renderer>();
            w.AddComponent<TrafficCarWaypoint>();
        }

        // The player, the people and the creatures
        HumanType player = Human(Obj("Player"), SystemEnums.cHumanType.manual);
        Human(Obj("Civilian", null, 0, 0, 1), SystemEnums.cHumanType.AI).visualType = SystemEnums.cGender.female;
        Human(Obj("Soldier", null, 15, 0, -15), SystemEnums.cHumanType.AI).AI_WeaponsAllowed = true;

        GameObject slenderPrefab = EngineHost.NewPrefab("Slender");
        // The Slender prefab is built as an AI human but is not a root, so Finish does not
        // activate it; SlenderHandler and SlenderPoint_1 both stand at (0, 0, −25).
        Human(slenderPrefab, SystemEnums.cHumanType.AI);
        SlenderHandler slender = Obj("SlenderHandler", null, 0, 0, -25).AddComponent<SlenderHandler>();
        slender.slenderPrefab = slenderPrefab;
        Speaker(slender.gameObject, "SlenderWhisper");
        slender.soundList.Add(Sound("SlenderWhisper"));
        slender.soundList.Add(Sound("SlenderStatic"));
        Obj("SlenderPoint_1", null, 0, 0, -25).AddComponent<Renderer>();

        GameObject negan = Obj("Negan", null, -20, 0, -20);
        negan.AddComponent<Animator>();
        // The trigger is centred 1 m up and 1 m ahead of Negan with a 1.5 m radius, so it reaches
        // from 0.5 m behind it to 2.5 m ahead.
        GameObject striker = Obj("HumanStriker", negan.transform, 0, 1, 1);
        SphereCollider reach = striker.AddComponent<SphereCollider>();
        reach.isTrigger = true;
        reach.radius = 1.5f;
        striker.AddComponent<ActorStrikerType>().speed = 4;
        negan.AddComponent<NeganType>();

        GameObject barrel = Obj("Barrel", null, -4, 0, 0);
        BoxCollider barrelBody = barrel.AddComponent<BoxCollider>();
        // As tall as the guns are held (1.4 m): shots fly level
        barrelBody.center = new Vector3(0, 0.8f, 0);
        barrelBody.size = new Vector3(1f, 1.6f, 1f);
        // ExplosionableType's 5 m radius reaches the player 4 m away and the civilian about 4.1 m
        // away (√17), but not the soldier, about 24 m off.
        barrel.AddComponent<ExplosionableType>();

        // 9.5 m from the player: inside CarType's default 60 m activationDistance, but beyond the
        // 4 m at which GetMainHumanTypeNear finds the player.
        Car(Obj("ParkedCar", null, 3, 0, 9));

        // The camera and the headset
        GameObject cam = Obj("CameraHandler", null, 0, 1.5f, -1.5f);
        cam.AddComponent<Camera>();
        cam.AddComponent<BlurOptimized>();
        cam.AddComponent<CardboardHead>();
        cam.AddComponent<StereoController>();
        Obj("CameraHandler Left", cam.transform).AddComponent<Camera>();
        cam.AddComponent<CameraHandler>();
        cam.AddComponent<VRDisabler>();
        GameObject cardboard = Obj("Cardboard");
        cardboard.AddComponent<Cardboard>();
        cardboard.AddComponent<VRDisabler>();

        // Scene pieces
        Obj("Water", null, 0, -1, 60).AddComponent<WaterOscilationSimulator>();
        Obj("StreetSign", null, 2, 2, 4).AddComponent<CameraFacer>();
        Obj("PlayerShadow").AddComponent<ObjectFollower>().target = player.transform;
        Obj("Antenna", null, -3, 4, 10).AddComponent<TransformShaker>();
        Obj("EditorGrid").AddComponent<DisableOnGameplay>();
        Obj("SystemHandler").AddComponent<SystemHandler>();
        Obj("Pigeon", null, 5, 0, 5).AddComponent<AnimatedModelEventReceiver>();
        Finish();
    }
}
