// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager, the scenes built by the actions given to EngineLoop.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame: destroys the roots not kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
    }
}
