/*
 * Builds each scene's objects in code and registers one builder per scene name with Host, so
 * SceneManager.LoadScene, and LoadLevel loading the scene named in PlayerPrefs, can find them.
 * Intro and Flight create their objects and wire the references between them directly. MainMenu
 * first sets the menu's plane and its aircraft and location lists. Then, through reflection, it
 * fills the still-empty public AudioClip, GameObject and component fields of MainMenuUI, placing
 * each new object under the panel named by the latest Header seen. ExampleFlightModel, added to
 * the plane in Flight, moves the plane forward in each FixedUpdate and writes speed and heading
 * into PlaneBody.metrics for the other scripts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes built in code, as the scene files would hold them: "Intro", "Main Menu" and,
/// under each location's level name, the flight scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name becomes both a button object's name and the tail of the plane's resource path
    /// under Prefabs/Planes, so the stored path uses exactly this text.
    /// </summary>
    public static readonly string[] Aircraft = { "A10C Thunderbolt", "Pitts", "Challenger", "Lancer H5", "Douglas DC3", "Curtis P40E", "Robin DR400", "F18" };
    /// <summary>
    /// Each name is at once a registered scene name, the location's menu label and its
    /// loadLevelCode, so the level code a menu choice carries is a scene that Register has added.
    /// </summary>
    public static readonly string[] Levels = { "San Fransisco", "Channel Islands" };

    // The main menu's references sit under the panel of the screen whose header declares them.
    static readonly Dictionary<string, string> panels = new Dictionary<string, string>
    {
        ["Plane Loader"] = "loaderPanel", ["Main Menu Screen"] = "mainMenuButtons", ["Aircraft Screen"] = "selectAircraft",
        ["Location Screen"] = "selectLocation", ["Conditions Screen"] = "selectConditions",
        ["Settings Screen"] = "selectSettings", ["Rate App Screen"] = "rateApp",
    };

    public static void Register()
    {
        Host.RegisterScene("Intro", Intro);
        Host.RegisterScene("Main Menu", MainMenu);
        // Every level shares the one Flight builder; their scenes differ only by name.
        foreach (string level in Levels) Host.RegisterScene(level, Flight);
    }

    static GameObject New(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        // A null parent leaves the object at the root of the scene.
        g.transform.parent = parent;
        return g;
    }

    /// <summary>A new object with the component, as a scene would hold it.</summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component => New(name, parent).AddComponent<T>();

    static void Intro()
    {
        IntroScreen intro = Add<IntroScreen>("Intro Canvas");
        intro.logo = Add<Image>("Logo", intro.transform);
        intro.text = Add<Text>("Text", intro.transform);
        intro.text.text = "presents";
    }

    static void MainMenu()
    {
        MainMenuUI menu = Add<MainMenuUI>("Main Menu Canvas");
        menu.thePlanePivot = new GameObject("Plane Pivot").transform;
        // The menu plane's prefab file must exist under Resources; Load gives null when it is
        // missing.
        menu.thePlane = Object.Instantiate(Resources.Load("MainMenu/Planes/MENUPLANE - A10C Thunderbolt") as GameObject);
        menu.thePlane.transform.parent = menu.thePlanePivot;
        menu.info = Aircraft.Select(a => new MainMenuUI.AircraftInfo
        {
            aircraft = a, planeResourcesFilepath = "Prefabs/Planes/" + a, buttonImage = Add<Image>(a, menu.transform),
        }).ToArray();
        menu.locationInfo = Levels.Select(l => new MainMenuUI.LocationInfo
        {
            locationMenuLabel = l, loadLevelCode = l, locationCode = l + " Airport", buttonImage = Add<Image>(l, menu.transform),
        }).ToArray();
        // Each location's sprite is named after its level code, e.g. the sprite of "Channel
        // Islands" is named "Channel Islands".
        foreach (MainMenuUI.LocationInfo l in menu.locationInfo) l.buttonImage.sprite = new Sprite { name = l.loadLevelCode };

        Transform parent = menu.transform;
        // Fields are taken in the order reflection gives them. A Header sets the parent for its
        // own field and for those after it, up to the next Header. A header not in panels falls
        // back to the canvas, and the panel field named for a header must already hold an object
        // when that header is reached.
        foreach (FieldInfo f in typeof(MainMenuUI).GetFields())
        {
            string header = f.GetCustomAttribute<HeaderAttribute>()?.header;
            if (header != null)
                parent = panels.TryGetValue(header, out string panel) ? ((GameObject)typeof(MainMenuUI).GetField(panel).GetValue(menu)).transform : menu.transform;
            // Fields set above (plane, pivot, info and locationInfo) and any others that already
            // hold a value are kept; fields of other types stay null.
            if (f.GetValue(menu) != null) continue;
            if (f.FieldType == typeof(AudioClip)) f.SetValue(menu, new AudioClip { name = f.Name });
            else if (f.FieldType == typeof(GameObject)) f.SetValue(menu, New(f.Name, parent));
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(menu, New(f.Name, parent).AddComponent(f.FieldType));
        }
    }

    static void Flight()
    {
        PlaneBody plane = Add<PlaneBody>("AIRPLANE");
        // The plane starts 600 up and 2500 along z, inside the map box that spans -3000 to 3000.
        plane.transform.position = new Vector3(0, 600, 2500);
        plane.gameObject.AddComponent<ExampleFlightModel>();
        Add<HideInCockpitView>("Cockpit", plane.transform).gameObject.AddComponent<MeshRenderer>();
        MeshFilter wing = Add<MeshFilter>("Wing", plane.transform);
        wing.gameObject.AddComponent<MeshRenderer>();
        wing.gameObject.AddComponent<NoiseMeshDamage>();
        wing.gameObject.AddComponent<SpherifyMeshDamage>();

        // As a child of the plane, 12 units behind it, the main camera follows the plane with no
        // code of its own.
        Camera main = Add<Camera>("Main Camera", plane.transform);
        main.transform.localPosition = new Vector3(0, 0, -12);
        foreach (System.Type t in new[] { typeof(CameraController), typeof(CameraOffset), typeof(CameraLocalClamp), typeof(CameraLayerCulling) })
            main.gameObject.AddComponent(t);
        MultiCamManager cockpit = Add<Camera>("Cockpit Camera", main.transform).gameObject.AddComponent<MultiCamManager>();
        // Layer 8 is kept apart: mainCamLayers is every layer but 8 (~256 = -257), and
        // mainCamLayersCockpit is layer 8 alone (256).
        cockpit.mainCamLayers = ~(1 << 8);
        cockpit.mainCamLayersCockpit = 1 << 8;

        Add<InputGUI>("GUI");
        Text statistics = Add<Text>("Statistics");
        statistics.gameObject.AddComponent<GameStatistics>().uiText = statistics;

        Add<Scene>("_Scene");
        // Four tiles in a 2 by 2 grid, 3000 apart: i = 0..3 gives x = -1500, 1500, -1500, 1500 and
        // z = -1500, -1500, 1500, 1500.
        for (int i = 0; i < 4; i++) Add<TileStream>("Tile " + i).transform.position = new Vector3(i % 2 * 3000 - 1500, 0, i / 2 * 3000 - 1500);
        MeshRenderer bounds = Add<MeshRenderer>("_MapBounds");
        // Renderer.bounds spans a unit cube under the transform, so this scale makes the map box
        // run from -3000 to 3000 in x and z, around all four tile centres.
        bounds.transform.localScale = new Vector3(6000, 1, 6000);
        bounds.gameObject.AddComponent<BoxCollider>();
        bounds.gameObject.AddComponent<MapBounds>();
        Map map = Add<Camera>("Map Camera").gameObject.AddComponent<Map>();
        map.transform.position = new Vector3(0, 1000, 0);
        map.planeMiniMap = new GameObject("Plane Marker").transform;
        map.planeMiniMap.parent = map.transform;

        ControlTowerCam tower = Add<ControlTowerCam>("Control Tower");
        tower.transform.position = new Vector3(150, 30, 0);
        Add<Camera>("Tower Pivot", tower.transform);
        for (int i = 0; i < 5; i++)
        {
            LensFlare flare = Add<LensFlare>("Runway Flare " + i);
            flare.gameObject.layer = 25;
            // Five flares along z at -2000, -1000, 0, 1000 and 2000.
            flare.transform.position = new Vector3(0, 0, i * 1000 - 2000);
        }

        Add<CloudsToy>("Clouds").gameObject.AddComponent<CloudsToyCloudsBridge>();
        Add<SkyBoxRevolver>("Skybox").skyboxMat = new Material { name = "Skybox" };
        MeshRenderer ground = Add<MeshRenderer>("Ground");
        ground.material.SetTexture("_MainTex", new Texture2D(512, 512));
        ground.gameObject.AddComponent<MaterialSharpener>();
    }
}

/// <summary>
/// The example's stand-in for the flight model, which is not part of the scripts: flies the plane
/// straight on at a steady speed and sets the state that the scripts read.
/// </summary>
public class ExampleFlightModel : MonoBehaviour
{
    public float mph = 150f;

    void FixedUpdate()
    {
        // Needs a PlaneBody on the same object, as Flight adds the two together.
        PlaneBody body = GetComponent<PlaneBody>();
        // Both speeds get the same value, so the shown speed is this one whichever of the two
        // InputGUI.useUIMPH picks.
        body.metrics.mph = body.metrics.uiMPH = mph;
        body.metrics.compass = transform.localEulerAngles.y;
        // 0.44704 turns miles per hour into units per second: 150 mph gives 67.056, about 1.12
        // units a frame at 1/60 s.
        transform.position += transform.forward * (mph * 0.44704f * Time.deltaTime);
    }
}
