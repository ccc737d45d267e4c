// Stand-in for the engine's scene loading, not the engine.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(int sceneBuildIndex) => Engine.scene = sceneBuildIndex;
}
