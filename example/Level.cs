// The host's part: builds the level that a Unity scene would hold. There is no scene file and no
// art: each object gets the components, tags, layers and field values that the scripts look up,
// and a blank renderer stands in for its mesh.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Buildings go on this layer; the Grid's unwalkableMask is built from it, and
    /// Physics.CheckSphere only counts box colliders whose layer bit is set in the mask.
    /// </summary>
    const int UnwalkableLayer = 8;
    /// <summary>
    /// GameManager.Update counts objects on layer 9 as scientists, so this value must stay 9.
    /// </summary>
    const int ScientistLayer = 9;

    /// <summary>
    /// Everything is created before the first frame. EngineLoop calls Start in the next frame, so
    /// every field set here is in place when the scripts start.
    /// </summary>
    public static void Build()
    {
        GameObject aStar = Make("A*", 0, 0, "A*");
        Grid grid = aStar.AddComponent<Grid>();
        grid.worldSize = new Vector2(16, 16);
        grid.nodeRadius = 0.5f;
        // 1 << 8 is 256, the mask with only the unwalkable layer's bit set.
        grid.unwalkableMask = 1 << UnwalkableLayer;
        aStar.AddComponent<PathFinding>();

        Building("House 1", -3.5f, -4.5f, "Building");
        Building("House 2", 3.5f, -4.5f, "Building");
        // The road has a renderer but no collider, so it does not block walking.
        Colored("Road", 0, -1.5f, "Road");
        Make("Destiny West", -6.5f, -4.5f, "Destiny");
        Make("Destiny East", 6.5f, -4.5f, "Destiny");
        Make("Destiny North", 0.5f, 6.5f, "Destiny");
        GameObject lab = Building("Lab", -4.5f, 3.5f, "Lab");
        GameObject hospital = Building("Hospital", 4.5f, 3.5f, "Hospital");
        // The door has no components and only marks a spot. Its position is copied into the lab
        // and also handed to Events.
        GameObject labDoor = Make("Lab Door", -4.5f, 1.5f);

        // HospitalBuilding, LabBuilding and Host.Status find the manager by this tag, so exactly
        // one object should carry it.
        GameObject gameManagerObject = Make("GameManager", 0, 0, "GameManager");
        GameManager gameManager = gameManagerObject.AddComponent<GameManager>();
        gameManager.totalMoney = 100;
        gameManager.goal = 300;
        // MenuSwitch finds the two menus by the tags given just below, so renaming those tags
        // breaks it.
        gameManagerObject.AddComponent<MenuSwitch>();

        // Host.Status finds the canvas by this name and lists its active direct children as open.
        // The Banner made below is active, so it is always listed.
        GameObject canvas = Make("Canvas");
        GameObject labMenu = Panel("LabMenu", canvas, "LabMenu");
        GameObject hospitalMenu = Panel("HospitalMenu", canvas, "HospitalMenu");
        GameObject perksMenu = Panel("PerksMenu", canvas);
        // The pause script sits outside the canvas; only its UI panel is a canvas child that opens
        // and closes.
        GameObject pauseMenu = Make("PauseMenu");
        PauseMenu pauseMenuScript = pauseMenu.AddComponent<PauseMenu>();
        pauseMenuScript.gameManager = gameManagerObject;
        pauseMenuScript.pauseMenuUI = Panel("PauseMenuUI", canvas);
        GameObject cureButton = Label("CureButton", labMenu, "Cure");
        Tick tick = cureButton.AddComponent<Tick>();
        tick.seconds = 10;
        tick.ButtonText = cureButton.GetComponent<Text>();
        // Banner Text is the Banner's child, and the Banner is a child of the canvas.
        Make("Banner Text", 0, 0, "Untagged", Make("Banner", 0, 0, "Untagged", canvas)).AddComponent<DestroyObj>();

        LabBuilding labBuilding = lab.AddComponent<LabBuilding>();
        // The door has no parent, so its world position is its local one: (-4.5, 0, 1.5).
        labBuilding.doorPosition = labDoor.transform.position;
        labBuilding.labUpkeep = 2;
        labBuilding.scientistWorth = 1;
        RunLog runLog = lab.AddComponent<RunLog>();
        runLog.Lab = lab;
        runLog.Hospital = hospital;
        // LogButton fills runLog.logControl through the out argument and returns the button. The
        // button's parent is the template entry, which holds the TextLogItem.
        OnClick release = LogButton("LabLog", out runLog.logControl).AddComponent<OnClick>();
        release.textLogItem = release.transform.parent.GetComponent<TextLogItem>();
        release.textControl = runLog.logControl;
        release.Building = lab;

        HospitalBuilding hospitalBuilding = hospital.AddComponent<HospitalBuilding>();
        // This mirrors the lab door across x = 0, without a marker object.
        hospitalBuilding.doorPosition = new Vector3(4.5f, 0, 1.5f);
        hospitalBuilding.capacity = 3;
        hospitalBuilding.hospitalUpkeep = 2;
        Cure cure = LogButton("HospitalLog", out hospitalBuilding.logControl).AddComponent<Cure>();
        cure.hospital = hospital;
        cure.gameManager = gameManager;
        cure.cost = 5;

        // Only Person 1 starts infected.
        AddPerson("Person 1", 0.5f, -7.5f, null).infected = true;
        AddPerson("Person 2", 1, -7, null);
        AddPerson("Person 3", 0, -7, null);
        AddPerson("Person 4", -1.5f, 0.5f, null);
        AddPerson("Person 5", 1.5f, 0.5f, null);
        AddPerson("Person 6", -7.5f, 7.5f, null);
        AddPerson("Person 7", 7.5f, 7.5f, null);
        AddPerson("Person 8", 0.5f, 3.5f, null);
        // The Grid is given the first scientist's transform, which starts on the Destiny West
        // spot.
        grid.person = AddScientist("Scientist 1", -6.5f, -4.5f, null, lab, hospital).transform;
        AddScientist("Scientist 2", 6.5f, -4.5f, null, lab, hospital);
        GameObject personPrefabs = Make("Person Prefabs");
        GameObject scientistPrefabs = Make("Scientist Prefabs");
        for (int i = 1; i <= 6; i++)
            AddPerson("Person Variant " + i, 0, 0, personPrefabs);
        for (int i = 1; i <= 2; i++)
            AddScientist("Scientist Variant " + i, 0, 0, scientistPrefabs, lab, hospital);
        // The holders are deactivated only after their variants are built. EngineLoop never starts
        // scripts on objects that are inactive in the hierarchy, so the variants stay dormant.
        personPrefabs.SetActive(false);
        scientistPrefabs.SetActive(false);

        Economy economy = gameManagerObject.AddComponent<Economy>();
        economy.gameManager = gameManagerObject;
        economy.lab = lab;
        economy.hospital = hospital;
        economy.personWorth = 5;
        economy.text1 = Label("Perk P1", perksMenu, "Worth +1: 300");
        economy.text2 = Label("Perk S1", perksMenu, "Science +1: 300, 25 science");
        economy.text3 = Label("Perk P2", perksMenu, "Worth +1: 1000");
        economy.text4 = Label("Perk S2", perksMenu, "Science +1: 1000, 50 science");

        Events events = gameManagerObject.AddComponent<Events>();
        events.gameManager = gameManagerObject;
        events.pauseMenu = pauseMenu;
        events.person = personPrefabs;
        events.scientist = scientistPrefabs;
        events.labDoor = labDoor;
        // Each name must be a public instance field of Events. Type.GetField without binding flags
        // finds no other kind, and a null result makes SetValue throw.
        Panels(events, canvas, "moneyEventCanvas", "scienceBreakthroughEventCanvas", "vaccineEventCanvas", "peopleEventCanvas", "conventionEventCanvas", "partyEventCanvas");

        Tutorial tutorial = Make("Tutorial").AddComponent<Tutorial>();
        tutorial.gameManager = gameManagerObject;
        tutorial.hospital = hospital;
        tutorial.pauseMenu = pauseMenu;
        tutorial.labMenu = labMenu;
        tutorial.hospitalMenu = hospitalMenu;
        tutorial.perksMenu = perksMenu;
        tutorial.cure = cureButton;
        tutorial.hire = Label("HireButton", labMenu, "Hire");
        tutorial.vaccineButton = Panel("VaccineButton", canvas);
        tutorial.person = personPrefabs;
        // The same rule holds for Tutorial. Each panel is named after the type and the field, for
        // example "Tutorial welcome".
        Panels(tutorial, canvas, "welcome", "drag", "lab", "lab2", "lab3", "lab4", "hospitalT", "hospitalT2", "hospitalT3", "hospitalT4", "patient", "patient2", "vaccine", "vaccine2", "vaccine3", "vaccine4");

        GameObject cameraObject = Make("Main Camera", 0, 0, "MainCamera");
        cameraObject.transform.position = new Vector3(0, 20, -20);
        // The camera at (0, 20, -20) looks along (0, -1, 1), which points straight at the origin,
        // 45 degrees down.
        cameraObject.transform.rotation = Quaternion.LookRotation(new Vector3(0, -1, 1));
        CameraController cameraController = cameraObject.AddComponent<CameraController>();
        // Camera.main needs this enabled camera on an object tagged MainCamera.
        cameraController.IsoCamera = cameraObject.AddComponent<Camera>();
        cameraController.IsoCamera.orthographicSize = 10;
        cameraController.gameManager = gameManagerObject;
        cameraController.pauseMenu = pauseMenu;

        // The crate is tagged Building but has no collider, so it does not block the grid.
        Make("Spawner", 7.5f, -7.5f).AddComponent<PrefabTest>().prefab = Colored("Crate", 7.5f, -6.5f, "Building");
    }

    /// <summary>
    /// The position is local. With no parent it is also the world position, always at height 0.
    /// </summary>
    static GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged", GameObject parent = null)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, 0, z);
        return made;
    }

    static GameObject Panel(string name, GameObject canvas, string tag = "Untagged")
    {
        GameObject panel = Make(name, 0, 0, tag, canvas);
        // A panel starts closed, so tag lookups skip it until it is opened.
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Gives each named GameObject field of the script a closed panel of its own.
    /// </summary>
    static void Panels(MonoBehaviour script, GameObject canvas, params string[] fields)
    {
        // For example, Events' moneyEventCanvas field gets an inactive panel named "Events
        // moneyEventCanvas".
        foreach (string field in fields)
            script.GetType().GetField(field).SetValue(script, Panel(script.GetType().Name + " " + field, canvas));
    }

    static GameObject Label(string name, GameObject parent, string text)
    {
        GameObject label = Make(name, 0, 0, "Untagged", parent);
        label.AddComponent<Text>().text = text;
        return label;
    }

    /// <summary>
    /// A log, always active, with its inactive template entry; returns the entry's button.
    /// </summary>
    static GameObject LogButton(string name, out TextLogControl log)
    {
        // The log object itself stays active at the root.
        log = Make(name).AddComponent<TextLogControl>();
        GameObject template = Panel(name + " Entry", log.gameObject);
        template.AddComponent<Text>();
        template.AddComponent<TextLogItem>();
        // The template field is private, so it is set through non-public reflection.
        typeof(TextLogControl).GetField("textTemplate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(log, template);
        // The button is a child of the inactive template, so it is inactive in the hierarchy too.
        return Make(name + " Button", 0, 0, "Untagged", template);
    }

    static GameObject Colored(string name, float x, float z, string tag, GameObject parent = null)
    {
        GameObject colored = Make(name, x, z, tag, parent);
        // Host.Describe reads the color from this renderer's material.
        colored.AddComponent<MeshRenderer>();
        colored.AddComponent<ChangeColor>();
        return colored;
    }

    /// <summary>
    /// A building that people walk around: a box collider on Grid's unwalkable layer.
    /// </summary>
    static GameObject Building(string name, float x, float z, string tag)
    {
        GameObject building = Colored(name, x, z, tag);
        building.layer = UnwalkableLayer;
        // A 3 x 1 x 3 box. For House 1 at (-3.5, -4.5) it spans x from -5 to -2 and z from -6 to
        // -3.
        building.AddComponent<BoxCollider>().size = new Vector3(3, 1, 3);
        return building;
    }

    static PersonController AddPerson(string name, float x, float z, GameObject parent)
    {
        GameObject person = Colored(name, x, z, "Person", parent);
        PersonController controller = person.AddComponent<PersonController>();
        Animator animator = person.AddComponent<Animator>();
        // A state played on this animator lasts 2 seconds of game time.
        animator.clipLength = 2;
        person.AddComponent<Dance>().animator = animator;
        // LabBuilding.PopScientist looks this child up by the name "Projector".
        Make("Projector", 0, 0, "Untagged", person).AddComponent<Projector>();
        controller.cube = Make("Body", 0, 0, "Untagged", person);
        // Host.Describe reads the body's renderer color, so the body needs one.
        controller.cube.AddComponent<MeshRenderer>();
        return controller;
    }

    static Scientist AddScientist(string name, float x, float z, GameObject parent, GameObject lab, GameObject hospital)
    {
        PersonController controller = AddPerson(name, x, z, parent);
        controller.gameObject.layer = ScientistLayer;
        // LabBuilding.OnMouseDown checks the controller's flag, so both flags are set.
        controller.isScientist = true;
        Scientist scientist = controller.gameObject.AddComponent<Scientist>();
        scientist.isScientist = true;
        scientist.Lab = lab;
        scientist.Hospital = hospital;
        return scientist;
    }
}
