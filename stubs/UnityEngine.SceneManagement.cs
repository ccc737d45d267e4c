// Stand-in for the engine's scene loading, not the engine: see UnityEngine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The code that builds each scene, registered by the start; Engine.Frame builds it after the frame.
    public static Dictionary<int, Action> scenes = new();
    public static void LoadScene(int sceneBuildIndex) => Engine.scene = sceneBuildIndex;
}
