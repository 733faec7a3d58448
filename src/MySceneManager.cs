/*
 * Static shortcuts that replace the current scene with the InitServer, SplashScreen or Menu scene
 * through Unity's SceneManager.
 */
using UnityEngine.SceneManagement;

public class MySceneManager
{
    public static void openInitServer()
    {
        SceneManager.LoadScene("InitServer");
    }

    public static void openSplashscreen()
    {
        SceneManager.LoadScene("SplashScreen");
    }

    public static void openMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
