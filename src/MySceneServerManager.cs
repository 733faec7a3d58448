/*
 * Marks the app as the network server and starts the custom server in Start, then opens the splash
 * screen on the third LateUpdate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MySceneServerManager : MonoBehaviour
{
    private int counter;

    // Use this for initialization
    private void Start()
    {
        MySystemManager.NETWORK_IS_SERVER = true;
        MySystemManager.NETWORK_IS_CLIENT = false;

        MyNetworkServerManager.instance.StartServerCustom();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void LateUpdate()
    {
        // counter reaches 2 on the third LateUpdate; the extra increment inside moves it past 2,
        // so this branch never matches again.
        if (counter == 2)
        {
            MySceneManager.openSplashscreen();
            counter++;
        }

        counter++;
    }
}
