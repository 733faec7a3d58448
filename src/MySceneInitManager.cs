using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Applies the demo flags and can wipe stored preferences, then opens the server init scene on the
/// eleventh LateUpdate.
/// </summary>
public class MySceneInitManager : MonoBehaviour
{
    public bool isDemo;
    public bool isDemoWithMonitoraggio;
    public bool eraseAllPlayerPrefsData;

    private int counter;

    private void Awake()
    {
        // Easy Save 2 is initialised in Awake so it is ready before Start may delete its default
        // folder.
        ES2.Init();
    }

    // Use this for initialization
    private void Start()
    {
        MySystemManager.IS_DEMO = isDemo;
        MySystemManager.IS_DEMO_WITH_MONITORAGGIO = isDemoWithMonitoraggio;

        if (eraseAllPlayerPrefsData)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();

            //Elimino il folder default delle persistenze e creo tutti i file da zero
            ES2.DeleteDefaultFolder();
        }
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        if (counter == 10)
        {
            MySceneManager.openInitServer();
            // The double increment on this frame keeps the scene from being opened again.
            counter++;
        }

        counter++;
    }
}
