/*
 * Marks the app as a network client when the scene starts, then opens the splash screen on the
 * third LateUpdate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MySceneClientManager : MonoBehaviour
{
    private int counter;

    // Use this for initialization
    private void Start()
    {
        MySystemManager.NETWORK_IS_SERVER = false;
        MySystemManager.NETWORK_IS_CLIENT = true;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void LateUpdate()
    {
        // counter is 2 on the third frame; the extra increment moves it past 2, so the splash
        // opens only once.
        if (counter == 2)
        {
            MySceneManager.openSplashscreen();
            counter++;
        }

        counter++;
    }
}
