// Stand-in for Unity's SceneManager, not Unity's code: a scene is a method of the host, and
// LoadSceneAsync switches to it at the end of the frame (see Player).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(int buildIndex, string name)
        {
            this.buildIndex = buildIndex;
            this.name = name;
        }

        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Player.activeScene;
        public static void LoadSceneAsync(string sceneName) => Player.LoadLater(sceneName);
    }
}
