/*
 * Returns to the main menu by loading the scene named MainMenu.
 */
using UnityEngine.SceneManagement;

public static class SceneLoader
{
    public static void LoadMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
