/*
 * Builds the objects of scenes 2, 3 and 4 in code and registers a builder for each, so a scene
 * load builds them at the end of a frame. Load empties the world and runs two frames: the first
 * builds the scene and the second calls Start on its behaviours. The helpers name and nest plain
 * objects, and each builder fills the scripts' public fields with them. In gameplay several
 * objects are shared, such as one lock button, the control panels, and the cControl array that
 * both cranes' magnets and both container volumes hold.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part of loading scenes: builds the objects of scenes 2, 3 and 4 and wires the
/// scripts' fields as the editor would. No art: plain objects only.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A new world with the builders registered and the scene loaded and started.
    /// </summary>
    public static void Load(int scene)
    {
        // Reset also clears saved preferences, so each Load starts with no progress; the builders
        // are kept, and registering them again just replaces each entry.
        Engine.Reset();
        SceneManager.Register(2, BuildLevelSelect);
        SceneManager.Register(3, BuildCraneSelection);
        SceneManager.Register(4, BuildGameplay);
        // LoadLevel only marks the scene as pending; nothing is built until the end of the next
        // stepped frame.
        Application.LoadLevel(scene);
        Engine.Step(2);
    }

    /// <summary>
    /// The one active component of type T.
    /// </summary>
    public static T Find<T>() where T : Object
    {
        // Single throws when nothing or more than one match is found, for example before the
        // scene's objects exist.
        return Object.FindObjectsOfType<T>().Single();
    }

    static GameObject Make(string name, bool active = true, Transform parent = null, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        obj.transform.parent = parent;
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, bool active = true, Transform parent = null) where T : Component, new()
    {
        return Make(name, active, parent).AddComponent<T>();
    }

    /// <summary>
    /// Names count from 1, so Many("Road", 2) makes Road1 and Road2; copies start inactive unless
    /// active is passed.
    /// </summary>
    static GameObject[] Many(string name, int count, bool active = false)
    {
        return Enumerable.Range(1, count).Select(i => Make(name + i, active)).ToArray();
    }

    /// <summary>
    /// A body that triggers and physics can take: a Rigidbody and a Collider.
    /// </summary>
    static GameObject Body(string name, bool active, string tag, Transform parent = null)
    {
        GameObject obj = Make(name, active, parent, tag);
        obj.AddComponent<Rigidbody>();
        obj.AddComponent<Collider>();
        return obj;
    }

    static void BuildLevelSelect()
    {
        LevelSelect select = Add<LevelSelect>("LevelSelect");
        select.Load_Screen = Make("LoadingScreen", false);
        select.FillBar = Add<Slider>("FillBar");
        select.Locked = true;
        // Buttons are added in order, so index i - 1 holds level i's button.
        for (int i = 1; i <= 10; i++)
        {
            select.LevelButtons.Add(Add<Button>("Level" + i));
        }
    }

    static void BuildCraneSelection()
    {
        CraneSelection selection = Add<CraneSelection>("CraneSelection");
        // A scene change destroys every object, so each scene builds its own loading screen.
        selection.Load_Screen = Make("LoadingScreen", false);
        selection.playButton = Add<Button>("Play");
        selection.wrongCraneDialog = Make("WrongCraneDialog", false);
    }

    static void BuildGameplay()
    {
        LevelManager manager = Add<LevelManager>("LevelManager");
        Add<Fader>("Fader").fadeImage = Add<Image>("FadeImage");
        // Alpha 0 leaves the screen clear until a fade raises it.
        Fader.Instance.fadeImage.color = new Color(0f, 0f, 0f, 0f);

        manager.Game_Elements = new Game_Dialogues
        {
            Timer = Make("Timer"),
            Timer_txt = Add<Text>("TimerText"),
            Instruction_Panel = Make("InstructionPanel", false),
            InstructionText = Add<Text>("InstructionText"),
            LevelComplete = Make("LevelComplete", false),
            FinalComplete = Make("FinalComplete", false),
            LevelFailed = Make("LevelFailed", false),
            LoadingScreen = Make("LoadingScreen", false)
        };
        manager.SFX_Elements = new SFX_Objects
        {
            Background_SFX = Add<AudioSource>("BackgroundSFX").gameObject,
            CoundDownSFX = Add<AudioSource>("CountDownSFX", false).gameObject,
            FXAudioSource = Add<AudioSource>("FXSound"),
            LevelCompleteSFX = new AudioClip { name = "LevelComplete" },
            LevelFailedSFX = new AudioClip { name = "LevelFailed" }
        };
        // Background audio starts as the scene is built; the countdown sound's object stays
        // inactive.
        manager.SFX_Elements.Background_SFX.GetComponent<AudioSource>().Play();

        // Levels 2, 5 and 8 start in the truck and 9 in the plane; 5 and 9 then go on with the
        // crane, so they count the arrival and a container.
        manager.Levels = Enumerable.Range(1, 10).Select(level => new Level_Data
        {
            Instruction = "Level " + level + ": bring the container to the trailer.",
            Objective = level == 5 || level == 9 ? 2 : 1,
            isTimeBased = level != 2 && level != 5 && level != 8,
            LevelTime = 120f,
            LevelObject = Make("LevelObject" + level, false)
        }).ToArray();
        manager.SpawnPoint = Enumerable.Range(1, 10).Select(i => Make("SpawnPoint" + i).transform).ToArray();
        for (int i = 0; i < 10; i++)
        {
            // Spawn points lie 10 units apart on x, so index 2 sits at (20, 0, 0).
            manager.SpawnPoint[i].position = new Vector3(i * 10f, 0f, 0f);
        }

        // Only the truck controls start visible; the crane and plane controls start hidden.
        manager.truckControls = Make("TruckControls");
        manager.craneControls = Make("CraneControls", false);
        manager.planeControls = Make("PlaneControls", false);
        manager.craneLockButton = Make("CraneLockButton");
        // This one Button becomes lockButton of both cranes below.
        Button lockButton = manager.craneLockButton.AddComponent<Button>();

        manager.truck = Body("Truck", false, "Player");
        manager.plane = Body("Plane", false, "Player");
        // Both truck containers hang under the truck's transform and start hidden.
        manager.truckContainer = new[] { Make("TruckContainer1", false, manager.truck.transform), Make("TruckContainer2", false, manager.truck.transform) };
        manager.truckTrailer = Make("TruckTrailer", false);
        manager.tut2 = Make("Tutorial2", false);
        manager.fence = Make("Fence");
        manager.planeHelp = Make("PlaneHelp", false);
        manager.roads = Many("Road", 2, true);
        manager.dummyTruck = Many("DummyTruck", 2);
        manager.craneUnlockDialog = Make("CraneUnlockDialog", false);
        manager.wrongCraneDialog = Make("WrongCraneDialog", false);

        // The camera starts on the truck and gets two fixed views to switch between.
        manager.fCam = Add<FollowCamera>("MainCamera");
        manager.fCam.gameObject.AddComponent<Camera>();
        manager.fCam.Target = manager.truck;
        manager.fCam.cameraSwitchView = new[] { Make("View1").transform, Make("View2").transform };

        manager.crane = new GameObject[2];
        manager.cControl = new CraneControll[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject crane = Body("Crane" + (i + 1), false, "Player");
            CraneControll control = crane.AddComponent<CraneControll>();
            // Each crane nests Compartment, MainArm, ExtenderArm, Rope, Hook and Magnet, so
            // turning the compartment turns everything below it.
            control.compartment = Make("Compartment", true, crane.transform).transform;
            control.mainArm = Make("MainArm", true, control.compartment).transform;
            // The boom starts raised: x = -20 reads 340.
            control.mainArm.localEulerAngles = new Vector3(-20f, 0f, 0f);
            control.extenderArm = Make("ExtenderArm", true, control.mainArm).transform;
            // Crane 1's extender sits at z 0.1 and crane 2's at z 12, so their hooks start at
            // different reaches.
            control.extenderArm.localPosition = new Vector3(0f, 0f, i == 0 ? 0.1f : 12f);
            control.rope = Make("Rope", true, control.extenderArm).transform;
            Transform hook = Add<HookScript>("Hook", true, control.rope).transform;
            hook.localPosition = new Vector3(0f, -5f, 10f);
            // The magnet stop gets the cControl array itself, so entries filled at the end of this
            // and later passes are visible through it.
            Add<StopDownwardForce>("MagnetStop", true, Make("Magnet", true, hook).transform).craneControl = manager.cControl;
            control.craneSound = crane.AddComponent<AudioSource>();
            control.mainCamera = manager.fCam.gameObject;
            control.craneCamera = Make("CraneCamera" + (i + 1), false);
            // Only crane 1 gets lock animators, left and right; crane 2 gets an empty array.
            control.locks = i == 0 ? new[] { Add<Animator>("LockLeft"), Add<Animator>("LockRight") } : new Animator[0];
            control.lockButton = lockButton;
            control.truckControls = manager.truckControls;
            control.craneControls = manager.craneControls;
            manager.crane[i] = crane;
            manager.cControl[i] = control;
        }

        // The red container stands 12 units along z from the origin, tagged Red.
        Body("RedContainer", true, "Red").transform.position = new Vector3(0f, 0f, 12f);
        Body("Loader", true, "Loader");
        Make("Trailer").AddComponent<Collider>();
        Make("Ground", true, null, "Environment").AddComponent<Collider>();
        // Both volumes get identical wiring and differ only by name; the example finds each one by
        // that name.
        foreach (string name in new[] { "DockVolume", "TrailerVolume" })
        {
            ContainerScript volume = Add<ContainerScript>(name);
            volume.trailer = Many("TrailerCopy", 3);
            volume.dockedContainer = Many("DockedCopy", 3);
            volume.craneControl = manager.cControl;
            volume.lManager = manager;
            // Each volume gets its own CraneSpawn point, both at (5, 0, 50).
            volume.spawn = Make("CraneSpawn").transform;
            volume.spawn.position = new Vector3(5f, 0f, 50f);
            // The crane transforms are taken after the loop above has filled manager.crane.
            volume.crane = manager.crane.Select(c => c.transform).ToArray();
        }

        Add<DestroyMe>("MudVolume").mudParticle = Add<ParticleSystem>("MudParticles");
        TruckDetect detect = Add<TruckDetect>("TruckDetectVolume");
        detect.truckTrailer = manager.truckTrailer;
        detect.truckMain = manager.truck;
        detect.truckSpawn = Make("TruckSpawn").transform;
        detect.truckSpawn.position = new Vector3(0f, 0f, 30f);
        detect.trailerContainer = Make("TrailerContainer", false);
        Add<ManualTutorial>("TutorialVolume").dialog = Make("ManualDialog", false);

        CraneArmControl arm = Add<CraneArmControl>("ArmCrane");
        arm.body = Make("ArmBody").transform;
        arm.hook = Make("ArmHook", true, arm.body).transform;
        arm.hook.localPosition = new Vector3(0f, 0f, 10f);
        arm.craneSlider = Add<Slider>("CraneSlider");
        // The arm's slider starts at its midpoint, 0.5.
        arm.craneSlider.value = 0.5f;
        Add<LifterControll>("Lifter").LifterSlider = Add<Slider>("LifterSlider");

        LevelControl levelControl = Add<LevelControl>("LevelControl");
        levelControl.PlayerTruck = Body("PlayerTruck", false, "Player");
        levelControl.rccCam = Make("RccCamera", false);
        levelControl.PlayerCrane = Make("PlayerCrane", false);
        levelControl.CraneTruck = Make("CraneTruck", false);
        levelControl.DummyTruck = Make("LevelDummyTruck", false);
        levelControl.truckControolls = Make("LevelTruckControls", false);
        levelControl.craneControlls = Make("LevelCraneControls", false);
        levelControl.SmallCraneControl = Make("SmallCraneControl", false);
        levelControl.minimap = Make("Minimap", false);
        // The ten truck spawn points start active and lie 20 units apart on z, so index 3 is at z
        // 60.
        levelControl.playerSpownTruck = Many("TruckSpawnPoint", 10, true);
        for (int i = 0; i < 10; i++)
        {
            levelControl.playerSpownTruck[i].transform.position = new Vector3(0f, 0f, i * 20f);
        }
        // Two objective markers, both hidden at start.
        levelControl.Objective = Many("LevelObjective", 2);
    }
}
