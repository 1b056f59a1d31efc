// A stand-in for the Unity engine's scene loading.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // the builders of the scenes, by index, registered by the host
    public static Action[] scenes;

    /// <summary>
    /// Loads at once here, unlike Unity, which loads asynchronously.
    /// </summary>
    public static void LoadSceneAsync(int sceneBuildIndex)
    {
        foreach (GameObject obj in GameObject.scene.ToArray())
        {
            Object.Destroy(obj);
        }
        scenes[sceneBuildIndex]();
    }
}
