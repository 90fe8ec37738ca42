// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). Scenes are engine assets and are
// not written here: loading one records its build index as the active scene, restarts the scene's
// clock and prints it.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public sealed class AsyncOperation : YieldInstruction { }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Console.WriteLine("LoadScene " + sceneBuildIndex);
            EngineHost.ActiveScene = sceneBuildIndex;
            Time.levelLoad = Time.now;
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = EngineHost.ActiveScene };
    }
}
