/*
 * Hosts each flight-scene script alone on objects made with Scenes.Add and sets the fields, prefs
 * or inputs it reads. It then drives the player loop with Host.Frame or Host.Run and checks what
 * the script changed. The engine state is static, so the constructor clears the scene, PlayerPrefs
 * and input before every test. A test can therefore set InputGUI.showingMap without it leaking
 * into the next one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each flight-scene script hosted on the objects it expects, then frames of the player loop.</summary>
public class FlightScriptTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs once before each test.
    /// </summary>
    public FlightScriptTests() => Helper.NewScene();

    [Fact]
    public void LayerCullingSetsDistancesAndLightsOnlyNearRunwayFlares()
    {
        Camera main = Scenes.Add<Camera>("Main Camera");
        Scenes.Add<PlaneBody>("AIRPLANE").transform.position = new Vector3(0, 0, 0);
        LensFlare near = Scenes.Add<LensFlare>("near flare");
        LensFlare far = Scenes.Add<LensFlare>("far flare");
        LensFlare other = Scenes.Add<LensFlare>("other layer");
        // Both flares share layer 25, whose cull distance is asserted as 2000. The near flare at
        // 1500 lies inside it and the far one at 2500 outside; the third flare stays on layer 0 at
        // 2500.
        near.gameObject.layer = far.gameObject.layer = 25;
        near.transform.position = new Vector3(0, 0, 1500);
        far.transform.position = new Vector3(0, 0, 2500);
        other.transform.position = new Vector3(0, 0, 2500);
        // Starting the near flare disabled shows that the script turns flares on, not only off.
        near.enabled = false;
        Scenes.Add<CameraLayerCulling>("culling");

        Host.Run(0.2f);

        Assert.Equal(3000f, main.layerCullDistances[14]);
        Assert.Equal(3000f, main.layerCullDistances[26]);
        Assert.Equal(2000f, main.layerCullDistances[25]);
        Assert.Equal(30000f, main.layerCullDistances[4]);
        Assert.Equal(0f, main.layerCullDistances[0]);
        Assert.True(main.layerCullSpherical);
        Assert.True(near.enabled);
        Assert.False(far.enabled);
        Assert.True(other.enabled);
    }

    [Fact]
    public void LocalClampKeepsOnlyFlaggedAxesInRange()
    {
        Transform parent = new GameObject("rig").transform;
        // Moving the parent to 100 on each axis shows that the clamp works on local, not world,
        // coordinates.
        parent.position = new Vector3(100, 100, 100);
        CameraLocalClamp clamp = Scenes.Add<CameraLocalClamp>("cam", parent);
        clamp.clampX = clamp.clampZ = true;
        clamp.transform.localPosition = new Vector3(20, 50, -30);

        Host.Frame();

        // Only X and Z are flagged, so 20 and -30 clamp to 10 and -10 while Y keeps 50.
        Assert.Equal(new Vector3(10, 50, -10), clamp.transform.localPosition);
    }

    [Fact]
    public void CameraOffsetEasesHeightTowardFlyingOffset()
    {
        Scenes.Add<PlaneBody>("AIRPLANE");
        CameraOffset offset = Scenes.Add<CameraOffset>("cam");

        // A single half-second frame is expected to leave the local height at 1.25, checked to
        // four decimal places.
        Host.Frame(0.5f);

        Assert.Equal(1.25f, offset.transform.localPosition.y, 4);
    }

    [Fact]
    public void CloudsFollowAmbientLight()
    {
        CloudsToy clouds = Scenes.Add<CloudsToy>("clouds");
        clouds.gameObject.AddComponent<CloudsToyCloudsBridge>();
        RenderSettings.ambientLight = new Color(0.6f, 0.4f, 0.2f, 1f);

        Host.Frame();

        Assert.Equal(RenderSettings.ambientLight, clouds.MainColor);
        Assert.Equal(RenderSettings.ambientLight * 0.5f, clouds.SecondColor);
        Assert.Equal(Color.white, clouds.CloudColor);
    }

    [Fact]
    public void TowerCameraLooksAtPlaneWithPivotBehindIt()
    {
        Scenes.Add<PlaneBody>("AIRPLANE").transform.position = new Vector3(30, 0, 40);
        ControlTowerCam tower = Scenes.Add<ControlTowerCam>("tower");
        Transform pivot = new GameObject("pivot").transform;
        pivot.parent = tower.transform;

        Host.Run(0.1f);

        // With the tower at the origin, the plane at (30, 0, 40) is 50 away. That makes the
        // asserted forward direction (0.6, 0.8), and the pivot's (15, 20) lies halfway to the
        // plane.
        Assert.Equal(15f, pivot.position.x, 3);
        Assert.Equal(20f, pivot.position.z, 3);
        Assert.Equal(0.6f, tower.transform.forward.x, 3);
        Assert.Equal(0.8f, tower.transform.forward.z, 3);
    }

    [Fact]
    public void StatisticsCountTimeMilesOneLandingOneCrashAndKeepTotals()
    {
        // Four landings are already saved, so the one landing counted here gives the total of 5
        // asserted below.
        PlayerPrefs.SetFloat("PLAYER_TOTAL_FLIGHT_LANDINGS", 4f);
        PlaneBody plane = Scenes.Add<PlaneBody>("AIRPLANE");
        Scenes.Add<InputGUI>("gui");
        Text text = Scenes.Add<Text>("stats");
        GameStatistics stats = text.gameObject.AddComponent<GameStatistics>();
        stats.uiText = text;

        // 3600 mph is one mile a second, so 2.5 s covers about 2.5 miles; both the shown and the
        // saved miles are expected as 2.
        plane.metrics.mph = 3600f;
        Host.Run(2.5f);
        // Landing at 3 mph counts the one landing. Lifting off at 10 mph and landing again with
        // the engine not ok is expected as the one crash, not a second landing.
        plane.dynamics.planeIsLanded = true;
        plane.metrics.mph = 3f;
        Host.Run(0.1f);
        plane.dynamics.planeIsLanded = false;
        plane.metrics.mph = 10f;
        Host.Run(0.1f);
        plane.dynamics.planeIsLanded = true;
        plane.metrics.mph = 3f;
        plane.engine.is_ok = false;
        Host.Run(0.1f);

        // Colour tags are stripped, leaving session time, miles and landings, a blank line, then
        // the totals of time, miles, landings and crashes.
        string[] lines = text.text.Replace("<color=yellow>", "").Replace("</color>", "").Split('\n');
        Assert.Equal(new[] { "00:00:02", "2", "1", "", "00:00:02", "2", "5", "1" }, lines.Take(8));
        Assert.Equal("UI Camera", stats.gameObject.name);

        // Destroy acts after the frame's update loop, so the saved totals are read only after one
        // Host.Frame.
        Object.Destroy(stats);
        Host.Frame();
        Assert.Equal(5f, PlayerPrefs.GetFloat("PLAYER_TOTAL_FLIGHT_LANDINGS"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("PLAYER_TOTAL_FLIGHT_MILES"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("PLAYER_TOTAL_FLIGHT_TIME"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("PLAYER_TOTAL_FLIGHT_CRASHES"));
    }

    [Fact]
    public void CockpitMeshHiddenOnlyInCockpitView()
    {
        CameraController controller = Scenes.Add<CameraController>("cameras");
        MeshRenderer mesh = Scenes.Add<MeshRenderer>("cockpit");
        mesh.gameObject.AddComponent<HideInCockpitView>();

        controller.cameraMode = CameraMode.Cockpit;
        Host.Frame();
        Assert.False(mesh.enabled);
        controller.cameraMode = CameraMode.Chase;
        Host.Frame();
        Assert.True(mesh.enabled);
    }

    [Fact]
    public void SharpenerSetsMainTextureMipmapBias()
    {
        MeshRenderer r = Scenes.Add<MeshRenderer>("ground");
        r.material.SetTexture("_MainTex", new Texture2D(4, 4));
        r.gameObject.AddComponent<MaterialSharpener>();

        Host.Frame();

        Assert.Equal(-0.75f, r.material.GetTexture("_MainTex").mipMapBias);
    }

    [Fact]
    public void MultiCamSwitchesCockpitCameraAndMasksAndTurnsBothOffOnTheMap()
    {
        CameraController controller = Scenes.Add<CameraController>("cameras");
        Camera main = Scenes.Add<Camera>("Main Camera");
        main.fieldOfView = 45f;
        // The cockpit camera, a child of the main one, is expected to copy its 45 degree field of
        // view.
        Camera cockpit = Scenes.Add<Camera>("cockpit camera", main.transform);
        MultiCamManager manager = cockpit.gameObject.AddComponent<MultiCamManager>();
        // Distinct masks 1 and 2 show which one the main camera uses in each mode.
        manager.mainCamLayers = 1;
        manager.mainCamLayersCockpit = 2;

        controller.cameraMode = CameraMode.Cockpit;
        Host.Frame();
        Assert.Equal(2, main.cullingMask);
        Assert.True(cockpit.enabled);
        Assert.Equal(45f, cockpit.fieldOfView);

        controller.cameraMode = CameraMode.Chase;
        Host.Frame();
        Assert.Equal(1, main.cullingMask);
        Assert.True(main.enabled);
        Assert.False(cockpit.enabled);

        // Showing the map turns off both cameras; Helper.NewScene sets the flag back to false for
        // later tests.
        InputGUI.showingMap = true;
        Host.Frame();
        Assert.False(main.enabled);
        Assert.False(cockpit.enabled);
    }

    [Fact]
    public void MeshDamageAddsScaledDeformersThenCleansUp()
    {
        MeshFilter filter = Scenes.Add<MeshFilter>("wing");
        NoiseMeshDamage noiseDamage = filter.gameObject.AddComponent<NoiseMeshDamage>();
        SpherifyMeshDamage spherifyDamage = filter.gameObject.AddComponent<SpherifyMeshDamage>();
        // A multiplier of 2 on both scripts scales the deformer values asserted after the first
        // frame.
        noiseDamage.multiplier = spherifyDamage.multiplier = 2f;

        Host.Frame();

        MegaModifyObject mega = filter.GetComponent<MegaModifyObject>();
        Assert.NotNull(mega.cachedMesh);
        // The modifier is expected to work on its own copy, not on the filter's mesh.
        Assert.NotSame(filter.mesh, mega.cachedMesh);
        Assert.Equal(0.44f, filter.GetComponent<MegaNoise>().Strength.y, 5);
        Assert.Equal(65.14f, filter.GetComponent<MegaSpherify>().percent, 3);
        Assert.Equal(5.94f, filter.GetComponent<MegaSpherify>().FallOff, 3);

        // The deformers go one frame before the modifier and the damage scripts, so each frame
        // removes one step of the clean-up.
        Host.Frame();

        Assert.Null(filter.GetComponent<MegaNoise>());
        Assert.Null(filter.GetComponent<MegaSpherify>());
        Host.Frame();
        Assert.Null(filter.GetComponent<MegaModifyObject>());
        Assert.Null(filter.GetComponent<NoiseMeshDamage>());
        Assert.Null(filter.GetComponent<SpherifyMeshDamage>());
    }

    [Fact]
    public void BooleansKeptAsZeroOrOne()
    {
        PlayerPrefsBooleans.SetBool("FLAG", true);
        Assert.Equal(1, PlayerPrefs.GetInt("FLAG"));
        Assert.True(PlayerPrefsBooleans.GetBool("FLAG", false));
        // Any stored value other than 1, such as 2, reads as false, and a missing key gives the
        // default passed in.
        PlayerPrefs.SetInt("FLAG", 2);
        Assert.False(PlayerPrefsBooleans.GetBool("FLAG"));
        Assert.True(PlayerPrefsBooleans.GetBool("MISSING", true));
    }

    [Fact]
    public void SceneAwakeSetsCom()
    {
        // No frame runs: Scene.com is expected to be set as soon as the component is added.
        Scene scene = Scenes.Add<Scene>("_Scene");

        Assert.Same(scene, Scene.com);
    }

    [Fact]
    public void SkyboxRotationAdvancesAndWrapsPast360()
    {
        SkyBoxRevolver revolver = Scenes.Add<SkyBoxRevolver>("sky");
        revolver.skyboxMat = new Material();
        revolver.rotationSpeed = 100f;

        // At 100 degrees a second, 4 s gives 400, which wraps past 360 to the asserted 40.
        Host.Run(4f, 0.5f);

        Assert.Equal(40f, revolver.skyboxMat.GetFloat("_Rotation"), 3);
    }
}
