using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Helper
{
    /// <summary>An empty scene with fresh PlayerPrefs and no input, as a new start would have.</summary>
    public static void NewScene()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        InputGUI.showingMap = false;
        Input.anyKey = false;
        Input.touches = new Touch[0];
        foreach (string axis in new[] { "Aileron", "Elevator", "Camera Zoom" }) Input.SetAxis(axis, 0f);
    }

    /// <summary>A new object with the component, as a scene would hold it.</summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        return g.AddComponent<T>();
    }
}
