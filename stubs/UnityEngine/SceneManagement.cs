// Stand-in for Unity's scene manager (host engine, not rebuilt): scenes are built by the actions
// that the host registered with Host.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys the current scene's objects and builds the scene registered under the name.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Host.scenes.TryGetValue(sceneName, out System.Action build))
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded: it is not registered.");
                return;
            }
            Host.Clear();
            active = new Scene { name = sceneName };
            build();
        }
    }
}
