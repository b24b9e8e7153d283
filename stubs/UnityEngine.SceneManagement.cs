// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are built by a hook the player stand-in sets.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Builds a scene's objects (set by Player/); called by Engine.LoadScene.</summary>
        public static System.Action<string> sceneBuilder;

        /// <summary>Ready at once (progress 0.9); the frame after allowSceneActivation is true, Engine.LoadScene runs.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName, frame = Engine.frameCount };
            Engine.loads.Add(op);
            return op;
        }
    }
}
