// The Unity player's part: the scenes and prefabs that the game's scripts are wired into, built as
// code in place of the editor's files. No art: every object is a blank placeholder, named as the
// commands name it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The static constructor registers the scenes on first use of the class, which is the BuildPrefabs
/// call in Launch, so they exist before PlayerLoop.Boot loads scene 0.
/// </summary>
static class Scenes
{
    /// <summary>
    /// The cars of PlayerValues.visualUpdate, in that order.
    /// </summary>
    static readonly string[] carNames = { "AE86", "240SX", "FRLD", "E36", "EVO", "WRX", "S15", "RX7", "GT86", "SPR",
        "M1", "G35", "CLA45", "FRS", "Z370", "R34", "GS", "SXT", "R35", "RWB" };
    /// <summary>
    /// The highlight for a chosen option, with open for the others; Visuals, Options and every menu
    /// button get the same pair.
    /// </summary>
    static readonly Color selected = new Color(1f, 0.6f, 0f);
    static readonly Color open = Color.white;
    /// <summary>
    /// bodyMATE, bodyGLOSS, bodyMETALLIC, bodyCHROME, rimsMATE, rimsGLOSS, rimsMETALLIC, rimsCHROME: the
    /// assets that Visuals and the cars share.
    /// </summary>
    static Material[] materials;
    /// <summary>
    /// One material shared by the preview colorer and the Renderer on the Preview object, so show
    /// prints the colour the picker sends to the preview.
    /// </summary>
    static Material previewMaterial;

    /// <summary>
    /// The build order: the preloader, the garage, the six tracks of ToTracks.
    /// </summary>
    static Scenes()
    {
        // Registration order is the build order: PreLoader is scene 0, the one Boot loads,
        // Garage_scene is 1 and the tracks follow from 2.
        SceneManager.AddScene("PreLoader", () => Add<PreLoader>("PreLoader"));
        SceneManager.AddScene("Garage_scene", Garage);
        // Every track is built by the same method, so all six hold the same objects.
        foreach (string track in new[] { "Waterfront", "Mountains", "Green_Track", "City", "DriftTrack", "tt" })
            SceneManager.AddScene(track, Track);
    }

    /// <summary>
    /// The assets, new at each launch: the materials, 16 rims, a caliper, and MENUCARS/car and CARS/car.
    /// </summary>
    public static void BuildPrefabs()
    {
        // Materials are new at each launch, so colours set during one launch start blank at the
        // next. Indices 0 to 3 are the body finishes and 4 to 7 the rim finishes, the order the
        // tuple assignments below rely on.
        materials = new[] { "bodyMATE", "bodyGLOSS", "bodyMETALLIC", "bodyCHROME", "rimsMATE", "rimsGLOSS", "rimsMETALLIC", "rimsCHROME" }
            .Select(name => new Material { name = name }).ToArray();
        previewMaterial = new Material { name = "preview" };
        // Rims are stored as RIMS/0 to RIMS/15.
        Transform[] rims = new Transform[16];
        for (int i = 0; i < rims.Length; i++)
        {
            rims[i] = new GameObject("Rim" + i).transform;
            // A Mesh child with a Renderer gives each rim something to paint.
            Add<Renderer>("Mesh", rims[i]);
            Resources.Add("RIMS/" + i, rims[i].gameObject);
        }
        var caliper = new GameObject("Caliper");
        Resources.Add("CALIPER", caliper);
        // Each car is built twice, the MENUCARS one and the CARS one, so changes to one object
        // never touch the other.
        foreach (string carName in carNames)
        {
            Resources.Add("MENUCARS/" + carName, Car(carName, rims, caliper.transform));
            Resources.Add("CARS/" + carName, Car(carName, rims, caliper.transform));
        }
    }

    static GameObject Car(string carName, Transform[] rims, Transform caliper)
    {
        var car = new GameObject(carName);
        // 40 is the largest steering angle, a value the vehicle physics would otherwise supply.
        car.AddComponent<RCC_CarControllerV3>().steerAngle = 40f;
        var look = car.AddComponent<VisualLoader>();
        look.thisCarName = carName;
        (look.bodyMATE, look.bodyGLOSS, look.bodyMETALLIC, look.bodyCHROME) = (materials[0], materials[1], materials[2], materials[3]);
        look.bodyParts = new[] { Add<Renderer>("Bodywork", car.transform).gameObject };
        Transform wheels = Obj("Wheels", car.transform).transform;
        // Wheels sit 0.8 to each side and 1.3 forward or back at height 0.3, named front/rear
        // left/right.
        foreach (var (wheel, x, z) in new[] { ("FL", -0.8f, 1.3f), ("FR", 0.8f, 1.3f), ("RL", -0.8f, -1.3f), ("RR", 0.8f, -1.3f) })
            Obj(wheel, wheels).transform.localPosition = new Vector3(x, 0.3f, z);
        var calipers = car.AddComponent<CaliperRotator>();
        calipers.thisCarName = carName;
        calipers.wheels = wheels;
        calipers.rimPrefabs = rims;
        calipers.brakePrefab = caliper;
        (calipers.rimsMATE, calipers.rimsGLOSS, calipers.rimsMETALLIC, calipers.rimsCHROME) = (materials[4], materials[5], materials[6], materials[7]);
        return car;
    }

    static void Garage()
    {
        var general = Add<General>("General");
        Transform carPlace = Obj("CarPlace").transform;
        // The car spot is 6 units ahead, turned 150 degrees about the vertical axis.
        carPlace.position = new Vector3(0, 0, 6);
        carPlace.rotation = Quaternion.Euler(0, 150, 0);

        Transform dealership = Obj("Dealership").transform;
        var cars = Add<Cars>("Cars", dealership);
        general.cars = cars;
        cars.carPlace = carPlace;
        cars.carNames = carNames;
        // Prices rise by 5000 along carNames: AE86 (i = 0) costs 10000, 240SX 15000, RWB (i = 19)
        // 105000.
        cars.carPrices = carNames.Select((carName, i) => 10000 + 5000 * i).ToArray();
        // Buy shows the price and calls buyCar; Locked gets no handler, so it has no Button
        // component and a click does nothing.
        cars.canBuy = Button("Buy", dealership, "Price", out cars.canBuyText, cars.buyCar);
        cars.cantBuy = Button("Locked", dealership, "Price", out cars.cantBuyText);
        cars.selectCar = Button("Select", dealership, "Label", out cars.selected, cars.selectCarFunc);
        cars.testDrive = Button("TestDrive", dealership, "Label", out Text testDriveLabel, cars.testDriveCar);
        testDriveLabel.text = "TEST DRIVE";
        cars.cash = Add<Text>("Cash", dealership);

        Transform partsPanel = Obj("Parts").transform;
        var parts = partsPanel.gameObject.AddComponent<Parts>();
        parts.cars = cars;
        parts.cash = Add<Text>("Cash", partsPanel);
        // Each part gets its own Buy and Locked buttons and a Stage text as children of the part
        // object; the part names are the tuning elements that RCC_CarControllerV3 loads.
        PartData Part(string partName)
        {
            var part = Add<PartData>(partName, partsPanel);
            part.cars = cars;
            part.buttonCanBuy = Button("Buy", part.transform, "Price", out _, part.buyUpgrade);
            part.buttonCantBuy = Button("Locked", part.transform, "Price", out _);
            part.stageText = Add<Text>("Stage", part.transform).gameObject;
            return part;
        }
        parts.engine = Part("ENGINE");
        parts.turbo = Part("TURBO");
        parts.brakes = Part("BRAKES");
        parts.gearbox = Part("TRANSMISSION");
        parts.weight = Part("WEIGHT");

        Transform tuning = Obj("Tuning").transform;
        // Each tuple is the slider's name, the TuningSlider method that writes its label, and the
        // slider's maximum: camber 20, brake pressure, bias and turbo 100, suspension 34.
        foreach (var (element, labelMethod, max) in new[] { ("FRONTCAMBER", "FrontCamber", 20), ("REARCAMBER", "RearCamber", 20),
            ("BRAKEPRESSURE", "BrakePressureText", 100), ("BRAKEBIAS", "BrakeBalance", 100), ("TURBOPSI", "TurboText", 100),
            ("FRONTSUSPENSION", "FrontSuspension", 34), ("REARSUSPENSION", "RearSuspension", 34) })
        {
            var slider = Add<Slider>(element, tuning);
            slider.maxValue = max;
            var tuner = slider.gameObject.AddComponent<TuningSlider>();
            tuner.cars = cars;
            tuner.label = Add<Text>("Label", slider.transform);
            // The label method is bound by name, so CreateDelegate throws ArgumentException while
            // the garage is built if TuningSlider has no matching parameterless void method.
            var showLabel = (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), tuner, labelMethod);
            // valChanged is added before the label method, so on each change it runs first and the
            // label is written after it.
            slider.onValueChanged.AddListener(value => tuner.valChanged());
            slider.onValueChanged.AddListener(value => showLabel());
        }

        Transform visualsPanel = Obj("Visuals").transform;
        var visuals = visualsPanel.gameObject.AddComponent<Visuals>();
        (visuals.bodyMATE, visuals.bodyGLOSS, visuals.bodyMETALLIC, visuals.bodyCHROME) = (materials[0], materials[1], materials[2], materials[3]);
        (visuals.rimsMATE, visuals.rimsGLOSS, visuals.rimsMETALLIC, visuals.rimsCHROME) = (materials[4], materials[5], materials[6], materials[7]);
        visuals.cars = cars;
        visuals.selected = selected;
        visuals.open = open;
        var picker = Add<ColorPicker>("ColorPicker", visualsPanel);
        picker.hueSlider = Add<Slider>("Hue", picker.transform);
        picker.boxSlider = Add<SVBoxSlider>("SVBox", picker.transform);
        // The back-link lets SVBoxSlider.SetPoint hand the chosen point to the picker.
        picker.boxSlider.picker = picker;
        visuals.picker = picker;
        visuals.boxSlider = picker.boxSlider;
        visuals.BodyIM = Add<Image>("Body", visualsPanel);
        visuals.RimsIM = Add<Image>("Rims", visualsPanel);
        visuals.MateIM = Add<Image>("Mate", visualsPanel);
        visuals.GlossIM = Add<Image>("Gloss", visualsPanel);
        visuals.MetallicIM = Add<Image>("Metallic", visualsPanel);
        visuals.ChromeIM = Add<Image>("Chrome", visualsPanel);
        var preview = Add<colorer>("Preview", visualsPanel);
        preview.mat = previewMaterial;
        preview.picker = picker;
        preview.gameObject.AddComponent<Renderer>().material = previewMaterial;
        // Each colour change reaches Visuals first, then the preview.
        picker.onValueChanged.AddListener(visuals.UpdateColor);
        picker.onValueChanged.AddListener(preview.UpdateColor);

        Transform optionsPanel = Obj("Options").transform;
        var options = optionsPanel.gameObject.AddComponent<Options>();
        options.selected = selected;
        options.open = open;
        (options.AT, options.MN, options.LOW, options.MED, options.HI) = (Add<Image>("AT", optionsPanel), Add<Image>("MN", optionsPanel),
            Add<Image>("LOW", optionsPanel), Add<Image>("MED", optionsPanel), Add<Image>("HI", optionsPanel));

        Transform tracksPanel = Add<ToTracks>("Tracks").transform;

        // The panels are closed at load; the menu's buttons open them.
        Transform menu = Obj("Menu").transform;
        // Each panel starts closed and gets a menu button named after it, for example
        // DealershipButton or TracksButton.
        foreach (Transform panel in new[] { dealership, partsPanel, tuning, visualsPanel, optionsPanel, tracksPanel })
        {
            panel.gameObject.SetActive(false);
            var button = Add<Image>(panel.name + "Button", menu).gameObject.AddComponent<ChangeButtonColor>();
            button.selected = selected;
            button.open = open;
        }
    }

    static void Track()
    {
        var camera = Add<RCC_Camera>("Camera");
        var spawn = Add<SpawnPoint>("SpawnPoint");
        spawn.camera = camera;
        // Cars spawn at (12, 0, -40), turned 90 degrees about the vertical axis.
        spawn.transform.position = new Vector3(12, 0, -40);
        spawn.transform.rotation = Quaternion.Euler(0, 90, 0);
        Add<SpeedController>("SpeedController").carCamera = camera;
        var particles = Add<ParticleSystem>("Particles");
        particles.gameObject.AddComponent<ParticleSpeedController>().system = particles;
        Add<RCC_ResetScene>("ResetScene");
        var zones = Add<RCC_AIBrakeZonesContainer>("BrakeZones");
        // The container has no rotation or scale, so zone positions are offsets from (0, 0, 100):
        // BrakeZone1 ends up at (0, 0, 120) and BrakeZone2 at (30, 0, 160).
        zones.transform.position = new Vector3(0, 0, 100);
        zones.brakeZones.Add(Zone("BrakeZone1", zones.transform, new Vector3(0, 0, 20), 0, new Vector3(12, 2, 8)));
        Transform turned = Zone("BrakeZone2", zones.transform, new Vector3(30, 0, 60), 90, new Vector3(10, 2, 5));
        // The scale is set on the zone's own transform, so its position stays where Zone put it.
        turned.localScale = new Vector3(2, 1, 1);
        zones.brakeZones.Add(turned);
    }

    static Transform Zone(string name, Transform container, Vector3 position, float turn, Vector3 size)
    {
        // Each zone is a BoxCollider of the given size under the container, with RCC_AIBrakeZone
        // added to the same object.
        var zone = Add<BoxCollider>(name, container);
        zone.size = size;
        zone.transform.localPosition = position;
        zone.transform.localRotation = Quaternion.Euler(0, turn, 0);
        zone.gameObject.AddComponent<RCC_AIBrakeZone>();
        return zone.transform;
    }

    static GameObject Obj(string name, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        // Without a parent the object stays at the scene root, where new GameObject puts it. With
        // worldPositionStays false, positions set afterwards are local to the parent.
        if (parent != null)
            gameObject.transform.SetParent(parent, false);
        return gameObject;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// A button: an Image with a Text under it; a click calls the handler, if it has one.
    /// </summary>
    static GameObject Button(string name, Transform parent, string labelName, out Text label, UnityAction click = null)
    {
        var button = Add<Image>(name, parent).gameObject;
        label = Add<Text>(labelName, button.transform);
        // Without a handler no Button component is added, so the object is only an Image with its
        // label.
        if (click != null)
            button.AddComponent<Button>().onClick.AddListener(click);
        return button;
    }
}
