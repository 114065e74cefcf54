// What Unity's scene and prefab files would hold, built in code: objects, components and the field
// values an inspector would set. No game logic lives here.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Built once by install and shared: every car on a race grid and every CarManager slot in
    /// every scene refers to these same objects.
    /// </summary>
    private static GameObject carPrefab, cameraPrefab, tireSlipPrefab;

    public static void install()
    {
        // The three prefabs are made while Host.makingPrefabs is true, and it is cleared again
        // before the scene builder is set.
        Host.makingPrefabs = true;
        cameraPrefab = new GameObject("camera");
        tireSlipPrefab = new GameObject("tireSlip");
        carPrefab = makeCar();
        Host.makingPrefabs = false;
        Host.sceneBuilder = build;
    }

    private static void build(string scene)
    {
        // Names are matched by prefix, so Race2 builds the race layout and Deliver1 the demolition
        // one. An unknown name only logs and builds nothing.
        if (scene == "VelnefenTest2")
            buildMenu();
        else if (scene.StartsWith("Race"))
            buildRace();
        else if (scene.StartsWith("Demol") || scene.StartsWith("Deliver"))
            buildDemolition();
        else if (scene == "Input")
            buildInput();
        else
            Debug.Log("No scene named " + scene);
    }

    private static void buildMenu()
    {
        // The menu object is made only when no object named menu is found, so an existing one is
        // kept with its data. A new CarManager is still added on every load of this scene.
        // OpoCarsManager and other scripts look the menu up by this name.
        if (!GameObject.Find("menu"))
        {
            var menu = new GameObject("menu");
            menu.AddComponent<InGameGUI>();
            menu.AddComponent<CareerMenu>();
            menu.AddComponent<LeagueTable>();
            menu.AddComponent<LeagueConstants>();
            menu.AddComponent<LeagueData>();
            menu.AddComponent<ArcadeData>();
            menu.AddComponent<GeneralManager>();
            menu.AddComponent<GarrageManager>();
            menu.AddComponent<MenuCreator>();
            menu.AddComponent<PlayerManager>();
            menu.AddComponent<ArcadeMenu>().enabled = false;
            menu.AddComponent<CarSelectionMenu>().enabled = false;
            menu.AddComponent<MainMenu>();
        }
        buildCarManager();
    }

    // A loop of four waypoints, three checkpoints on it, the finish line near the start grid.
    private static void buildRace()
    {
        GameObject finish = trigger("Finish", 94.5f, -30);
        finish.AddComponent<InRaceManager>();
        trigger("Checkpoint0", 95, 40).AddComponent<checkpoint>();
        trigger("Checkpoint1", -25, 0).AddComponent<checkpoint>();
        trigger("Checkpoint2", 35, -80).AddComponent<checkpoint>();
        // The corners in this order form a 120 by 160 rectangle. Checkpoint0, Checkpoint1 and
        // Checkpoint2 each sit on a different side of it, and Finish and SlowDown sit on the x =
        // 95 side.
        float[,] corners = { { 95, 80 }, { -25, 80 }, { -25, -80 }, { 95, -80 } };
        for (int i = 0; i < 4; i++)
            trigger("Waypoint" + i, corners[i, 0], corners[i, 1]).AddComponent<Waypoint>();
        trigger("SlowDown", 95, 60).AddComponent<SlowDownLogic>();
        var opoCars = new GameObject[3];
        for (int i = 0; i < 3; i++)
            opoCars[i] = Object.Instantiate(carPrefab, new Vector3(90 + 4.5f * i, 0.5f, -45 - 5 * (i % 2)), Quaternion.identity) as GameObject;
        // OpoCarsManager's Awake reads LeagueData and ArcadeData from the menu object, so the menu
        // scene must have been built before any race scene loads.
        new GameObject("OpoCarsManagerHolder").AddComponent<OpoCarsManager>().opoCars = opoCars;
        var ramp = new GameObject("ramp");
        // The ramp's component is given its own object as the ramp to act on.
        ramp.AddComponent<dynamicRamp>().rampGameObject = ramp;
        var info = new GameObject("info");
        new GameObject("infoRemover").AddComponent<infoRemover>().objectToDestroy = info;
        buildCarManager();
    }

    private static void buildDemolition()
    {
        GameObject finish = trigger("Finish", 94.5f, -30);
        finish.AddComponent<InRaceManager>();
        // The Collector gets a reference to the same finish object that carries InRaceManager.
        trigger("Collector", 94.5f, 0).AddComponent<Collector>().finish = finish;
        for (int i = 0; i < 3; i++)
            trigger("block" + i, 80 + 10 * i, 20);
        buildCarManager();
    }

    private static void buildInput()
    {
        // The input scene has no CarManager. Follow on the camera gets the cube's transform as its
        // target, and Cube1 is an empty object at (5, 0, 5).
        var cube = new GameObject("Cube");
        cube.AddComponent<Move1>();
        new GameObject("Cube1").transform.position = new Vector3(5, 0, 5);
        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 5, -10);
        camera.AddComponent<Follow>().target = cube.transform;
        camera.AddComponent<Switch>();
        camera.AddComponent<CameraFollow>();
    }

    private static void buildCarManager()
    {
        var carManager = new GameObject("CarManager").AddComponent<CarManager>();
        // All six car slots hold the one car prefab, so every car choice gets the same object.
        carManager.car = carManager.car2 = carManager.car3 = carPrefab;
        carManager.car4 = carManager.car5 = carManager.car6 = carPrefab;
        carManager.gameCamera = cameraPrefab;
    }

    /// <summary>
    /// Places a named object on the ground plane at (x, 0, z) with a plain Collider; callers add
    /// the component that reacts to it.
    /// </summary>
    private static GameObject trigger(string name, float x, float z)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, z);
        go.AddComponent<Collider>();
        return go;
    }

    private static GameObject child(GameObject parent, string name, Vector3 localPosition)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Builds a single car with four wheels at x = ±0.8, z = ±1.2 and a rider child. The driving
    /// components are all wired to the same wheel colliders, but only the front pair (z = 1.2) goes
    /// to Steer, SteerControl and the anti-roll bar.
    /// </summary>
    private static GameObject makeCar()
    {
        var car = new GameObject("car");
        WheelCollider fl = wheel(car, "wheelFL", -0.8f, 1.2f), fr = wheel(car, "wheelFR", 0.8f, 1.2f);
        WheelCollider rl = wheel(car, "wheelRL", -0.8f, -1.2f), rr = wheel(car, "wheelRR", 0.8f, -1.2f);
        GameObject rider = child(car, "rider", new Vector3(0, 0.8f, 0));
        rider.AddComponent<Renderer>();
        car.AddComponent<Collider>();
        car.AddComponent<Rigidbody>();
        var audio = car.AddComponent<AudioSource>();
        var addTorque = car.AddComponent<AddTorque>();
        addTorque.wheelColliderLeft = fl;
        addTorque.wheelColliderRight = fr;
        addTorque.wheelColliderLeftRear = rl;
        addTorque.wheelColliderRightRear = rr;
        addTorque.wheelMesh1 = fl.transform;
        addTorque.wheelMesh2 = fr.transform;
        addTorque.wheelMesh3 = rl.transform;
        addTorque.wheelMesh4 = rr.transform;
        addTorque.car = car;
        addTorque.carAudioSource = audio;
        var steer = car.AddComponent<Steer>();
        steer.wheelColliderLeft = fl;
        steer.wheelColliderRight = fr;
        steer.carHood = car;
        var steerControl = car.AddComponent<SteerControl>();
        steerControl.wheelColliderLeft = fl;
        steerControl.wheelColliderRight = fr;
        steerControl.carHood = car;
        car.AddComponent<ShowSpeed>().car = car;
        var stiffness = car.AddComponent<StiffnessReducer>();
        stiffness.car = car;
        stiffness.WheelColliderFLeft = fl;
        stiffness.WheelColliderFRight = fr;
        stiffness.WheelColliderRLeft = rl;
        stiffness.WheelColliderRRight = rr;
        var antiRoll = car.AddComponent<AntiRollBar>();
        antiRoll.WheelL = fl;
        antiRoll.WheelR = fr;
        var texture = car.AddComponent<racerTexture>();
        texture.racerObject = rider;
        texture.carObject = car;
        return car;
    }

    /// <summary>
    /// Places each wheel at local (x, -0.5, z) under the car. It carries its collider, a suspension
    /// that moves its holder and model children, and a slip effect that uses the shared tireSlip
    /// prefab. With a race car at y = 0.5, the wheel sits at y = 0, which is within the Physics
    /// stub's 0.5 radius plus 0.3 suspension reach, so GetGroundHit reports contact.
    /// </summary>
    private static WheelCollider wheel(GameObject car, string name, float x, float z)
    {
        GameObject go = child(car, name, new Vector3(x, -0.5f, z));
        var collider = go.AddComponent<WheelCollider>();
        GameObject holder = child(go, "holder", Vector3.zero);
        var suspension = go.AddComponent<WheelSuspension>();
        suspension.wheelCollider = collider;
        suspension.wheelHolder = holder;
        suspension.wheelModel = child(holder, "model", Vector3.zero);
        var slip = go.AddComponent<WheelSlip>();
        slip.wheelCollider = collider;
        slip.tireSlip = tireSlipPrefab;
        return collider;
    }
}
