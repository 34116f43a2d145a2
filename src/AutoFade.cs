using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes. The scene is loaded at once; no fade is drawn.
/// </summary>
public static class AutoFade
{
    public static void LoadLevel(string scene)
    {
        SceneManager.LoadScene(scene);
    }
}
