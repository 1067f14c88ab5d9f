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
}
