// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager and Scene, built by the actions given to EngineLoop.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get { return !string.IsNullOrEmpty(name); } }
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame: destroys the roots not kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = EngineLoop.s_ActiveScene }; }
    }
}
