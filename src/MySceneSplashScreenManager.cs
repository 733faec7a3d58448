/*
 * Shows the splash panel in Awake and, once splashscreenDuration milliseconds of game time have
 * passed since Start, closes the panel and opens the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySceneSplashScreenManager : MonoBehaviour
{
    private float startTime;

    /// <summary>
    /// In milliseconds, because both times are Time.time * 1000; 4000 means 4 seconds.
    /// </summary>
    public float splashscreenDuration = 4000;

    private void Awake()
    {
        MyMenuManager.instance.CloseAll();
        MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelSplashScreen);
    }

    // Use this for initialization
    private void Start()
    {
        startTime = Time.time * 1000;
    }

    // Update is called once per frame
    private void Update()
    {
        var currentTime = Time.time * 1000;

        if (currentTime > startTime + splashscreenDuration)
        {
            MyMenuManager.instance.ClosePanel(MyMenuManager.instance.panelSplashScreen);
            MySceneManager.openMenu();
            // Resetting the start time means that, if this component is still running, another
            // switch waits a full duration again.
            startTime = currentTime;
        }
    }
}
