/*
 * Loads the first registered level through SceneManager and tests the map scripts on the plane
 * found there. It covers the bounds that wrap the plane to the far side, and the map camera that
 * the ToggleMap button shows, panned and zoomed by axes and touches. The plane's flight model is
 * switched off, so only the test and the map code move it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Map bounds and the minimap in the flight scene as the example builds it.</summary>
public class MapTests
{
    readonly PlaneBody plane;

    public MapTests()
    {
        Helper.NewScene();
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Levels[0]);
        plane = Object.FindObjectsOfType<PlaneBody>()[0];
        plane.GetComponent<ExampleFlightModel>().enabled = false;
    }

    [Fact]
    public void BoundsWrapPlaneToFarSideFromTwoSecondsAndRaiseIt()
    {
        plane.transform.position = new Vector3(-3100, 100, 0);
        Host.Run(1.9f);
        // At 1.9 s the plane is still outside at -3100; by 2.6 s it has wrapped to 2975 on the far
        // side and been raised from 100 to 500.
        Assert.Equal(new Vector3(-3100, 100, 0), plane.transform.position);

        Host.Run(0.7f);
        Assert.Equal(new Vector3(2975, 500, 0), plane.transform.position);

        plane.transform.position = new Vector3(0, 800, 3100);
        Host.Run(0.6f);
        // Already at 800, the plane keeps its height, so the raise never lowers it.
        Assert.Equal(new Vector3(0, 800, -2975), plane.transform.position);
    }

    [Fact]
    public void MapButtonShowsPansZoomsWithinBoundsAndHides()
    {
        Camera main = GameObject.Find("Main Camera").GetComponent<Camera>();
        Camera cockpit = GameObject.Find("Cockpit Camera").GetComponent<Camera>();
        CameraController.cc.cameraMode = CameraMode.Cockpit;
        plane.metrics.compass = 90f;
        Host.Run(0.1f);
        Camera map = Map.com.cam;
        Assert.False(map.enabled);
        Assert.True(cockpit.enabled);

        Assert.True(Program.Click("ToggleMap"));
        Assert.True(map.enabled);
        Assert.Equal(-500f, map.orthographicSize);
        Assert.Equal(new Vector3(0, 1000, 2500), map.transform.position);
        Host.Frame();
        Assert.False(main.enabled);
        Assert.False(cockpit.enabled);
        // The minimap marker is expected to turn to the compass heading of 90 set above.
        Assert.Equal(new Vector3(0, 300, 2500), Map.com.planeMiniMap.position);
        Assert.Equal(90f, Map.com.planeMiniMap.localEulerAngles.y, 3);

        Input.SetAxis("Aileron", 1f);
        Host.Frame();
        Assert.Equal(-200f, map.transform.position.x);
        Input.SetAxis("Camera Zoom", 1f);
        Host.Run(0.5f);
        Assert.Equal(-250f, map.orthographicSize);
        Assert.Equal(-2500f, map.transform.position.x);
        Input.SetAxis("Camera Zoom", -1f);
        Input.SetAxis("Elevator", 1f);
        Host.Run(0.5f);
        Assert.Equal(-1000f, map.orthographicSize);
        Assert.Equal(new Vector3(-1000, 1000, 2360), map.transform.position);

        Input.SetAxis("Aileron", 0f);
        Input.SetAxis("Elevator", 0f);
        Input.SetAxis("Camera Zoom", 0f);
        // A one-finger drag of (30, -40) moves the map by +30 in X and -40 in Z.
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(30, -40) } };
        Host.Frame();
        Assert.Equal(new Vector3(-970, 1000, 2320), map.transform.position);
        // A two-finger pinch is expected to change the size from -1000 to -990.
        Input.touches = new[]
        {
            new Touch { phase = TouchPhase.Moved, position = new Vector2(0, 0), deltaPosition = new Vector2(-10, 0) },
            new Touch { phase = TouchPhase.Stationary, position = new Vector2(100, 0) },
        };
        Host.Frame();
        Assert.Equal(-990f, map.orthographicSize);

        Assert.True(Program.Click("ToggleMap"));
        Host.Frame();
        Assert.False(map.enabled);
        Assert.True(main.enabled);
        Assert.True(cockpit.enabled);
    }
}
