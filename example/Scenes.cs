// The scenes and prefabs as the Unity project would hold them, built in code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Holds the roots created by the current Build, in creation order. It is cleared at the start
    /// of each build.
    /// </summary>
    static List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Starts a fresh host scene and builds Menu or City; any name but "Menu" gives City. Then it
    /// activates every root in creation order. OpenMenuScreens runs only after that, because it
    /// looks objects up by GameObject.Find.
    /// </summary>
    public static void Build(string name)
    {
        Host.NewScene(name);
        roots.Clear();
        if (name == "Menu") Menu(); else City();
        foreach (GameObject root in roots) root.SetActive(true);
        if (name == "Menu") OpenMenuScreens();
    }

    // An inactive root, activated once the whole scene is built, as Unity loads a scene.
    static GameObject Root(string name, params Type[] components)
    {
        // The object is deactivated before its components are added. Their Awake therefore waits
        // until Build activates the whole scene, as a loaded Unity scene would.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        roots.Add(go);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
    {
        // A child stays active itself but does nothing until its root is activated. The x, y, z
        // values give its local position and default to zero.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        // Creates a named child and returns the new component, not the GameObject.
        return Child(parent, name).AddComponent<T>();
    }

    // A prefab: what Instantiate builds each time, printed as it comes into the scene.
    static void Prefab(string path, Func<GameObject, GameObject> build)
    {
        // Each Instantiate of this path runs the builder again and prints "[spawn] path". The
        // object is named after the last path segment: "UI/Chest" gives "Chest", and a path with
        // no slash keeps the whole path.
        Host.Register(path, () => {
            Console.WriteLine("[spawn] " + path);
            GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), typeof(RectTransform));
            go.SetActive(false);
            return build(go);
        });
    }

    /// <summary>
    /// Builds the City level. Controller's player, aimInput and canvasRect are assigned only at the
    /// end, which works because no root is active until Build finishes.
    /// </summary>
    static void City()
    {
        LevelPrefabs();
        Root("ResourceLoader", typeof(ResourceLoader));
        Root("SoundPlayer", typeof(SoundPlayer));
        Controller controller = Root("Controller", typeof(Controller)).GetComponent<Controller>();

        Director director = Root("Director", typeof(Director)).GetComponent<Director>();
        GameObject barrels = Child(director.gameObject, "Barrels");
        // Places three barrels at x = i*3-6, which is -3, 0 and 3, all at z 12.
        for (int i = 1; i <= 3; i++) Child(barrels, "Barrel" + i, i * 3 - 6, 0, 12);
        director.barrelsContainer = barrels.transform;
        director.streetLightBub = Child(director.gameObject, "StreetLightBulb");
        director.lightBob = Child(director.gameObject, "LightBob");

        Root("WalkerSpawner", typeof(WalkerSpawner));
        // Creates three roots tagged "spawnPoint" at these positions, plus a walkerDestination at
        // (0, 0, 1).
        Vector3[] spawnPoints = { new Vector3(-2, 0, 30), new Vector3(2, 0, 30), new Vector3(0, 0, 34) };
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            GameObject spawnPoint = Root("SpawnPoint" + (i + 1));
            spawnPoint.tag = "spawnPoint";
            spawnPoint.transform.position = spawnPoints[i];
        }
        Root("walkerDestination").transform.position = new Vector3(0, 0, 1);

        GameObject playerContainer = Root("PlayerContainer");
        // The camera and the player both sit 1.6 up under PlayerContainer. Controller.Start
        // rotates the player's parent, this container, so aiming turns both together.
        GameObject cam = Child(playerContainer, "MainCamera", 0, 1.6f, 0);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraShake>();
        GameObject playerObj = Child(playerContainer, "Player", 0, 1.6f, 0);
        Player player = playerObj.AddComponent<Player>();
        GameObject thrower = Child(playerObj, "GrenadeThrower");
        // The grenade thrower's object starts inactive.
        thrower.SetActive(false);
        player.grenadeThrower = thrower.AddComponent<GrenadeThrower>();
        GameObject teslaObj = Child(playerObj, "GunTesla");
        teslaObj.AddComponent<Animator>();
        GunTesla tesla = teslaObj.AddComponent<GunTesla>();
        tesla.teslaLine = Add<LineRenderer>(teslaObj, "TeslaLine");
        tesla.overrideBarrel = Child(teslaObj, "Barrel", 0, 0, 0.5f).transform;

        GameObject canvas = Root("Canvas");
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1280, 720);
        GameObject hudObj = Child(canvas, "HUD");
        IngameHUD hud = hudObj.AddComponent<IngameHUD>();
        hud.inputRightCorner = Child(hudObj, "InputRightCorner");
        // btnFire gets no Button and no field. The fire calls reach the HUD through its public
        // OnHoldDownFire and OnReleaseFire.
        Child(hud.inputRightCorner, "btnFire");
        hud.btnReload = Add<Button>(hud.inputRightCorner, "btnReload");
        hud.btnChangeWeapon = Add<Button>(hud.inputRightCorner, "btnChangeWeapon");
        hud.btnAim = Add<Button>(hudObj, "btnAim");
        hud.btnGrenadeLauncher = Add<Button>(hudObj, "btnGrenadeLauncher");
        hud.grenadeCoolDown = Add<Image>(hud.btnGrenadeLauncher.gameObject, "CoolDown");
        // The grenade-throw button calls player.ThrowGrenade directly rather than going through a
        // HUD action.
        Add<Button>(hudObj, "btnThrowGrenade").onClick.AddListener(player.ThrowGrenade);
        hud.aimHUD = Child(hudObj, "AimHUD");
        hud.aimHUD.SetActive(false);
        hud.crossHair = (RectTransform)Child(hudObj, "CrossHair").transform;

        controller.player = player;
        controller.aimInput = Add<FPSAimInput>(canvas, "AimInput");
        controller.canvasRect = (RectTransform)canvas.transform;
    }

    /// <summary>
    /// Registers the level prefabs. The Boomer puts itself and both colliders on the dynamic_object
    /// layer: the hip sits at 0.6 with a 1 by 1.2 by 1 collider, and vulnerableSpot sits 0.4 above
    /// upper's 1.2. Boomer gets its upper and lower transforms.
    /// </summary>
    static void LevelPrefabs()
    {
        Prefab("Characters/Boomer", go => {
            go.layer = LayerMask.NameToLayer("dynamic_object");
            go.AddComponent<Animator>();
            go.AddComponent<NavMeshAgent>();
            GameObject hip = Child(go, "Hip", 0, 0.6f, 0);
            hip.AddComponent<Rigidbody>();
            hip.AddComponent<Collider>().size = new Vector3(1, 1.2f, 1);
            hip.layer = go.layer;
            GameObject upper = Child(go, "upper", 0, 1.2f, 0);
            Add<Rigidbody>(upper, "Spine");
            GameObject head = Child(upper, "vulnerableSpot", 0, 0.4f, 0);
            head.AddComponent<Collider>().size = new Vector3(0.8f, 0.6f, 0.8f);
            head.layer = go.layer;
            Boomer boomer = go.AddComponent<Boomer>();
            boomer.upper = upper.transform;
            boomer.lower = Child(go, "lower").transform;
            return go;
        });
        Gun<GunGlock>("Glock");
        Gun<GunP90>("P90");
        Gun<GunM4A1>("M4A1");
        Gun<GunKSG>("KSG");
        Gun<GunAK47>("AK47");
        Gun<GunAK47VIP>("AK47_VIP");
        // Two VIP guns get extra children: a grenade launcher hole for the M4A1 VIP, and a laser
        // renderer with its source point for the P90 VIP.
        Gun<GunM4A1VIP>("M4A1_VIP", gun => Child(gun.gameObject, "GreLauncherHole", 0, 1.5f, 0.5f));
        Gun<GunP90VIP>("P90_VIP", gun => {
            gun.laserRenderer = Add<LineRenderer>(gun.gameObject, "Laser");
            gun.laserSource = Child(gun.gameObject, "LaserSource", 0, 1.5f, 0.5f).transform;
        });
        Prefab("InGameWeapon/Grenade", go => { go.AddComponent<Rigidbody>(); return go; });
        Prefab("Misc/BulletLine", go => { go.AddComponent<LineRenderer>(); return go; });
        // These effect prefabs are empty named objects.
        foreach (string fx in new[] { "Misc/Flare", "Fx/fx_blood_01", "Fx/fx_boomer_explosion", "Fx/GrenadeExplo" })
            Prefab(fx, go => go);
    }

    /// <summary>
    /// Registers "InGameWeapon/"+name with the same six helper components and a Model child, then
    /// adds the gun script T. The extra callback runs after T exists, so it can fill T's fields.
    /// </summary>
    static void Gun<T>(string name, Action<T> extra = null) where T : BaseGun
    {
        Prefab("InGameWeapon/" + name, go => {
            go.AddComponent<Animator>();
            go.AddComponent<FiringComp>();
            go.AddComponent<GunFlare>();
            go.AddComponent<BulletRenderer>();
            go.AddComponent<AccuracyProcessor>();
            go.AddComponent<BulletTracing>();
            Child(go, "Model");
            T gun = go.AddComponent<T>();
            if (extra != null) extra(gun);
            return go;
        });
    }
}
