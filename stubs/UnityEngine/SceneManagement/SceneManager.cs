// Stand-in for the Unity engine (not available here): scene loading over the scene builders that the host registers.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Progress climbs to 0.9 over a few frames, then the scene switches and the operation is done.
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.LoadSceneAsync(sceneName);

        public static void LoadScene(string sceneName) => Host.LoadSceneAtEndOfFrame(sceneName);
    }
}
