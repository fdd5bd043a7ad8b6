// Stands in for the Unity engine's scene manager. There are no scene files: the host builds the
// level when sceneLoaded is raised.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static Scene activeScene;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// Destroys every object, then raises sceneLoaded for the new scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject gameObject in GameObject.all.ToList())
                Object.Destroy(gameObject);
            Time.timeSinceLevelLoad = 0;
            activeScene = new Scene { name = sceneName };
            sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
        }
    }
}
