using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneSystem
{
    public static void Load(string p_name)
    {
        SceneManager.LoadScene(p_name);
    }

    /// <summary>A full-screen flash at p_alpha, gone after half a second.</summary>
    public static void FlashEffect(float p_alpha)
    {
        GameObject flash = new GameObject("Flash");
        flash.AddComponent<CanvasGroup>().alpha = p_alpha;
        Object.Destroy(flash, 0.5f);
    }
}
